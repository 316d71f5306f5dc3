/*
 * Computes and checks the one-byte XOR checksum that ends AT command lines. GetATCommandCRC writes
 * it and CheckATCommandCRC verifies it; both XOR the command text together with its trailing
 * comma, so they must change together. The other helpers XOR or extend raw byte arrays and give a
 * Unix timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RFID
{
    class Util
    {
        /// <summary>
        /// 获取指定数组的CRC值
        /// </summary>
        /// <param name="Cmd">要进行CRC校验的byte数组</param>
        /// <returns>指定数组的CRC校验完后的结果</returns>
        public static byte GetXOR(byte[] Cmd)
        {
            // The first two bytes seed the loop, so an array shorter than two throws
            // IndexOutOfRangeException.
            byte uXOR = (byte)(Cmd[0] ^ Cmd[1]);
            for (int i = 2; i < Cmd.Length; i++)
            {
                uXOR ^= Cmd[i];
            }
            return uXOR;
        }

        /// <summary>
        /// 获取指定数组的CRC值
        /// </summary>
        /// <param name="data">要进行CRC校验的字符串</param>
        /// <returns>指定数组的CRC校验完后的结果</returns>
        public static byte GetXOR(string data)
        {
            // Encoded with Encoding.Default, where ASCII command text gives one byte per
            // character, so "AT" yields 0x41 ^ 0x54 = 0x15.
            byte[] CmdBytes = System.Text.Encoding.Default.GetBytes(data);
            byte uXOR = (byte)(CmdBytes[0] ^ CmdBytes[1]);
            for (int i = 2; i < CmdBytes.Length; i++)
            {
                uXOR ^= CmdBytes[i];
            }
            return uXOR;
        }


        /// <summary>
        /// Get command string with CRC
        /// AT+COMMAND=1,2,3,4
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetATCommandCRC(string data)
        {
            // The comma is part of the checksummed bytes, so "AT+HB" is XORed as "AT+HB,":
            // 0x41^0x54^0x2B^0x48^0x42^0x2C = 0x18.
            byte[] CmdBytes = System.Text.Encoding.Default.GetBytes(data + ",");
            
            byte uXOR = GetXOR(CmdBytes);

            // Convert.ToString(byte, 16) gives lowercase hex with no leading zero, so 0x18 becomes
            // "18" and 0x0A becomes "a".
            string ret = data + "," + Convert.ToString(uXOR, 16) + "\r\n";

            return ret;
        }

        /// <summary>
        /// Check ATCommand CRC code
        /// </summary>
        /// <param name="data">AT+COMMAND=1,2,3,4</param>
        /// <returns>true or false</returns>
        public static bool CheckATCommandCRC(string data)
        {
            // The checksum is whatever follows the last comma; a line with no comma fails at once.
            int index = data.LastIndexOf(",");
            if (index == -1)
                return false;
            try
            {
                String xorText = data.Substring(index + 1).Trim();
                // Trim removes the trailing CRLF. Convert.ToByte throws on non-hex text or values
                // above FF, and the catch turns that into false.
                byte receivedXOR = Convert.ToByte(xorText, 16);

                // Keeps the comma, matching the bytes GetATCommandCRC checksummed.
                string noCRCData = data.Substring(0,index + 1);
                byte[] CmdBytes = System.Text.Encoding.Default.GetBytes(noCRCData);
                byte computedXOR = GetXOR(CmdBytes);

                if (computedXOR == receivedXOR)
                    return true; 


                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("Check CRC excetion,{0}",e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取带有CRC效验位的byte数组
        /// </summary>
        /// <param name="Cmd">进行CRC效验的byte数组</param>
        /// <returns>带有CRC效验位的byte数组</returns>
        public static byte[] GetXORFull(byte[] Cmd)
        {
            // Appends the array's XOR as one extra byte, with the same two-byte minimum as GetXOR.
            byte uXOR = GetXOR(Cmd);

            List<byte> newList = new List<byte>();

            newList.AddRange(Cmd);
            newList.Add(uXOR);

            return newList.ToArray();
        }

        public static string GetTimeStamp()
        {
            // Seconds since the Unix epoch in UTC, to three decimals, e.g. "1.500" for 1.5 s past
            // it.
            return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds.ToString("0.000");
        }
    }
}
