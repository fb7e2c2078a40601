using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Utility.Enums;
using Utility.Model;
using Utility.Payload;
using Utility.Serializer;
using Xunit;

namespace Welrevan.Tests
{
    public class PayloadHelperTests
    {
        private static XElement Parse(string xml)
        {
            return XDocument.Parse(xml.TrimStart('\uFEFF')).Root;
        }

        [Fact]
        public void AckLeavesOutBlankJobIdsAndKeepsTheRest()
        {
            var blank = Parse(PayloadHelper.GetAckXML(" ", "", "dev1", true, null));
            Assert.Null(blank.Element("JobID"));
            Assert.Null(blank.Element("JobQueueID"));
            Assert.Null(blank.Element("JobComments"));
            Assert.Equal("dev1", (string)blank.Element("DeviceID"));
            Assert.Equal("True", (string)blank.Element("Success"));

            var full = Parse(PayloadHelper.GetAckXML("j1", "q1", "dev1", false, "done"));
            Assert.Equal("j1", (string)full.Element("JobID"));
            Assert.Equal("q1", (string)full.Element("JobQueueID"));
            Assert.Equal("done", (string)full.Element("JobComments"));
        }

        [Fact]
        public void MessagePayloadCarriesTheMessageAsAnEncodedDocument()
        {
            var request = Parse(PayloadHelper.GetSendMessageXml("Body <1>", "Subject", "dev1", "Laptop"));
            Assert.Equal("NIXMESSAGE", (string)request.Element("ApplicationDataType"));
            Assert.Equal("dev1", (string)request.Element("DeviceID"));

            var inner = Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)request.Element("ApplicationDataXml"))));
            Assert.Equal("WelrevanMessage", inner.Name.LocalName);
            Assert.Equal("Subject", (string)inner.Element("Subject"));
            Assert.Equal("Body <1>", (string)inner.Element("Body"));
            Assert.Equal("Laptop", (string)inner.Element("SentBy"));
        }

        [Theory]
        [InlineData(WifiSecurityType.OPEN, "open", null)]
        [InlineData(WifiSecurityType.WEP, "open", "networkKey")]
        [InlineData(WifiSecurityType.WPA2, "WPA2PSK", "passPhrase")]
        [InlineData(WifiSecurityType.WPA2_ENTERPRISE, "WPA2", null)]
        public void WlanProfileFollowsTheSecurityType(WifiSecurityType type, string authentication, string keyType)
        {
            var profile = new WifiConfigurationModel("Cafe & Co", "user", "p<w>", type, true, true);
            var root = Parse(PayloadHelper.GetWlanXml(profile));
            XNamespace ns = root.Name.Namespace;

            Assert.Equal("Cafe & Co", (string)root.Element(ns + "name"));
            Assert.Equal("true", (string)root.Element(ns + "SSIDConfig").Element(ns + "nonBroadcast"));
            var security = root.Element(ns + "MSM").Element(ns + "security");
            Assert.Equal(authentication, (string)security.Element(ns + "authEncryption").Element(ns + "authentication"));
            var sharedKey = security.Element(ns + "sharedKey");
            Assert.Equal(keyType, (string)sharedKey?.Element(ns + "keyType"));
            if (keyType != null)
            {
                Assert.Equal("p<w>", (string)sharedKey.Element(ns + "keyMaterial"));
            }
            Assert.Equal(type == WifiSecurityType.WPA2_ENTERPRISE, security.Element(XName.Get("OneX", "http://www.microsoft.com/networking/OneX/v1")) != null);
        }

        [Fact]
        public void EnterpriseProfileValidatesTheServer()
        {
            var oneX = Parse(PayloadHelper.GetWPA2SecurityXml());
            Assert.Equal("true", (string)oneX.Descendants(XName.Get("PerformServerValidation", "http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV2")).Single());
        }

        [Fact]
        public void WifiProfilesSaveAndLoadBack()
        {
            using (var folder = new TempFolder())
            {
                string path = Path.Combine(folder.Path, "wifi.xml");
                var profiles = new WifiModel { wifiSettingsModel = new List<WifiConfigurationModel> { new WifiConfigurationModel("Cafe", "user", "pw", WifiSecurityType.WPA2, true, false) } };
                ObjectXMLSerializer<WifiModel>.Save(profiles, path);

                var loaded = ObjectXMLSerializer<WifiModel>.Load(path, true).wifiSettingsModel.Single();
                Assert.Equal(new object[] { "Cafe", "user", "pw", WifiSecurityType.WPA2, true, false },
                    new object[] { loaded.SSID, loaded.UserName, loaded.Password, loaded.SecurityType, loaded.AutoConnect, loaded.HiddenNetwork });
            }
        }
    }
}
