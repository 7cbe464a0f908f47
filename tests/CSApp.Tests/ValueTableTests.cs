/*
 * Pins ValueTable's lookup rules. When a key is put twice, GetValue and SetValue act on its first
 * entry. An unknown key reads as 0, and setting it adds nothing. ResetValues sets every value to 0
 * but keeps the keys, so they can still be set.
 */
using App;
using Xunit;

namespace CSApp.Tests
{
    public class ValueTableTests
    {
        [Fact]
        public void SetAndGetReachTheFirstEntryOfAKey()
        {
            ValueTable table = new ValueTable();
            table.Put("wins", 1);
            // Put adds a second entry for wins instead of replacing the first, which is why
            // GetValue still reads 1.
            table.Put("wins", 2);

            Assert.Equal(1, table.GetValue("wins"));
            table.SetValue("wins", 5);
            Assert.Equal(5, table.GetValue("wins"));
        }

        [Fact]
        public void AnUnknownKeyReadsZeroAndSettingItChangesNothing()
        {
            ValueTable table = new ValueTable();
            table.Put("wins", 4);

            // Setting a key that was never put is ignored, so losses still reads 0 and wins keeps
            // its 4.
            table.SetValue("losses", 9);

            Assert.Equal(0, table.GetValue("losses"));
            Assert.Equal(4, table.GetValue("wins"));
        }

        [Fact]
        public void ResetValuesZeroesTheValuesAndKeepsTheKeys()
        {
            ValueTable table = new ValueTable();
            table.Put("wins", 4);
            table.Put("losses", 2);

            table.ResetValues();

            Assert.Equal(0, table.GetValue("wins"));
            Assert.Equal(0, table.GetValue("losses"));
            // Setting losses after the reset still works, which shows ResetValues kept the key.
            table.SetValue("losses", 3);
            Assert.Equal(3, table.GetValue("losses"));
        }
    }
}
