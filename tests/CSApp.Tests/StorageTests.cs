/*
 * Tests the static stores that save to isolated storage. Each test wraps its file in an
 * IsolatedStorageScope, so it starts with no file and any earlier file comes back afterwards. Most
 * tests save, then change the static values, then load and assert. That order proves the load
 * reads the file, since the values in memory no longer match.
 */
using App;
using Xunit;

namespace CSApp.Tests
{
    /// <summary>
    /// The stores keep static state and share isolated storage, so their tests run one at a time.
    /// </summary>
    [CollectionDefinition("Isolated storage", DisableParallelization = true)]
    public class IsolatedStorageCollection
    {
    }

    /// <summary>
    /// Joining the named collection makes xUnit run these classes one after another. Any new class
    /// that touches the same stores or files needs the same attribute.
    /// </summary>
    [Collection("Isolated storage")]
    public class SettingsStoreTests
    {
        /// <summary>
        /// The file that SettingsStore loads; tests write it directly and the scope guards it.
        /// </summary>
        private const string FileName = "CacheCookies.xml";

        /// <summary>
        /// Moves every option away from its default, so AssertDefaults can tell that a reset
        /// happened.
        /// </summary>
        private static void SetEveryOption()
        {
            SettingsStore.OptionTwo = true;
            SettingsStore.SoundOn = true;
            SettingsStore.OptionFour = true;
            SettingsStore.OptionFive = true;
            SettingsStore.OptionSix = true;
            SettingsStore.OptionNine = true;
            SettingsStore.Level = 2;
        }

        private static void AssertDefaults()
        {
            Assert.False(SettingsStore.OptionTwo);
            Assert.False(SettingsStore.SoundOn);
            Assert.False(SettingsStore.OptionFour);
            Assert.False(SettingsStore.OptionFive);
            Assert.False(SettingsStore.OptionSix);
            Assert.False(SettingsStore.OptionNine);
            Assert.Equal(0, SettingsStore.Level);
        }

        [Fact]
        public void SavedOptionsAreLoadedBack()
        {
            using (new IsolatedStorageScope(FileName))
            {
                SettingsStore.SaveSettings(true);
                SettingsStore.OptionTwo = true;
                SettingsStore.OptionFour = true;
                SettingsStore.OptionNine = true;
                SettingsStore.Level = 25;
                // This save holds the values the assertions expect; the SaveSettings(true) call
                // before it only has to be overwritten.
                SettingsStore.SaveSettings(false);
                // Each option is flipped from what was saved, for example Level goes from 25 to 1,
                // so each assertion passes only if LoadSettings read the file.
                SettingsStore.OptionTwo = SettingsStore.OptionFour = SettingsStore.OptionNine = false;
                SettingsStore.SoundOn = SettingsStore.OptionFive = SettingsStore.OptionSix = true;
                SettingsStore.Level = 1;

                SettingsStore.LoadSettings();

                Assert.True(SettingsStore.OptionTwo);
                Assert.False(SettingsStore.SoundOn);
                Assert.True(SettingsStore.OptionFour);
                Assert.False(SettingsStore.OptionFive);
                Assert.False(SettingsStore.OptionSix);
                Assert.True(SettingsStore.OptionNine);
                Assert.Equal(25, SettingsStore.Level);
            }
        }

