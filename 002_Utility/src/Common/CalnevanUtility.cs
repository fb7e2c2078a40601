using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Utility.Enums;

namespace Utility.Common
{
    public class CalnevanUtility
    {
        /// <summary>
        /// The native code calls back on its own thread. Callers must keep this delegate referenced
        /// while streaming, or the GC can collect it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void DataCallback(IntPtr data, int dataLength);

        [DllImport("CalnevanLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool StartStreaming(DataCallback callback, ScreenQuality quality, bool grayscale);

        [DllImport("CalnevanLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopStreaming();

        [DllImport("CalnevanLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Create8BppBitmap(IntPtr hdc, int nWidth, int nHeight);

        /// <summary>
        /// Same export from the 64-bit DLL. The caller picks it according to process bitness.
        /// </summary>
        [DllImport("CalnevanLibx64.dll", EntryPoint = "Create8BppBitmap", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr Create8BppBitmapx64(IntPtr hdc, int nWidth, int nHeight);

        public static byte[] H264Separator;

        /// <summary>
        /// Splits on every 00 00 00 01 start code, dropping the separators. The bytes before the
        /// first code form part 0, which is empty when the data starts with a code. For example,
        /// [0,0,0,1,A,0,0,0,1,B] gives [], [A], [B]. A null source throws.
        /// </summary>
        public static byte[][] Separate(byte[] source)
        {
            if (H264Separator == null)
            {
                H264Separator = new byte[] { 0, 0, 0, 1 };
            }
            var separator = H264Separator;
            var parts = new List<byte[]>();
            int index = 0;
            for (int i = 0; i < source.Length; ++i)
            {
                if (Equals(source, separator, i))
                {
                    var part = new byte[i - index];
                    Array.Copy(source, index, part, 0, part.Length);
                    parts.Add(part);
                    index = i + separator.Length;
                    // Skips past the matched code, so overlapping matches are never produced.
                    i += separator.Length - 1;
                }
            }
            var lastPart = new byte[source.Length - index];
            Array.Copy(source, index, lastPart, 0, lastPart.Length);
            parts.Add(lastPart);
            return parts.ToArray();
        }

        /// <summary>
        /// Neither array may be null.
        /// </summary>
        public static byte[] Concat(byte[] a1, byte[] a2)
        {
            var result = new byte[a1.Length + a2.Length];
            Buffer.BlockCopy(a1, 0, result, 0, a1.Length);
            Buffer.BlockCopy(a2, 0, result, a1.Length, a2.Length);
            return result;
        }

        static bool Equals(byte[] source, byte[] separator, int index)
        {
            for (var i = 0; i < separator.Length; ++i)
            {
                // A partial match at the end of the source counts as no match.
                if (index + i >= source.Length || source[index + i] != separator[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
