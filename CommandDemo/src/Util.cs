/*
 * Converts bytes to upper-case hex text and back, and gives the time between two instants in
 * milliseconds.
 */
using System;

namespace CommandDemo
{
    internal class Util
    {
        /// <summary>
        /// Writes two characters per byte, high nibble first: {0x0A, 0xFF} gives "0AFF". Null gives
        /// null, and an empty array gives an empty string.
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            if (bytes != null)
            {
                char[] chars = new char[bytes.Length * 2];
                for (int x = 0; x < bytes.Length; x++)
                {
                    int value = bytes[x];
                    chars[x * 2] = hexDigits[value >> 4];
                    chars[x * 2 + 1] = hexDigits[value & 15];
                }
                return new string(chars);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Spaces are dropped first, so "0A FF" gives {0x0A, 0xFF}. Any other non-hex character
        /// makes Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] ToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd length gets a 0 appended so the length divides by two: "ABC" gives
            // {0xAB, 0xC0}.
            if (hexString.Length % 2 != 0)
            {
                hexString += "0";
            }
            byte[] bytes = new byte[hexString.Length / 2];
            for (int x = 0; x < bytes.Length; x++)
            {
                bytes[x] = Convert.ToByte(hexString.Substring(x * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Duration makes the result non-negative, so argument order doesn't matter: two times ten
        /// seconds apart give 10000 either way.
        /// </summary>
        public static double DateDiffMillSecond(DateTime endTime, DateTime startTime)
        {
            TimeSpan endSpan = new TimeSpan(endTime.Ticks);
            TimeSpan startSpan = new TimeSpan(startTime.Ticks);
            TimeSpan diff = endSpan.Subtract(startSpan).Duration();
            return diff.TotalMilliseconds;
        }

        /// <summary>
        /// Indexed by a nibble value, 0 to 15.
        /// </summary>
        private static char[] hexDigits = new char[]
        {
            '0',
            '1',
            '2',
            '3',
            '4',
            '5',
            '6',
            '7',
            '8',
            '9',
            'A',
            'B',
            'C',
            'D',
            'E',
            'F'
        };
    }
}
