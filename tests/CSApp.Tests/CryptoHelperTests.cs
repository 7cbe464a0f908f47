/*
 * Checks CryptoHelper's round trip. Text encrypted with a password and CryptoHelper.ConstantOne
 * decrypts back to the same text. A different password, or input that is not Base64, decrypts to
 * an empty string rather than throwing. Each new id parses as an upper-case GUID.
 */
using System;
using App;
using Xunit;

namespace CSApp.Tests
{
    public class CryptoHelperTests
    {
        /// <summary>
        /// Every call passes this address as the password, so the wrong-password case only has to
        /// swap in another string.
        /// </summary>
        private const string Address = "http://localhost/UpdateAge.aspx?username=";

        [Fact]
        public void DecryptWithSamePasswordAndTokenGivesTheTextBack()
        {
            string secret = CryptoHelper.Encrypt("anna", Address, CryptoHelper.ConstantOne);

            Assert.NotEqual("anna", secret);
            Assert.Equal("anna", CryptoHelper.Decrypt(secret, Address, CryptoHelper.ConstantOne));
        }

        [Fact]
        public void WrongPasswordOrTextThatIsNotBase64GivesEmpty()
        {
            string secret = CryptoHelper.Encrypt("anna", Address, CryptoHelper.ConstantOne);

            Assert.Equal("", CryptoHelper.Decrypt(secret, "another password", CryptoHelper.ConstantOne));
            Assert.Equal("", CryptoHelper.Decrypt("not base64!", Address, CryptoHelper.ConstantOne));
        }

        [Fact]
        public void NewUniqueIdIsAnUpperCaseGuid()
        {
            string id = CryptoHelper.NewUniqueId();
            Guid parsed;

            Assert.True(Guid.TryParse(id, out parsed));
            Assert.Equal(id.ToUpperInvariant(), id);
            // Two calls in a row must give different ids, so a fixed or cached id fails here.
            Assert.NotEqual(id, CryptoHelper.NewUniqueId());
        }
    }
}
