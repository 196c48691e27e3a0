/*
 * Reverses the byte order of a 32-bit value: 0x11223344 becomes 0x44332211.
 */
namespace CONVERT
{
    public class Convert
    {
        public uint ReverseUInt32(uint value)
        {
            return (value >> 24) | ((value >> 8) & 0x0000FF00) | ((value << 8) & 0x00FF0000) | (value << 24);
        }
    }
}
