// Replacement of the maker's framework (PestelLib.ServerShared): CRC-32 (IEEE 802.3, reflected polynomial
// 0xEDB88320), of bytes or of a string's UTF-8 bytes.
using System.Text;

namespace PestelLib.ServerShared
{
    public static class Crc32
    {
        private static readonly uint[] Table = MakeTable();

        public static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return ~crc;
        }

        public static uint Compute(string text)
        {
            return Compute(Encoding.UTF8.GetBytes(text));
        }

        private static uint[] MakeTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }
    }
}