        /// <summary>
        /// Per the test's name, version 0.2 is another version and 51 is a DataBaseType out of
        /// range. Either case must make LoadSettings reset every option.
        /// </summary>
        [Theory]
        [InlineData("0.2", "1")]
        [InlineData("0.1", "51")]
        public void AnotherVersionOrADataBaseTypeOutOfRangeResetsEveryOption(string version, string dataBaseType)
        {
            using (new IsolatedStorageScope(FileName))
            {
                // Every boolean element in the file is true, so defaults after the load can only
                // come from the reset, not from the file.
                IsolatedStorageScope.Write(FileName,
                    "<Cache version=\"" + version + "\"><UseCache>true</UseCache><DataBaseType>" + dataBaseType + "</DataBaseType>" +
                    "<RememberMeUsername>true</RememberMeUsername><RememberMePassword>true</RememberMePassword>" +
                    "<UseCertificate>true</UseCertificate><RememberMe>true</RememberMe><AutoLogin>true</AutoLogin></Cache>");
                SetEveryOption();

                SettingsStore.LoadSettings();

                AssertDefaults();
                // Setting and loading again checks that the reset repeats on a second load,
                // whether the first load rewrote the file or left it as it was.
                SetEveryOption();
                SettingsStore.LoadSettings();
                AssertDefaults();
            }
        }
    }

    [Collection("Isolated storage")]
    public class IsolatedFileReaderTests
    {
        private const string FileName = "TwoLines.txt";

        [Fact]
        public void AFileIsReadBackWithItsLineBreaks()
        {
            using (new IsolatedStorageScope(FileName))
            {
                IsolatedStorageScope.Write(FileName, "first line\nsecond line\n");

                // The text has \n breaks and a trailing one, so the reader must return the file
                // exactly, without trimming or changing line endings.
                Assert.Equal("first line\nsecond line\n", IsolatedFileReader.ReadFileText(FileName));
            }
        }
    }

    [Collection("Isolated storage")]
    public class InstallRecordTests
    {
        private const string FileName = "InstallRecord.xml";

        [Fact]
        public void ProvisionedTagAndSignatureAreVerifiedBack()
        {
            using (new IsolatedStorageScope(FileName))
            {
                InstallRecord.Tag = "anna";
                InstallRecord.Signature = "c2lnbmVk";
                InstallRecord.Provision(false, false);
                // Tag and Signature are cleared after Provision, so the assertions pass only if
                // Verify restores them from the stored file.
                InstallRecord.Tag = "";
                InstallRecord.Signature = "";

                InstallRecord.Verify();

                Assert.Equal("anna", InstallRecord.Tag);
                Assert.Equal("c2lnbmVk", InstallRecord.Signature);
            }
        }

        [Fact]
        public void WithNothingStoredTheDefaultsStay()
        {
            using (new IsolatedStorageScope(FileName))
            {
                InstallRecord.Tag = "";
                InstallRecord.Signature = "";

                // The scope removed the file, so Verify has nothing to read and must leave the
                // cleared values as they are.
                InstallRecord.Verify();

                Assert.Equal("", InstallRecord.Tag);
                Assert.Equal("", InstallRecord.Signature);
            }
        }
    }

    [Collection("Isolated storage")]
    public class ConfigStoreTests
    {
        private const string FileName = "Statistics.xml";

        [Fact]
        public void StatisticsSurviveASaveAndLoadAndAResetClearsThem()
        {
            using (new IsolatedStorageScope(FileName))
            {
                ConfigStore.Score = 7;
                ConfigStore.Played = 12;
                ConfigStore.LastResult = 3;
                // Saving with false keeps the current values: 7, 12 and 3 are then zeroed and must
                // come back from Load.
                ConfigStore.SaveWithDefaults(false);
                ConfigStore.Score = ConfigStore.Played = ConfigStore.LastResult = 0;

                ConfigStore.Load();

                Assert.Equal(7, ConfigStore.Score);
                Assert.Equal(12, ConfigStore.Played);
                Assert.Equal(3, ConfigStore.LastResult);

                // Saving with true resets the file. Score set to 99 afterwards still loads as 0,
                // which shows the reset reached the file and not only memory.
                ConfigStore.SaveWithDefaults(true);
                ConfigStore.Score = 99;
                ConfigStore.Load();

                Assert.Equal(0, ConfigStore.Score);
                Assert.Equal(0, ConfigStore.Played);
                Assert.Equal(0, ConfigStore.LastResult);
            }
        }
    }
}
