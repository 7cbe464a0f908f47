namespace App
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Windows.Controls;
    using System.Xml;

    /// <summary>
    /// The account this install remembers: Provision saves its tag and signature in isolated
    /// storage, Verify reads them back.
    /// </summary>
    public static class InstallRecord
    {
        private const string FileName = "InstallRecord.xml";

        /// <summary>
        /// Gets or sets the account name.
        /// </summary>
        public static string Tag = "";

        /// <summary>
        /// Gets or sets the tag encrypted with the sign-in address; automatic sign-in runs when it
        /// matches.
        /// </summary>
        public static string Signature = "";

        public static int Version;

        public static int StartupDelay;

        /// <summary>
        /// Gets or sets a value indicating whether the account is signed in.
        /// </summary>
        public static bool IsFirstRun;

        public static Phase Host;

        /// <summary>
        /// Reads the saved tag and signature. With nothing stored, or a record that cannot be
        /// read, the values set before stay.
        /// </summary>
        public static void Verify()
        {
            try
            {
                string content = IsolatedFileReader.ReadFileText(FileName);
                using (XmlReader reader = XmlReader.Create(new StringReader(content)))
                {
                    reader.ReadToFollowing("Tag");
                    string tag = reader.ReadElementContentAsString();
                    reader.ReadToFollowing("Signature");
                    string signature = reader.ReadElementContentAsString();
                    Tag = tag;
                    Signature = signature;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets whether the account is signed in and saves the tag and signature; with
        /// resetDefaults both are emptied first.
        /// </summary>
        public static void Provision(bool signedIn, bool resetDefaults)
        {
            IsFirstRun = signedIn;
            if (resetDefaults)
            {
                Tag = "";
                Signature = "";
            }

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(FileName, FileMode.Create, file))
                {
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                    {
                        Indent = (Constants.INDENT_FORMAT),
                    };

                    using (XmlWriter writer = XmlWriter.Create(isoStream, xmlWriterSettings))
                    {
                        writer.WriteStartElement("Install");
                        writer.WriteElementString("Tag", Tag);
                        writer.WriteElementString("Signature", Signature);
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the Terms of Service notice, as the copyright link beside it opens its notice.
        /// </summary>
        public static void ShowNotice()
        {
            ChildWindow childWindow = new ChildWindow();

            childWindow.Title = "Terms of Service";
            childWindow.Content = "By playing on this site you accept its Terms of Service.";
            childWindow.Show();
        }
    }
}
