/*
 * Reads and writes the remote screen wire format, in which a message starts with a five-character
 * header such as "RS:SU", followed by fixed-width decimal text fields and raw bytes.
 * GetMessageType turns the header into an RSMessage through a static lookup table. ReadInt,
 * ReadLong and ReadString then each take their field off the front of the array passed by ref, so
 * a caller reads fields in protocol order on one array. GetFormattedInt builds zero-padded fields
 * for outgoing messages, and Separate splits a byte stream at a four-byte separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

using Utility.Enums;
using Utility.Settings;
using Utility.Model;
using System.Net.NetworkInformation;
using LoggerdotNET;
using System.Management;
using System.Drawing.Imaging;

namespace Utility.Support
{
    /// <summary>
    /// Utility class with common functionality for Remote Screen
    /// </summary>
    public class RSUtility
    {
        /// <summary>
        /// Contains list of all messages that server/viewer sends
        /// </summary>
        private static readonly Dictionary<string, RSMessage> viewerMessages = new Dictionary<string, RSMessage>();

        /// <summary>
        /// Runs once before the class is first used. Every key is exactly five characters, the
        /// header length GetMessageType reads, so a key of any other length could never match.
        /// </summary>
        static RSUtility()
        {
            viewerMessages["PV:VN"] = RSMessage.ProtocolVersion_VersionNumber;
            viewerMessages["CM:ST"] = RSMessage.Command_Stop;
            viewerMessages["CM:HB"] = RSMessage.Command_HeartBeat;
            viewerMessages["CM:RS"] = RSMessage.Command_Restart;
            viewerMessages["CM:CD"] = RSMessage.Command_CtrlAltDel;
            viewerMessages["RS:AU"] = RSMessage.RemoteScreen_AsyncUpdate;
            viewerMessages["RS:SU"] = RSMessage.RemoteScreen_SyncUpdate;
            viewerMessages["RS:HS"] = RSMessage.RemoteScreen_H264_SyncUpdate;
            viewerMessages["RS:SA"] = RSMessage.RemoteScreen_ScreenAck;
            viewerMessages["RS:MS"] = RSMessage.RemoteScreen_MaxSize;
            viewerMessages["RS:RT"] = RSMessage.RemoteScreen_Rotate;
            viewerMessages["RS:SK"] = RSMessage.RemoteScreen_Skew;
            viewerMessages["RS:CR"] = RSMessage.RemoteScreen_Compression;
            viewerMessages["RS:HR"] = RSMessage.RemoteScreen_H264Compression;
            viewerMessages["RS:IT"] = RSMessage.RemoteScreen_ImageType;
            viewerMessages["RS:PL"] = RSMessage.RemoteScreen_Play;
            viewerMessages["RS:PA"] = RSMessage.RemoteScreen_Pause;
            viewerMessages["CP:AU"] = RSMessage.CameraPrimary_AsyncUpdate;
            viewerMessages["CP:SU"] = RSMessage.CameraPrimary_SyncUpdate;
            viewerMessages["CP:SA"] = RSMessage.CameraPrimary_ScreenAck;
            viewerMessages["KB:KY"] = RSMessage.Keyboard_Key;
            viewerMessages["FS:LI"] = RSMessage.FileSystem_List;
            viewerMessages["FS:DL"] = RSMessage.FileSystem_Download;
            viewerMessages["FS:UL"] = RSMessage.FileSystem_Upload;
            viewerMessages["FS:RU"] = RSMessage.FileSystem_ResumeUpload;
            viewerMessages["FS:OP"] = RSMessage.FileSystem_Open;
            viewerMessages["CB:ST"] = RSMessage.ClipBoard_SetCipboard;
            viewerMessages["CB:GT"] = RSMessage.ClipBoard_GetCipboard;
            viewerMessages["CB:CT"] = RSMessage.ClipBoard_ClearClipBoard;
            viewerMessages["TC:DN"] = RSMessage.Touch_Down;
            viewerMessages["TC:UP"] = RSMessage.Touch_Up;
            viewerMessages["TC:MV"] = RSMessage.Touch_Move;
            viewerMessages["TC:CK"] = RSMessage.Touch_Click;
            viewerMessages["TC:LP"] = RSMessage.Touch_LongPress;
            viewerMessages["TC:SL"] = RSMessage.Touch_SwipeLeft;
            viewerMessages["TC:SD"] = RSMessage.Touch_SwipeDown;
            viewerMessages["TC:SU"] = RSMessage.Touch_SwipeUp;
            viewerMessages["TC:SR"] = RSMessage.Touch_SwipeRight;
            viewerMessages["TC:SW"] = RSMessage.Swipe;
            viewerMessages["TC:HN"] = RSMessage.Touch_Down_H264;
            viewerMessages["TC:HP"] = RSMessage.Touch_Up_H264;
            viewerMessages["TC:HV"] = RSMessage.Touch_Move_H264;
            viewerMessages["TC:HK"] = RSMessage.Touch_Click_H264;
            viewerMessages["TC:HL"] = RSMessage.Touch_LongPress_H264;
            viewerMessages["TC:HW"] = RSMessage.Swipe_H264;
            viewerMessages["PS:LT"] = RSMessage.Process_List;
            viewerMessages["PS:KL"] = RSMessage.Process_Kill;
            viewerMessages["PS:KA"] = RSMessage.Process_KillAll;
            viewerMessages["PS:RS"] = RSMessage.Process_Restart;
            viewerMessages["PS:RA"] = RSMessage.Process_RestartAll;
            viewerMessages["SH:ST"] = RSMessage.Shell_Start;
            viewerMessages["SH:CM"] = RSMessage.Shell_Command;
            viewerMessages["SH:EX"] = RSMessage.Shell_Exit;
        }


        /// <summary>
        /// Returns Formated int
        /// </summary>
        /// <param name="length"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string GetFormattedInt(int length, long number)
        {
            // The "D" format pads with zeros to at least length digits: length 4 and number 42
            // give "0042", and -42 gives "-0042". Longer numbers are not cut, so 12345 stays
            // "12345" and widens the field.
            return number.ToString(string.Format("D{0}", length));
        }

        /// <summary>
        /// Reads bytes from the specified input starting at 0 and return as long
        /// </summary>
        /// <param name="intSize">The size in bytes for the int</param>
        /// <param name="data">input to read</param>
        /// <returns>Integer</returns>
        public static long ReadLong(int intSize, ref byte[] data)
        {
            // long.TryParse sets index to 0 when it fails, so a non-numeric field returns 0 here,
            // unlike ReadInt, which returns -1.
            long index = -1;
            try
            {
                // The intSize bytes are consumed from data whether or not they parse.
                long.TryParse(ReadString(intSize, ref data), out index);
            }
            catch (Exception) { }

            return index;
        }

        /// <summary>
        /// Reads the specified number of bytes off the input starting from index 0
        /// </summary>
        /// <param name="size">The number of bytes to read from the input</param>
        /// <param name="input">The input to parse</param>
        /// <returns>Converted bytes</returns>
        public static byte[] ReadBytes(int size, byte[] input)
        {
            // Copies the first size bytes of input. If input is shorter, the rest of the buffer
            // stays zero, so size 5 over three bytes gives those three bytes and then two zeros.
            int index = 0;
            int read = 0;

            using (MemoryStream ms = new MemoryStream(input))
            {
                byte[] buffer = new byte[size];
                // Stops once the buffer is full or the stream runs out.
                while ((read = ms.Read(buffer, index, buffer.Length - index)) > 0)
                {
                    index += read;
                    if (index >= buffer.Length)
                        break;
                }
                return buffer;
            }
        }

        /// <summary>
        /// Reads bytes from the specified input starting at 0 and return as int
        /// </summary>
        /// <param name="intSize">The size in bytes for the int</param>
        /// <param name="data">input to read</param>
        /// <returns>Integer</returns>
        public static int ReadInt(int intSize, ref byte[] data)
        {
            int index = -1;
            string dataString = Encoding.UTF8.GetString(data);

            try
            {
                // A failed parse resets index to -1, so callers can tell a missing or non-numeric
                // field from a real value.
                if (!int.TryParse(ReadString(intSize, ref data), out index))
                    index = -1;
            }
            catch (Exception) { }

            return index;
        }

        /// <summary>
        /// Reads data from the input as string
        /// </summary>
        /// <param name="size">The size in bytes for the string</param>
        /// <param name="data">Contains the string</param>
        /// <returns>String</returns>
        public static string ReadString(int intSize, ref byte[] data)
        {
            string result = string.Empty;

            try
            {
                // A field longer than the remaining data comes back with trailing zero bytes,
                // which then decode as NUL characters in the string.
                byte[] buffer = ReadBytes(intSize, data);
                result = Encoding.UTF8.GetString(buffer);
                // data is replaced by a new array without the first intSize bytes, which moves the
                // caller's position forward. Skip past the end yields an empty array.
                data = data.Skip(intSize).ToArray();
            }
            catch (Exception ex) { LoggerdotNET.Logger.LogException(ex); }

            return result;
        }

        /// <summary>
        /// Returns the message type
        /// </summary>
        /// <param name="data">The input bytes</param>
        /// <returns>Message type</returns>
        public static RSMessage GetMessageType(ref byte[] data)
        {
            RSMessage message = RSMessage.None;

            try
            {
                // Null or fewer than five bytes returns None and leaves data unchanged.
                if (data != null && data.Length >= 5)
                {
                    byte[] header = new byte[5];
                    Array.Copy(data, header, header.Length);

                    string dataheader = Encoding.UTF8.GetString(header);
                    // Only a known header is stripped from data; an unknown one leaves data intact
                    // and reports None.
                    if (viewerMessages.TryGetValue(dataheader, out message))
                        data = data.Skip(5).ToArray();
                    else
                        message = RSMessage.None;
                }
            }
            catch (Exception ex)
            {
                LoggerdotNET.Logger.LogException(ex);
            }

            return message;
        }
        ///<summary>
        ///Combines the bytes
        ///</summary>
        public static byte[] Concat(byte[] a1, byte[] a2)
        {
            // The result holds a1 followed by a2. Either argument being null throws.
            var result = new byte[a1.Length + a2.Length];
            Buffer.BlockCopy(a1, 0, result, 0, a1.Length);
            Buffer.BlockCopy(a2, 0, result, a1.Length, a2.Length);
            return result;
        }
        /// <summary>
        /// Separates the separator and the source 
        /// </summary>
        public static byte[] H64Separator = null;
        /// <summary>
        /// Splits source at every match of H64Separator and returns the pieces without the
        /// separators. For 00 00 00 01 AA 00 00 00 01 BB the result is an empty chunk, [AA] and
        /// [BB]. A leading or trailing separator produces an empty chunk, and a source with no
        /// match comes back as one chunk holding all of it.
        /// </summary>
        public static byte[][] Separate(byte[] source)
        {
            // The separator is set lazily and only when null, so a value assigned to the public
            // field beforehand is used instead.
            if (H64Separator == null)
            {
                H64Separator = new byte[] { 0x0, 0x0, 0x0, 0x1 };
            }
            var separator = H64Separator;
            var separators = new List<byte[]>();
            int chunkStart = 0;
            for (int i = 0; i < source.Length; ++i)
            {
                if (Equals(source, separator, i))
                {
                    var chunk = new byte[i - chunkStart];
                    Array.Copy(source, chunkStart, chunk, 0, chunk.Length);
                    separators.Add(chunk);
                    chunkStart = i + separator.Length;
                    // Together with the loop's ++i, this moves i to chunkStart, so scanning
                    // resumes right after the separator and bytes inside it are not matched again.
                    i += separator.Length - 1;
                }
            }
            // The bytes after the last separator, or the whole source when none matched, form the
            // final chunk.
            var lastChunks = new byte[source.Length - chunkStart];
            Array.Copy(source, chunkStart, lastChunks, 0, lastChunks.Length);
            separators.Add(lastChunks);
            return separators.ToArray();
        }

        /// <summary>
        /// This three-argument static overload is what Separate calls. It reports whether separator
        /// occurs in source starting at index.
        /// </summary>
        private static bool Equals(byte[] source, byte[] separator, int index)
        {
            for (int i = 0; i < separator.Length; ++i)
            {
                // A match that would run past the end of source counts as no match, which keeps
                // the read in bounds near the tail.
                if (index + i >= source.Length || source[index + i] != separator[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
