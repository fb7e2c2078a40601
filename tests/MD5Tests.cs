using System;
using System.Security.Cryptography;
using Xunit;

namespace Welrevan.Tests
{
    public class MD5Tests
    {
        [Fact]
        public void DecryptGivesBackTheTextOnlyWithTheSameKey()
        {
            string secret = Utility.Common.MD5.EncryptString("pässword 1", "key one");
            Assert.NotEqual("pässword 1", secret);
            Assert.Equal("pässword 1", Utility.Common.MD5.DecryptString(secret, "key one"));

            string other = null;
            try
            {
                other = Utility.Common.MD5.DecryptString(secret, "key two");
            }
            catch (CryptographicException)
            {
            }
            Assert.NotEqual("pässword 1", other);
        }
    }
}
