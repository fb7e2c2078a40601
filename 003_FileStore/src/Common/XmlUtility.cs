/*
 * Builds three indented XML request documents that share one shape: a Request root holding
 * CustomerID and DeviceID from MainWindow.WelrevanSettings, one or two caller-supplied values,
 * then a fixed MsgType of EFSS and a SubMsgType naming the operation. Each method writes into a
 * MemoryStream through an XmlWriter, flushes it, and decodes the bytes as UTF-8 to return a
 * string. An empty device ID and an exception during writing both yield null, so callers must
 * check the result before using it. The methods share no state beyond reading the settings object
 * at call time.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

namespace FileStore.Common
{
    public class XmlUtility
    {
        /// <summary>
        /// Builds the request whose SubMsgType is GetS3DowloadURL, with S3BaseURL as the only
        /// caller-supplied element.
        /// </summary>
        public static String GetEFSSFileDowloadXml(String S3BaseURL)
        {
            String deviceID = MainWindow.WelrevanSettings.DeviceID;
            // Checked before any writing, so a null, empty or whitespace-only device ID returns
            // null at once, with nothing logged.
            if (String.IsNullOrWhiteSpace(deviceID))
            {
                return null;
            }

            String Xml = null;
            try
            {
                var XmlSetting = new XmlWriterSettings();
                XmlSetting.Indent = true;
                MemoryStream ms = new MemoryStream();
                XmlWriter XWriter = XmlWriter.Create(ms, XmlSetting);
                XWriter.WriteStartDocument();
                XWriter.WriteStartElement("Request");

                XWriter.WriteStartElement("CustomerID");
                // CustomerID is read from settings at this moment and, unlike the device ID, is
                // not checked first.
                XWriter.WriteString(MainWindow.WelrevanSettings.CustomerID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("DeviceID");
                XWriter.WriteString(deviceID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("S3BaseURL");
                XWriter.WriteString(S3BaseURL);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("MsgType");
                XWriter.WriteString("EFSS");
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("SubMsgType");
                XWriter.WriteString("GetS3DowloadURL");
                XWriter.WriteEndElement();
                
                // Closes Request; WriteEndDocument then closes anything still left open.
                XWriter.WriteEndElement(); //End request
                XWriter.WriteEndDocument();
                // Flush pushes the writer's buffered output into ms; without it, ms.Length and
                // ToArray could miss the end of the document.
                XWriter.Flush();

                byte[] bytes = new byte[ms.Length];
                bytes = ms.ToArray();
                Xml = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                ms.Close();
                bytes = null;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and Xml keeps its initial null, so the
                // caller sees the same result as for a missing device ID.
                Utility.LogException(ex);
            }
            return Xml;
        }

        /// <summary>
        /// Same layout as the download request, but the value goes in an S3BaseURLCSV element and
        /// SubMsgType is GetFolderData; the argument is written as one text value and is not split
        /// here.
        /// </summary>
        public static String GetEFSSSyncXml(String S3BaseURLCSV)
        {
            String deviceID = MainWindow.WelrevanSettings.DeviceID;
            if (String.IsNullOrWhiteSpace(deviceID))
            {
                return null;
            }

            String Xml = null;
            try
            {
                var XmlSetting = new XmlWriterSettings();
                XmlSetting.Indent = true;
                MemoryStream ms = new MemoryStream();
                XmlWriter XWriter = XmlWriter.Create(ms, XmlSetting);
                XWriter.WriteStartDocument();
                XWriter.WriteStartElement("Request");

                XWriter.WriteStartElement("CustomerID");
                XWriter.WriteString(MainWindow.WelrevanSettings.CustomerID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("DeviceID");
                XWriter.WriteString(deviceID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("S3BaseURLCSV");
                XWriter.WriteString(S3BaseURLCSV);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("MsgType");
                XWriter.WriteString("EFSS");
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("SubMsgType");
                XWriter.WriteString("GetFolderData");
                XWriter.WriteEndElement();

                XWriter.WriteEndElement(); //End request
                XWriter.WriteEndDocument();
                XWriter.Flush();

                byte[] bytes = new byte[ms.Length];
                bytes = ms.ToArray();
                Xml = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                ms.Close();
                bytes = null;
            }
            catch (Exception ex)
            {
                Utility.LogException(ex);
            }
            return Xml;
        }

        /// <summary>
        /// Upload variant that adds a FileSize element after S3BaseURL; the size is taken as a
        /// string, so the caller decides its format, e.g. "1048576" is written exactly as given.
        /// </summary>
        public static String GetEFSSFileUploadXml(String S3BaseURL, String fileSize)
        {
            String deviceID = MainWindow.WelrevanSettings.DeviceID;
            if (String.IsNullOrWhiteSpace(deviceID))
            {
                return null;
            }

            String Xml = null;
            try
            {
                var XmlSetting = new XmlWriterSettings();
                XmlSetting.Indent = true;
                MemoryStream ms = new MemoryStream();
                XmlWriter XWriter = XmlWriter.Create(ms, XmlSetting);
                XWriter.WriteStartDocument();
                XWriter.WriteStartElement("Request");

                XWriter.WriteStartElement("CustomerID");
                XWriter.WriteString(MainWindow.WelrevanSettings.CustomerID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("DeviceID");
                XWriter.WriteString(deviceID);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("S3BaseURL");
                XWriter.WriteString(S3BaseURL);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("FileSize");
                XWriter.WriteString(fileSize);
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("MsgType");
                XWriter.WriteString("EFSS");
                XWriter.WriteEndElement();

                XWriter.WriteStartElement("SubMsgType");
                // Only this SubMsgType and the extra FileSize element tell this request apart from
                // the download request.
                XWriter.WriteString("GetS3UploadURL");
                XWriter.WriteEndElement();

                XWriter.WriteEndElement(); //End request
                XWriter.WriteEndDocument();
                XWriter.Flush();

                byte[] bytes = new byte[ms.Length];
                bytes = ms.ToArray();
                Xml = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                ms.Close();
                bytes = null;
            }
            catch (Exception ex)
            {
                Utility.LogException(ex);
            }
            return Xml;
        }
    }
}
