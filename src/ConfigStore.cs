/*
 * Keeps the player's statistics in shared static integer fields and stores them as one XML file in
 * the application's isolated storage. Load reads the file, checks its version attribute, then
 * fills each field from a named element in a fixed order. If any step throws, Load calls
 * SaveWithDefaults(true), which zeroes every field and writes a fresh file. The element names do
 * not match the field names (Score is stored under Timeout), so Load and SaveWithDefaults must
 * keep the same name-to-field pairs and the same order.
 */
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
        /// <summary>
        /// This name is relative to the application's isolated store. Load passes it to
        /// IsolatedFileReader, and SaveWithDefaults opens it directly.
        /// </summary>
        private const string FileName = "Statistics.xml";

        /// <summary>
        /// These query ids are plain strings. Nothing in this class reads them.
        /// </summary>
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

        /// <summary>
        /// These fields stay zero until Load or a reset assigns them. Only these fourteen fields
        /// are saved and reset; PROP_COMPLETE_QUIZ_POINTS is neither.
        /// </summary>
        public static int Score;
        public static int Played;
        public static int Wins;
        public static int Interval;
        public static int Limit;
        public static int MaxItems;
        public static int MinItems;
        public static int WinStreak;
        public static int BestWinStreak;
        public static int LossStreak;
        public static int WorstLossStreak;
        public static int Padding;
        public static int Scale;
        public static int LastResult;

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
                    // MoveToFirstAttribute assumes version is the first attribute on Statistics,
                    // which is the order SaveWithDefaults writes it. A missing or different value
                    // throws, and the catch rewrites the file.
                    reader.ReadToFollowing("Statistics");
                    reader.MoveToFirstAttribute();
                    if (reader.Value != "0.1") throw new Exception();

                    // ReadToFollowing only searches forward, so the elements must appear in this
                    // order. If an element is missing, or comes earlier in the file, the reader is
                    // not left on it, and ReadElementContentAsInt throws. Content that is not an
                    // integer also throws.
                    reader.ReadToFollowing("Timeout");
                    Score = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Retries");
                    Played = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Delay");
                    Wins = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Interval");
                    Interval = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Limit");
                    Limit = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("MaxItems");
                    MaxItems = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("MinItems");
                    MinItems = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Opacity");
                    WinStreak = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Offset");
                    BestWinStreak = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Margin");
                    LossStreak = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Threshold");
                    WorstLossStreak = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Padding");
                    Padding = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Scale");
                    Scale = reader.ReadElementContentAsInt();
                    reader.ReadToFollowing("Spacing");
                    LastResult = reader.ReadElementContentAsInt();
                }
            }
            catch (Exception)
            {
                // Every failure lands here, even one partway through reading. Fields already read
                // from the file are overwritten with zero too. An exception thrown while saving is
                // not caught and reaches the caller of Load.
                SaveWithDefaults(true);
            }
        }

        /// <summary>
        /// Writes the statistics; with reset every statistic is set to zero first. The element
        /// names are the ones the file has always been written with.
        /// </summary>
        public static void SaveWithDefaults(bool reset)
        {
            if (reset)
            {
                // The chained assignments set each field to zero, from right to left.
                Score = Played = Wins = Interval = Limit = MaxItems = MinItems = 0;
                WinStreak = BestWinStreak = LossStreak = WorstLossStreak = Padding = Scale = LastResult = 0;
            }

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // FileMode.Create truncates any existing file, so a shorter document leaves none
                // of the old content behind.
                using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(FileName, FileMode.Create, file))
                {
                    // Indentation changes only the whitespace. Load's ReadToFollowing steps over
                    // it.
                    XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                    {
                        Indent = (Constants.INDENT_FORMAT),
                    };

                    using (XmlWriter writer = XmlWriter.Create(isoStream, xmlWriterSettings))
                    {
                        writer.WriteStartElement("Statistics");
                        // The version is written first so that Load finds it with
                        // MoveToFirstAttribute, and it must equal the "0.1" that Load compares
                        // against.
                        writer.WriteAttributeString("version", "0.1");
                        // Each field goes under the same element name Load reads it from, in the
                        // same order. For example, Played is written as Retries and read back from
                        // Retries.
                        writer.WriteElementString("Timeout", Score.ToString());
                        writer.WriteElementString("Retries", Played.ToString());
                        writer.WriteElementString("Delay", Wins.ToString());
                        writer.WriteElementString("Interval", Interval.ToString());
                        writer.WriteElementString("Limit", Limit.ToString());
                        writer.WriteElementString("MaxItems", MaxItems.ToString());
                        writer.WriteElementString("MinItems", MinItems.ToString());
                        writer.WriteElementString("Opacity", WinStreak.ToString());
                        writer.WriteElementString("Offset", BestWinStreak.ToString());
                        writer.WriteElementString("Margin", LossStreak.ToString());
                        writer.WriteElementString("Threshold", WorstLossStreak.ToString());
                        writer.WriteElementString("Padding", Padding.ToString());
                        writer.WriteElementString("Scale", Scale.ToString());
                        writer.WriteElementString("Spacing", LastResult.ToString());
                        writer.WriteEndElement();
                        // Flushing pushes the buffered XML into the isolated storage stream before
                        // the using blocks dispose the writer, the stream and the store.
                        writer.Flush();
                    }
                }
            }
        }
    }
}
