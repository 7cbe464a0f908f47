namespace App
{
    using System;
    using System.IO.IsolatedStorage;
using System.IO;

using System.Xml;


    
    
    /// <summary>
    /// The player's options, kept in isolated storage as CacheCookies.xml. Each option is stored
    /// under the element named in its comment.
    /// </summary>
    public sealed class SettingsStore
    {
        
        /// <summary>
        /// Whether the game plays its sounds; stored as RememberMeUsername.
        /// </summary>
        public static bool SoundOn;

        /// <summary>
        /// Stored as RememberMePassword.
        /// </summary>
        public static bool OptionFour;

        /// <summary>
        /// Stored as AutoLogin.
        /// </summary>
        public static bool OptionNine;

        /// <summary>
        /// The delay, 0 to 50 ms, that the game's timers add; stored as DataBaseType.
        /// </summary>
        public static int Level;

        /// <summary>
        /// Stored as UseCertificate.
        /// </summary>
        public static bool OptionFive;
        
        /// <summary>
        /// Stored as RememberMe.
        /// </summary>
        public static bool OptionSix;

        /// <summary>
        /// Stored as UseCache.
        /// </summary>
        public static bool OptionTwo;

        /// <summary>
        /// Not stored.
        /// </summary>
        public static bool OptionSeven;

        public static bool OptionEight;
        public static bool OptionTen;

        /// <summary>
        /// Reads from cache into instance.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                string content = IsolatedFileReader.ReadFileText(Constants.CACHE_COOKIES_XML_FILENAME);
                using (XmlReader reader = XmlReader.Create(new StringReader(content)))
                {                
                    reader.ReadToFollowing("Cache");
                    reader.MoveToFirstAttribute();
                    if (reader.Value != "0.1") throw new Exception();
           
                    reader.ReadToFollowing("UseCache");
                    OptionTwo = reader.ReadElementContentAsBoolean();
                    reader.ReadToFollowing("DataBaseType");
                    Level = Convert.ToInt32(reader.ReadElementContentAsString());
                    if (Level < 0 || Level > 50) throw new Exception();
          
                    reader.ReadToFollowing("RememberMeUsername");
                    SoundOn = reader.ReadElementContentAsBoolean();
                    reader.ReadToFollowing("RememberMePassword");
                    OptionFour = reader.ReadElementContentAsBoolean();
                    reader.ReadToFollowing("UseCertificate");
                    OptionFive = reader.ReadElementContentAsBoolean();

                    reader.ReadToFollowing("RememberMe");
                    OptionSix = reader.ReadElementContentAsBoolean();
                    reader.ReadToFollowing("AutoLogin");
                    OptionNine = reader.ReadElementContentAsBoolean();
                }
            }
            catch (Exception)
            {
                SaveSettings(Constants.APP_DEBUG_MODE);
            }
        }

        /// <summary>
        /// Write from instance into cache.
        /// </summary>
        public static void SaveSettings(bool resetDefaults)
        {
            if (resetDefaults)
            {
                Level= Constants.DB_TYPE_CISCO;
                bool noCache= Constants.NO_CACHE;
                OptionNine = noCache;
                OptionFour = noCache;
                OptionFive = noCache;
                OptionSix = noCache;
                SoundOn = noCache;
                OptionTwo = noCache;
                OptionSeven = Constants.DEBUG_MODE;
                OptionEight = Constants.REMOVE_CACHED_FILES;
                OptionTen = Constants.TEST_CSO_CALL;
            }

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.CACHE_COOKIES_XML_FILENAME, FileMode.Create, file))
                {
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                    {
                        Indent = (Constants.INDENT_FORMAT),
                    };
                    
                    using (XmlWriter writer = XmlWriter.Create(isoStream, xmlWriterSettings))
                    {
                        writer.WriteComment("***** Generated file; Do not edit *****");
                        writer.WriteStartElement("Cache");
                        writer.WriteAttributeString("version", "0.1");
                        writer.WriteStartElement("UseCache");
                        writer.WriteValue(OptionTwo);
                        writer.WriteEndElement();
                        writer.WriteStartElement("DataBaseType");
                        writer.WriteValue(Level);
                        writer.WriteEndElement();

                        writer.WriteStartElement("RememberMeUsername");
                        writer.WriteValue(SoundOn);
                        writer.WriteEndElement();
                        writer.WriteStartElement("RememberMePassword");
                        writer.WriteValue(OptionFour);
                        writer.WriteEndElement();
                        writer.WriteStartElement("UseCertificate");
                        writer.WriteValue(OptionFive);
                        writer.WriteEndElement();

                        writer.WriteStartElement("RememberMe");
                        writer.WriteValue(OptionSix);
                        writer.WriteEndElement();
                        writer.WriteStartElement("AutoLogin");
                        writer.WriteValue(OptionNine);
                        writer.WriteEndElement();
                        
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                    
                }
            }
        }
    }
}
