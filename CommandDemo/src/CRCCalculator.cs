namespace CommandDemo
{
    /// <summary>
    /// CRC-16 of the module's frames: polynomial 0x1021, initial value 0xFFFF, no reflection and
    /// no final xor. A frame followed by its CRC, high byte first, gives 0.
    /// </summary>
    internal static class CRCCalculator
    {
        public static ushort Cal_CRC16(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}
