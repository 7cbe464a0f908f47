namespace App
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Xml;

    /// <summary>
    /// The player's statistics, kept in isolated storage as SettingsStore keeps the options, and
    /// the ids of the statistics queries sent to the age service.
    /// </summary>
    public static class ConfigStore
    {
        private const string FileName = "Statistics.xml";

        public const string PROP_QRY_SCORE_GET = "2";
        public const string PROP_QRY_GET_NUM_CORRECT_ANSWERS = "3";
        public const string PROP_QRY_SCORE_GET_WINS = "4";
        public const string PROP_QRY_GET_LEADERBOARD_SCORE = "5";
        public const string PROP_QRY_GET_LEADERBOARD_GAMES = "6";
        public const string PROP_QRY_GET_LEADERBOARD_WINS = "7";

        /// <summary>
        /// Gets or sets the points shown beside the table selector until the service answers.
        /// </summary>
        public static int PROP_COMPLETE_QUIZ_POINTS;

        public static int Timeout;
        public static int Retries;
        public static int Delay;
        public static int Interval;
        public static int Limit;
        public static int MaxItems;
        public static int MinItems;
        public static int Opacity;
        public static int Offset;
        public static int Margin;
        public static int Threshold;
        public static int Padding;
        public static int Scale;
        public static int Spacing;

        /// <summary>
        /// Reads the statistics; a missing or unreadable file is written anew with every
        /// statistic at zero.
        /// </summary>
        public static void Load()
        {
            try
            {
                string content = IsolatedFileReader.ReadFileText(FileName);
                using (XmlReader reader = XmlReader.Create(new StringReader(content)))
                {
                    reader.ReadToFollowing("Statistics");
                    reader.MoveToFirstAttribute();
                    if (reader.Value != "0.1") throw new Exception();

                    reader.ReadToFollowing("Timeout");
                    Timeout = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Retries");
                    Retries = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Delay");
                    Delay = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Interval");
                    Interval = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Limit");
                    Limit = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("MaxItems");
                    MaxItems = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("MinItems");
                    MinItems = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Opacity");
                    Opacity = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Offset");
                    Offset = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Margin");
                    Margin = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Threshold");
                    Threshold = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Padding");
                    Padding = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Scale");
                    Scale = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Spacing");
                    Spacing = reader.ReadElementContentAsInt();
                }
            }
            catch (Exception)
            {
                SaveWithDefaults(true);
            }
        }

        /// <summary>
        /// Writes the statistics; with reset every statistic is set to zero first.
        /// </summary>
        public static void SaveWithDefaults(bool reset)
        {
            if (reset)
            {
                Timeout = Retries = Delay = Interval = Limit = MaxItems = MinItems = 0;
                Opacity = Offset = Margin = Threshold = Padding = Scale = Spacing = 0;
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
                        writer.WriteStartElement("Statistics");
                        writer.WriteAttributeString("version", "0.1");
                        writer.WriteElementString("Timeout", Timeout.ToString());
                        writer.WriteElementString("Retries", Retries.ToString());
                        writer.WriteElementString("Delay", Delay.ToString());
                        writer.WriteElementString("Interval", Interval.ToString());
                        writer.WriteElementString("Limit", Limit.ToString());
                        writer.WriteElementString("MaxItems", MaxItems.ToString());
                        writer.WriteElementString("MinItems", MinItems.ToString());
                        writer.WriteElementString("Opacity", Opacity.ToString());
                        writer.WriteElementString("Offset", Offset.ToString());
                        writer.WriteElementString("Margin", Margin.ToString());
                        writer.WriteElementString("Threshold", Threshold.ToString());
                        writer.WriteElementString("Padding", Padding.ToString());
                        writer.WriteElementString("Scale", Scale.ToString());
                        writer.WriteElementString("Spacing", Spacing.ToString());
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }
            }
        }
    }
}
