/*
 * Turns a compressed-RTF byte array into RTF text. Decompress reads the header and copies the body
 * as it is when the type marks it uncompressed. Otherwise it replays literals and dictionary
 * references until the data ends or the end marker appears, and it throws for any other type. Each
 * call builds its own dictionary, so no state is kept between calls.
 */
using System.IO;
using System.Text;

namespace ObriDex
{
    /// <summary>
    /// Decompresses compressed RTF, the form in which a message file stores its RTF body: a
    /// 16-byte header (compressed size, raw size, type, CRC), then runs of eight items, each either a
    /// literal byte or a reference into a 4096-byte dictionary that starts with a fixed RTF prefix.
    /// </summary>
    public class Lzfu
    {
        private const string Prefix = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";

        private const uint Compressed = 0x75465A4C;

        private const uint Uncompressed = 0x414C454D;

        public string Decompress(byte[] data)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            uint compressedSize = reader.ReadUInt32();
            uint rawSize = reader.ReadUInt32();
            uint type = reader.ReadUInt32();
            reader.ReadUInt32();
            // The compressed size counts the bytes after the size field, so the body ends at
            // compressedSize + 4, cut to the array's length. For example, 96 in a 100-byte array
            // gives end 100.
            int end = (int)System.Math.Min(data.Length, compressedSize + 4);
            MemoryStream output = new MemoryStream();
            if (type == Uncompressed)
            {
                output.Write(data, 16, end - 16);
            }
            else if (type == Compressed)
            {
                byte[] dictionary = new byte[4096];
                Encoding.ASCII.GetBytes(Prefix, 0, Prefix.Length, dictionary, 0);
                int write = Prefix.Length;
                int position = 16;
                while (position < end)
                {
                    // Bits are tested lowest first: a clear bit means one literal byte, a set bit
                    // a two-byte reference.
                    int control = data[position++];
                    for (int bit = 0; bit < 8 && position < end; bit++)
                    {
                        if ((control & (1 << bit)) == 0)
                        {
                            output.WriteByte(data[position]);
                            dictionary[write] = data[position++];
                            write = (write + 1) % 4096;
                            continue;
                        }
                        // The two bytes are read big-endian: 0x12 0x34 gives offset 0x123 and
                        // length 4 + 2 = 6.
                        int reference = (data[position] << 8) | data[position + 1];
                        position += 2;
                        int offset = reference >> 4;
                        int length = (reference & 0xF) + 2;
                        // A reference pointing at the current write position marks the end of the
                        // stream.
                        if (offset == write)
                        {
                            position = end;
                            break;
                        }
                        // Each copied byte is written back at once, so a reference may overlap the
                        // bytes it produces and repeat them.
                        for (int i = 0; i < length; i++)
                        {
                            byte value = dictionary[(offset + i) % 4096];
                            output.WriteByte(value);
                            dictionary[write] = value;
                            write = (write + 1) % 4096;
                        }
                    }
                }
            }
            else
            {
                throw new InvalidDataException("Not compressed RTF.");
            }
            // Code page 28591 maps each byte to the char of the same value; the text is cut to the
            // raw size from the header.
            return Encoding.GetEncoding(28591).GetString(output.ToArray(), 0, (int)System.Math.Min(output.Length, rawSize));
        }
    }
}
