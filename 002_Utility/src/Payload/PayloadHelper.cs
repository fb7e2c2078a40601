/*
 * Builds XML text for device-to-server requests and for Windows wireless setup. The request
 * builders share one path: GetXmlWriter pairs an indenting XmlWriter with a MemoryStream, the
 * method writes a Request root of flat leaves through AddXmlLeaf, then it flushes and decodes the
 * stream's bytes as UTF-8. If anything throws, these builders log the exception and return null.
 * The wireless builders (GetWlanXml, GetWPA2SecurityXml, GetEAPXml) append fixed markup to a
 * StringBuilder and escape user values with SecurityElement.Escape; on an exception they log it
 * and return whatever text was built so far, and GetWlanXml embeds GetWPA2SecurityXml's output for
 * enterprise networks.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using LoggerdotNET;
using Utility.Enums;
using Utility.Model;

namespace Utility.Payload
{
    public class PayloadHelper
    {
        /// <summary>
        /// GetAckXML
        /// </summary>
        /// <param name="jobID"></param>
        /// <param name="jobQueueID"></param>
        /// <param name="deviceID"></param>
        /// <param name="isSuccess"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string GetAckXML(string jobID, string jobQueueID, string deviceID, bool isSuccess, string message)
        {
            // This stays null if any step throws, and the exception is only logged, so callers
            // must treat null as a failed build. Example: jobID "J1", an empty jobQueueID,
            // isSuccess false and a null message give a Request holding MsgType Job, SubMsgType
            // JobAck, JobID J1, DeviceID and Success False, with no JobQueueID or JobComments
            // element.
            string strPayload = null;
            try
            {
                MemoryStream memoryStream;
                // The writer and its backing stream come as a pair: everything written to xw lands
                // in memoryStream once it is flushed.
                var xw = GetXmlWriter(out memoryStream);
                xw.WriteStartDocument();
                xw.WriteStartElement("Request");

                AddXmlLeaf(xw, "MsgType", "Job");
                AddXmlLeaf(xw, "SubMsgType", "JobAck");

                // Blank or whitespace job and queue IDs are left out entirely rather than sent as
                // empty elements, while DeviceID and Success are always written.
                if (!string.IsNullOrWhiteSpace(jobID))
                {
                    AddXmlLeaf(xw, "JobID", jobID);
                }
                if (!string.IsNullOrWhiteSpace(jobQueueID))
                {
                    AddXmlLeaf(xw, "JobQueueID", jobQueueID);
                }

                AddXmlLeaf(xw, "DeviceID", deviceID);
                // bool.ToString yields "True" or "False", with a capital first letter.
                AddXmlLeaf(xw, "Success", isSuccess.ToString());

                if (!string.IsNullOrWhiteSpace(message))
                {
                    AddXmlLeaf(xw, "JobComments", message);
                }
                
                xw.WriteEndElement();
                xw.WriteEndDocument();
                // WriteEndDocument closes the open elements, but the writer can still hold
                // buffered output. Flush pushes that output into the stream so that ToArray sees
                // the whole document.
                xw.Flush();

                Byte[] xmlBuffer = new Byte[memoryStream.Length];
                xmlBuffer = memoryStream.ToArray();

                // The default writer settings encode UTF-8 with a byte-order mark, and this decode
                // keeps it as a leading U+FEFF character before the XML declaration.
                strPayload = System.Text.Encoding.UTF8.GetString(xmlBuffer, 0, xmlBuffer.Length);

                memoryStream.Close();
                memoryStream = null;
                xmlBuffer = null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return strPayload;
        }

        /// <summary>
        /// Get Sever Path XML
        /// </summary>
        /// <param name="CustomerID"></param>
        /// <returns></returns>
        public static string GetSeverPathXml(string CustomerID)
        {
            // Builds a Request with MsgType GetDomain and the customer ID. CustomerID is written
            // even when it is blank, so an empty ID still produces a CustomerID element with no
            // text; null is returned only if building throws.
            string strPayload = null;
            try
            {
                MemoryStream memoryStream;
                var xw = GetXmlWriter(out memoryStream);
                xw.WriteStartDocument();
                xw.WriteStartElement("Request");

                AddXmlLeaf(xw, "MsgType", "GetDomain");
                AddXmlLeaf(xw, "CustomerID", CustomerID);
                xw.WriteEndElement();
                xw.WriteEndDocument();
                xw.Flush();

                Byte[] xmlBuffer = new Byte[memoryStream.Length];
                xmlBuffer = memoryStream.ToArray();

                strPayload = System.Text.Encoding.UTF8.GetString(xmlBuffer, 0, xmlBuffer.Length);

                memoryStream.Close();
                memoryStream = null;
                xmlBuffer = null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return strPayload;
        }

        /// <summary>
        /// GetMessageXml
        /// </summary>
        /// <param name="body"></param>
        /// <param name="sub"></param>
        /// <param name="deviceID"></param>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        public static string GetSendMessageXml(string body, string sub, string deviceID, string deviceName)
        {
            // Nests a second XML document inside this one. GetWelrevanMessagePayloadXml returns
            // the subject and body document Base64-encoded, so it sits as plain text in
            // ApplicationDataXml and must be decoded before it can be parsed. Any exception,
            // including one thrown from that helper, leaves payload null.
            string payload = null;
            try
            {
                MemoryStream memoryStream;
                var xw = GetXmlWriter(out memoryStream);
                xw.WriteStartDocument();
                xw.WriteStartElement("Request");

                AddXmlLeaf(xw, "MsgType", "ApplicationData");
                AddXmlLeaf(xw, "SubMsgType", "PutApplicationData");
                AddXmlLeaf(xw, "ApplicationDataType", "NIXMESSAGE");
                // The helper is called while the outer writer is in the middle of a Request. It
                // uses its own writer and stream, so the two documents never interleave.
                AddXmlLeaf(xw, "ApplicationDataXml", GetWelrevanMessagePayloadXml(sub, body, deviceName));
                AddXmlLeaf(xw, "DeviceID", deviceID);
                AddXmlLeaf(xw, "Param1", "Unread");

                xw.WriteEndElement();
                xw.WriteEndDocument();
                xw.Flush();

                Byte[] xmlBuffer = new Byte[memoryStream.Length];
                xmlBuffer = memoryStream.ToArray();

                payload = System.Text.Encoding.UTF8.GetString(xmlBuffer, 0, xmlBuffer.Length);

                memoryStream.Close();
                memoryStream = null;
                xmlBuffer = null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return payload;
        }


        /// <summary>
        /// Get WLANProfile xml for wifi settings
        /// </summary>
        /// <returns></returns>
        public static string GetWlanXml(WifiConfigurationModel wifiProfile)
        {
            // Builds the profile as text, line by line, instead of with XmlWriter. The SSID and
            // password pass through SecurityElement.Escape so characters like & and < cannot break
            // the markup. Example: SSID "Cafe & Co", WPA2, AutoConnect true and a password give
            // both name elements as "Cafe &amp; Co", connectionMode auto, WPA2PSK with AES, and
            // then a sharedKey whose keyType is passPhrase.
            StringBuilder sbWLANProfileXml = new StringBuilder();

            // On an exception the builder keeps whatever was appended before it, so the result is
            // a truncated profile rather than null. A null profile fails at the first SSID access
            // and returns only the declaration and the opening WLANProfile line.
            try
            {
                sbWLANProfileXml.AppendLine("<?xml version=\"1.0\"?>");
                sbWLANProfileXml.AppendLine("<WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\">");


                // The profile name and the SSID name carry the same text, so each profile is named
                // after its network.
                sbWLANProfileXml.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(wifiProfile.SSID)));
                sbWLANProfileXml.AppendLine("<SSIDConfig>");

                sbWLANProfileXml.AppendLine("<SSID>");
                sbWLANProfileXml.AppendLine(string.Format("<name>{0}</name>", SecurityElement.Escape(wifiProfile.SSID)));
                sbWLANProfileXml.AppendLine("</SSID>");

                // nonBroadcast is written only for hidden networks, so the profile can connect to
                // a network that does not broadcast its SSID.
                if (wifiProfile.HiddenNetwork)
                {
                    sbWLANProfileXml.AppendLine("<nonBroadcast>true</nonBroadcast>");
                }

                sbWLANProfileXml.AppendLine("</SSIDConfig>");

                // ESS is written for every profile, and connectionMode switches between auto and
                // manual on AutoConnect.
                sbWLANProfileXml.AppendLine("<connectionType>ESS</connectionType>");
                if (wifiProfile.AutoConnect)
                {
                    sbWLANProfileXml.AppendLine("<connectionMode>auto</connectionMode>");
                }
                else
                {
                    sbWLANProfileXml.AppendLine("<connectionMode>manual</connectionMode>");
                }
                sbWLANProfileXml.AppendLine("<MSM>");
                sbWLANProfileXml.AppendLine("<security>");
                sbWLANProfileXml.AppendLine("<authEncryption>");

                // Each case closes authEncryption itself, because the enterprise case must place
                // the OneX block right after that closing tag while still inside security.
                switch (wifiProfile.SecurityType)
                {
                    case WifiSecurityType.OPEN:
                        sbWLANProfileXml.AppendLine("<authentication>open</authentication>");
                        sbWLANProfileXml.AppendLine("<encryption>none</encryption>");
                        sbWLANProfileXml.AppendLine("<useOneX>false</useOneX>");
                        sbWLANProfileXml.AppendLine("</authEncryption>");
                        break;
                    case WifiSecurityType.WEP:
                        sbWLANProfileXml.AppendLine("<authentication>open</authentication>");
                        sbWLANProfileXml.AppendLine("<encryption>WEP</encryption>");
                        sbWLANProfileXml.AppendLine("<useOneX>false</useOneX>");
                        sbWLANProfileXml.AppendLine("</authEncryption>");
                        break;
                    case WifiSecurityType.WPA2:
                        sbWLANProfileXml.AppendLine("<authentication>WPA2PSK</authentication>");
                        sbWLANProfileXml.AppendLine("<encryption>AES</encryption>");
                        sbWLANProfileXml.AppendLine("<useOneX>false</useOneX>");
                        sbWLANProfileXml.AppendLine("</authEncryption>");
                        break;
                    // The enterprise type turns on useOneX and appends the fixed block from
                    // GetWPA2SecurityXml. It gets no sharedKey, because the second switch has no
                    // case for it.
                    case WifiSecurityType.WPA2_ENTERPRISE:
                        sbWLANProfileXml.AppendLine("<authentication>WPA2</authentication>");
                        sbWLANProfileXml.AppendLine("<encryption>AES</encryption>");
                        sbWLANProfileXml.AppendLine("<useOneX>true</useOneX>");
                        sbWLANProfileXml.AppendLine("</authEncryption>");
                        sbWLANProfileXml.AppendLine(GetWPA2SecurityXml());
                        break;
                    default:
                        break;
                }

                // A second pass over the same type adds the key. Only WEP and WPA2 get a
                // sharedKey, and only when the password is not blank; otherwise the profile has no
                // key element.
                switch (wifiProfile.SecurityType)
                {
                    case WifiSecurityType.WEP:
                    case WifiSecurityType.WPA2:
                        if (!string.IsNullOrWhiteSpace(wifiProfile.Password))
                        {
                            sbWLANProfileXml.AppendLine("<sharedKey>");

                            // WEP takes the key as networkKey and WPA2 as passPhrase; every other
                            // line of the sharedKey block is the same for both.
                            if (wifiProfile.SecurityType == WifiSecurityType.WEP)
                            {
                                sbWLANProfileXml.AppendLine("<keyType>networkKey</keyType>");
                            }
                            else
                            {
                                sbWLANProfileXml.AppendLine("<keyType>passPhrase</keyType>");
                            }

                            // protected false marks keyMaterial as the key in readable form rather
                            // than an encrypted blob.
                            sbWLANProfileXml.AppendLine("<protected>false</protected>");
                            sbWLANProfileXml.AppendLine(string.Format("<keyMaterial>{0}</keyMaterial>", SecurityElement.Escape(wifiProfile.Password)));
                            sbWLANProfileXml.AppendLine("</sharedKey>");
                        }
                        break;
                    case WifiSecurityType.OPEN:
                        break;
                    default:
                        break;
                }
                sbWLANProfileXml.AppendLine("</security>");
                sbWLANProfileXml.AppendLine("</MSM>");
                sbWLANProfileXml.AppendLine("</WLANProfile>");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return sbWLANProfileXml.ToString();
        }

        /// <summary>
        /// Get WPA2Security xml
        /// </summary>
        /// <returns></returns>
        public static string GetWPA2SecurityXml()
        {
            // Returns one fixed OneX block and takes no inputs. It sets user auth mode with cached
            // user data, an outer EAP method whose settings sit in the MsPeap namespaces, and an
            // inner method configured through the MsChapV2 namespace with Windows logon
            // credentials turned off. The type numbers 25 and 26 match those GetEAPXml writes at
            // the same nesting levels.
            StringBuilder sbWPA2SecurityXml = new StringBuilder();

            try
            {
                sbWPA2SecurityXml.AppendLine("<OneX xmlns=\"http://www.microsoft.com/networking/OneX/v1\">");
                sbWPA2SecurityXml.AppendLine("<cacheUserData>true</cacheUserData>");
                sbWPA2SecurityXml.AppendLine("<authMode>user</authMode>");
                sbWPA2SecurityXml.AppendLine("<EAPConfig>");
                sbWPA2SecurityXml.AppendLine("<EapHostConfig xmlns=\"http://www.microsoft.com/provisioning/EapHostConfig\">");
                sbWPA2SecurityXml.AppendLine("<EapMethod>");
                sbWPA2SecurityXml.AppendLine("<Type xmlns=\"http://www.microsoft.com/provisioning/EapCommon\">25</Type>");
                sbWPA2SecurityXml.AppendLine("<VendorId xmlns=\"http://www.microsoft.com/provisioning/EapCommon\">0</VendorId>");
                sbWPA2SecurityXml.AppendLine("<VendorType xmlns=\"http://www.microsoft.com/provisioning/EapCommon\">0</VendorType>");
                sbWPA2SecurityXml.AppendLine("<AuthorId xmlns=\"http://www.microsoft.com/provisioning/EapCommon\">0</AuthorId>");
                sbWPA2SecurityXml.AppendLine("</EapMethod>");
                sbWPA2SecurityXml.AppendLine("<Config>");
                sbWPA2SecurityXml.AppendLine("<Eap xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\">");
                sbWPA2SecurityXml.AppendLine("<Type>25</Type>");
                sbWPA2SecurityXml.AppendLine("<EapType xmlns=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV1\">");
                sbWPA2SecurityXml.AppendLine("<ServerValidation>");
                // Server validation stays on with no server names listed, and the PeapExtensions
                // below allow prompting when the server's CA is not found.
                sbWPA2SecurityXml.AppendLine("<DisableUserPromptForServerValidation>false</DisableUserPromptForServerValidation>");
                sbWPA2SecurityXml.AppendLine("<ServerNames />");
                sbWPA2SecurityXml.AppendLine("</ServerValidation>");
                sbWPA2SecurityXml.AppendLine("<FastReconnect>true</FastReconnect>");
                sbWPA2SecurityXml.AppendLine("<InnerEapOptional>false</InnerEapOptional>");
                sbWPA2SecurityXml.AppendLine("<Eap xmlns=\"http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1\">");
                sbWPA2SecurityXml.AppendLine("<Type>26</Type>");
                sbWPA2SecurityXml.AppendLine("<EapType xmlns=\"http://www.microsoft.com/provisioning/MsChapV2ConnectionPropertiesV1\">");
                sbWPA2SecurityXml.AppendLine("<UseWinLogonCredentials>false</UseWinLogonCredentials>");
                sbWPA2SecurityXml.AppendLine("</EapType>");
                sbWPA2SecurityXml.AppendLine("</Eap>");
                sbWPA2SecurityXml.AppendLine("<EnableQuarantineChecks>false</EnableQuarantineChecks>");
                sbWPA2SecurityXml.AppendLine("<RequireCryptoBinding>false</RequireCryptoBinding>");
                sbWPA2SecurityXml.AppendLine("<PeapExtensions>");
                sbWPA2SecurityXml.AppendLine("<PerformServerValidation xmlns=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV2\">true</PerformServerValidation>");
                sbWPA2SecurityXml.AppendLine("<AcceptServerName xmlns=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV2\">false</AcceptServerName>");
                sbWPA2SecurityXml.AppendLine("<PeapExtensionsV2 xmlns=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV2\">");
                sbWPA2SecurityXml.AppendLine("<AllowPromptingWhenServerCANotFound xmlns=\"http://www.microsoft.com/provisioning/MsPeapConnectionPropertiesV3\">true</AllowPromptingWhenServerCANotFound>");
                sbWPA2SecurityXml.AppendLine("</PeapExtensionsV2>");
                sbWPA2SecurityXml.AppendLine("</PeapExtensions>");
                sbWPA2SecurityXml.AppendLine("</EapType>");
                sbWPA2SecurityXml.AppendLine("</Eap>");
                sbWPA2SecurityXml.AppendLine("</Config>");
                sbWPA2SecurityXml.AppendLine("</EapHostConfig>");
                sbWPA2SecurityXml.AppendLine("</EAPConfig>");
                sbWPA2SecurityXml.AppendLine("</OneX>");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return sbWPA2SecurityXml.ToString();
        }

        /// <summary>
        /// Get EAP credentials Xml
        /// </summary>
        /// <param name="profileName"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string GetEAPXml(string profileName, string userName, string password)
        {
            // Builds EapHostUserCredentials text for the same outer and inner method pair as
            // GetWPA2SecurityXml. profileName goes into RoutingIdentity, and the user name and
            // password go into the inner MsChapV2 element, each escaped first; for example, the
            // user "a&b" is written as "a&amp;b".
            StringBuilder sbEAPXml = new StringBuilder();

            try
            {
                sbEAPXml.AppendLine("<?xml version=\"1.0\"?>");
                // The opening tags are split over several lines, one namespace declaration per
                // line. The prefixes declared here must match the ones used on the elements below.
                sbEAPXml.AppendLine("<EapHostUserCredentials xmlns=\"http://www.microsoft.com/provisioning/EapHostUserCredentials\"");
                sbEAPXml.AppendLine("xmlns:eapCommon=\"http://www.microsoft.com/provisioning/EapCommon\"");
                sbEAPXml.AppendLine("xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapMethodUserCredentials\">");
                sbEAPXml.AppendLine("<EapMethod>");
                sbEAPXml.AppendLine("<eapCommon:Type>25</eapCommon:Type>");
                sbEAPXml.AppendLine("<eapCommon:AuthorId>0</eapCommon:AuthorId>");
                sbEAPXml.AppendLine("</EapMethod>");
                // baseEap is bound again on Credentials to a different namespace, so every baseEap
                // element inside Credentials resolves to this inner binding rather than the outer
                // one.
                sbEAPXml.AppendLine("<Credentials xmlns:eapUser=\"http://www.microsoft.com/provisioning/EapUserPropertiesV1\"");
                sbEAPXml.AppendLine("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"");
                sbEAPXml.AppendLine("xmlns:baseEap=\"http://www.microsoft.com/provisioning/BaseEapUserPropertiesV1\"");
                sbEAPXml.AppendLine("xmlns:MsPeap=\"http://www.microsoft.com/provisioning/MsPeapUserPropertiesV1\"");
                sbEAPXml.AppendLine("xmlns:MsChapV2=\"http://www.microsoft.com/provisioning/MsChapV2UserPropertiesV1\">");
                sbEAPXml.AppendLine("<baseEap:Eap>");
                sbEAPXml.AppendLine("<baseEap:Type>25</baseEap:Type>");
                sbEAPXml.AppendLine("<MsPeap:EapType>");
                sbEAPXml.AppendLine(string.Format("<MsPeap:RoutingIdentity>{0}</MsPeap:RoutingIdentity>", SecurityElement.Escape(profileName)));
                sbEAPXml.AppendLine("<baseEap:Eap>");
                sbEAPXml.AppendLine("<baseEap:Type>26</baseEap:Type>");
                sbEAPXml.AppendLine("<MsChapV2:EapType>");
                sbEAPXml.AppendLine(string.Format("<MsChapV2:Username>{0}</MsChapV2:Username>", SecurityElement.Escape(userName)));
                sbEAPXml.AppendLine(string.Format("<MsChapV2:Password>{0}</MsChapV2:Password>", SecurityElement.Escape(password)));
                sbEAPXml.AppendLine("</MsChapV2:EapType>");
                sbEAPXml.AppendLine("</baseEap:Eap>");
                sbEAPXml.AppendLine("</MsPeap:EapType>");
                sbEAPXml.AppendLine("</baseEap:Eap>");
                sbEAPXml.AppendLine("</Credentials>");
                sbEAPXml.AppendLine("</EapHostUserCredentials>");
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }

            return sbEAPXml.ToString();
        }

        /// <summary>
        /// Get Fence jobs
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="jobID"></param>
        /// <param name="subJobIDs"></param>
        /// <param name="JobQueueID"></param>
        /// <param name="subMsgType"></param>
        /// <returns></returns>

        public static string GetFenceJobsXml(string deviceID, string jobID, string subJobIDs, string JobQueueID, string subMsgType)
        {
            // Every leaf is written whatever its value, unlike GetAckXML, so blank IDs appear as
            // empty elements. Platform is fixed to WINDOWS, and the caller chooses SubMsgType.
            string payload = null;
            try
            {
                MemoryStream memoryStream;
                var xw = GetXmlWriter(out memoryStream);
                xw.WriteStartDocument();
                xw.WriteStartElement("Request");

                AddXmlLeaf(xw, "MsgType", "Job");
                AddXmlLeaf(xw, "SubMsgType", subMsgType);
                AddXmlLeaf(xw, "Platform", "WINDOWS");
                AddXmlLeaf(xw, "DeviceID", deviceID);
                // This element is spelled JobId, while GetAckXML writes JobID. XML names are
                // case-sensitive, so readers must match each spelling.
                AddXmlLeaf(xw, "JobId", jobID);
                AddXmlLeaf(xw, "SubJobIDs", subJobIDs);
                AddXmlLeaf(xw, "JobQueueID", JobQueueID);

                xw.WriteEndElement();
                xw.WriteEndDocument();
                xw.Flush();

                Byte[] xmlBuffer = new Byte[memoryStream.Length];
                xmlBuffer = memoryStream.ToArray();

                payload = System.Text.Encoding.UTF8.GetString(xmlBuffer, 0, xmlBuffer.Length);

                memoryStream.Close();
                memoryStream = null;
                xmlBuffer = null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return payload;
        }

        /// <summary>
        /// GetXmlWriter
        /// </summary>
        /// <param name="ms"></param>
        /// <returns></returns>
        private static XmlWriter GetXmlWriter(out MemoryStream ms)
        {
            // The caller owns both the returned writer and the stream handed back through ms, and
            // must flush the writer before reading the stream. Indent adds line breaks and
            // indentation to the output.
            var xws = new XmlWriterSettings();
            xws.Indent = true;
            ms = new MemoryStream();
            return XmlWriter.Create(ms, xws);
        }

        /// <summary>
        /// GetWelrevanMessagePayloadXml
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="body"></param>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        private static string GetWelrevanMessagePayloadXml(string sub, string body, string deviceName)
        {
            // This method has no try/catch, so any failure propagates to GetSendMessageXml, which
            // logs it and returns null.
            MemoryStream memoryStream;
            var xw = GetXmlWriter(out memoryStream);
            xw.WriteStartDocument();
            xw.WriteStartElement("WelrevanMessage");

            // SentTimeOnDevice below is UTC, but the invariant general format carries no zone
            // marker, so readers must assume UTC.
            AddXmlLeaf(xw, "Subject", sub);
            AddXmlLeaf(xw, "Body", body);
            // The invariant culture keeps the time text the same on every machine.
            AddXmlLeaf(xw, "SentTimeOnDevice", DateTime.UtcNow.ToString(System.Globalization.CultureInfo.InvariantCulture));
            AddXmlLeaf(xw, "SentBy", deviceName);


            xw.WriteEndElement();
            xw.WriteEndDocument();
            xw.Flush();

            // The whole document, declaration included, is Base64-encoded from the raw stream
            // bytes. The receiver must decode it back to those bytes before parsing.
            string strPayload = Convert.ToBase64String(memoryStream.ToArray());

            memoryStream.Close();
            memoryStream = null;

            return strPayload;
        }

        /// <summary>
        /// AddXmlLeaf
        /// </summary>
        /// <param name="xw"></param>
        /// <param name="field"></param>
        /// <param name="value"></param>
        private static void AddXmlLeaf(XmlWriter xw, string field, string value)
        {
            // WriteString escapes markup characters in value, so callers pass raw text. Exceptions
            // are logged and swallowed, so a failed leaf does not stop the caller, and later
            // leaves go to the writer in whatever state it was left.
            try
            {
                xw.WriteStartElement(field);
                xw.WriteString(value);
                xw.WriteEndElement();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
