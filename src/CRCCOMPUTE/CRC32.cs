namespace CRCCOMPUTE
{
    /// <summary>
    /// The standard CRC-32 (polynomial 0xEDB88320, reflected, initial and final XOR 0xFFFFFFFF).
    /// </summary>
    public class CRC32
    {
        public uint Calculate(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
