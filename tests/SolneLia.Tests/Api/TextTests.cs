/*
 * Checks that an encrypted string uses only letters, digits, '_' and '-' and decrypts back to the
 * same text, even with non-ASCII characters. It also checks that a changed or never-encrypted
 * value decrypts to an empty string, and that the SQL filter removes quotes, semicolons, comment
 * marks and outer spaces.
 */
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Api
{
    public class TextTests
    {
        [Test]
        public void EncryptedPathGoesIntoAUrlAndComesBack()
        {
            string cipher = Security.EncryptString("Contract/1/合同.pdf");
            Assert.That(cipher, Does.Match("^[A-Za-z0-9_-]+$"));
            Assert.That(Security.DecryptString(cipher), Is.EqualTo("Contract/1/合同.pdf"));
        }

        [Test]
        public void TamperedValueDecryptsToEmpty()
        {
            string cipher = Security.EncryptString("15");
            // Replaces only the first character, using 'B' when it is already 'A', so the value
            // always differs from the cipher.
            string tampered = (cipher[0] == 'A' ? "B" : "A") + cipher.Substring(1);
            Assert.That(Security.DecryptString(tampered), Is.EqualTo(""));
            Assert.That(Security.DecryptString("15"), Is.EqualTo(""));
        }

        [Test]
        public void FilterDropsQuotesAndStatementMarks()
        {
            Assert.That(CheckSql.Filter(" O'Neil';/*x*/-- "), Is.EqualTo("ONeilx"));
        }
    }
}
