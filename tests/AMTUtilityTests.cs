using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using AMTHelper;
using Intel.Manageability;
using Intel.Manageability.RemoteAccess;
using Xunit;

namespace Welrevan.Tests
{
    public class AMTUtilityTests
    {
        /// <summary>
        /// A self-signed root certificate, "CN=Welrevan Test Root", as base64 DER.
        /// </summary>
        private const string RootCertificate =
            "MIICGDCCAYGgAwIBAgIUGY8u4kwgBvNkp/AmlzRCJ7IvPB0wDQYJKoZIhvcNAQELBQAwHTEbMBkGA1UEAwwSV2VscmV2YW4gVGVz" +
            "dCBSb290MCAXDTI2MTIxMzE1MDc0NVoYDzIxMjYxMTE5MTUwNzQ1WjAdMRswGQYDVQQDDBJXZWxyZXZhbiBUZXN0IFJvb3QwgZ8w" +
            "DQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBANKwxFf7nzeA9QvsNCupyOOrpcYE5qkiAi9aow3zafdXgfFkKtVswZWHk+G+LBu3OoR1" +
            "a7PVNznderIhSpVcx98CVW//nn3NKF3tnjcSWo5E62cD3zQXCRKVdIJ7f+r/KSxmrXENdC2El8Qcim7JKl+T4O0XgsIUF6lLWtjF" +
            "37ZFAgMBAAGjUzBRMB0GA1UdDgQWBBQladITNcCbwSF7U9yqyifsqbZQXDAfBgNVHSMEGDAWgBQladITNcCbwSF7U9yqyifsqbZQ" +
            "XDAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAIFVagp8olw1iEHvaVpi9WhAFd2RPoEJJllBnjMGGY+YtEcdFlA6" +
            "l4dhpxBYfFtzGqYFtFrMsYfa0b535CcXiE7TwOxfEOo6ZgDvt55PwtI5/woXIJiCXAH9duw63WdjkPwsZ5iMdYsxmDoik3H0a4dy" +
            "a0lfzbtLak56t0VZYNWd";

        private static IAMTInstance Connect()
        {
            AmtDevice.Triggers.Clear();
            AmtDevice.Certificates.Clear();
            AmtDevice.Instances.Clear();
            return AMTInstanceFactory.CreateEX(new ConnectionInfoEX("localhost", "admin", "secret", false, string.Empty, ConnectionInfoEX.AuthMethod.Digest, null, null, null));
        }

        [Fact]
        public void MpsServerReplacesTheTriggersAndSetsDetection()
        {
            var amt = Connect();
            amt.RemoteAccess.CreateTrigger(new PeriodicTrigger(0, TimeSpan.FromSeconds(1)), new MPS("old.test", 1, "u", "p", "old"));

            Assert.True(AMTUtility.SetMPSServer(amt, "admin", "secret", "mps.test", 4433, "mps-cn", "mpsuser", "mpspass"));

            var mps = AmtDevice.Triggers.Single().Value;
            Assert.Equal(new object[] { "mps.test", (ushort)4433, "mpsuser", "mpspass", "mps-cn" }, new object[] { mps.Host, mps.Port, mps.UserName, mps.Password, mps.CommonName });
            Assert.Equal("test.com", AmtDevice.Instances.Values.Single()["DetectionStrings"]);
        }

        [Fact]
        public void MpsServerWithoutUserNameWritesNothing()
        {
            var amt = Connect();
            Assert.False(AMTUtility.SetMPSServer(amt, "admin", "secret", "mps.test", 4433, "mps-cn", " ", "mpspass"));
            Assert.Empty(AmtDevice.Triggers);
            Assert.Empty(AmtDevice.Instances);
        }

        [Fact]
        public void RootCertificateReplacesTheOthersAndBadBase64IsRefused()
        {
            var amt = Connect();
            var root = new X509Certificate2(Convert.FromBase64String(RootCertificate));
            amt.Config.CertificateManagement.AddCertificate(root);

            AMTUtility.RemoveTrustedRootCA(amt);
            Assert.True(AMTUtility.SetTrustedRootCA(amt, RootCertificate));
            Assert.Equal(root.Thumbprint, AmtDevice.Certificates.Single().Thumbprint);

            Assert.False(AMTUtility.SetTrustedRootCA(amt, "not base64!"));
            Assert.Single(AmtDevice.Certificates);
        }
    }
}
