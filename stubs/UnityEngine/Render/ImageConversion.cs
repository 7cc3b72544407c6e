// Stand-in for Unity's ImageConversion (Texture2D.EncodeToPNG / LoadImage): a small PNG writer and reader.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] crcTable;

        // An 8-bit RGBA PNG of the texture, top row first as PNG wants it.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int width = tex.width;
            int height = tex.height;
            var raw = new byte[(width * 4 + 1) * height];
            int i = 0;
            for (int y = height - 1; y >= 0; y--)
            {
                raw[i++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = tex.pixels[y * width + x];
                    raw[i++] = ToByte(c.r);
                    raw[i++] = ToByte(c.g);
                    raw[i++] = ToByte(c.b);
                    raw[i++] = ToByte(c.a);
                }
            }
            var output = new MemoryStream();
            output.Write(Signature, 0, Signature.Length);
            var header = new byte[13];
            WriteUInt(header, 0, (uint)width);
            WriteUInt(header, 4, (uint)height);
            header[8] = 8;
            // Always RGBA at 8 bits per channel, whatever the texture, unlike Unity, which writes
            // no alpha channel for RGB24 textures and greyscale for single-channel red textures.
            header[9] = 6;
            WriteChunk(output, "IHDR", header);
            var packed = new MemoryStream();
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                zlib.Write(raw, 0, raw.Length);
            }
            WriteChunk(output, "IDAT", packed.ToArray());
            WriteChunk(output, "IEND", new byte[0]);
            return output.ToArray();
        }

        // Reads an 8-bit, non-interlaced PNG (RGBA, RGB, grey or grey with alpha) into the texture,
        // which takes the image's size. Returns false, leaving the texture as it was, for anything else.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // Unity's LoadImage also decodes JPG data and PNGs that are interlaced, paletted or
            // not 8 bits deep, while all of those give false in this stub.
            if (data == null || data.Length < Signature.Length)
            {
                return false;
            }
            for (int s = 0; s < Signature.Length; s++)
            {
                if (data[s] != Signature[s])
                {
                    return false;
                }
            }
            int width = 0;
            int height = 0;
            int colorType = -1;
            var packed = new MemoryStream();
            int pos = Signature.Length;
            while (pos + 8 <= data.Length)
            {
                int length = (int)ReadUInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int body = pos + 8;
                if (length < 0 || body + length + 4 > data.Length)
                {
                    return false;
                }
                if (type == "IHDR")
                {
                    width = (int)ReadUInt(data, body);
                    height = (int)ReadUInt(data, body + 4);
                    int bitDepth = data[body + 8];
                    colorType = data[body + 9];
                    int interlace = data[body + 12];
                    if (bitDepth != 8 || interlace != 0)
                    {
                        return false;
                    }
                }
                else if (type == "IDAT")
                {
                    packed.Write(data, body, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = body + length + 4;
            }
            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            int stride = width * channels;
            var raw = new byte[(stride + 1) * height];
            packed.Position = 0;
            try
            {
                using (var zlib = new ZLibStream(packed, CompressionMode.Decompress))
                {
                    int read = 0;
                    while (read < raw.Length)
                    {
                        int n = zlib.Read(raw, read, raw.Length - read);
                        if (n == 0)
                        {
                            return false;
                        }
                        read += n;
                    }
                }
            }
            catch (InvalidDataException)
            {
                return false;
            }
            var rows = new byte[stride * height];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)];
                int src = y * (stride + 1) + 1;
                int dst = y * stride;
                for (int x = 0; x < stride; x++)
                {
                    int a = x >= channels ? rows[dst + x - channels] : 0;
                    int b = y > 0 ? rows[dst - stride + x] : 0;
                    int c = x >= channels && y > 0 ? rows[dst - stride + x - channels] : 0;
                    int value = raw[src + x];
                    switch (filter)
                    {
                        case 0: break;
                        case 1: value += a; break;
                        case 2: value += b; break;
                        case 3: value += (a + b) / 2; break;
                        case 4: value += Paeth(a, b, c); break;
                        default: return false;
                    }
                    rows[dst + x] = (byte)value;
                }
            }
            tex.Resize(width, height);
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * stride;
                for (int x = 0; x < width; x++)
                {
                    int p = row + x * channels;
                    Color color;
                    switch (channels)
                    {
                        case 1: color = new Color(rows[p] / 255f, rows[p] / 255f, rows[p] / 255f, 1f); break;
                        case 2: color = new Color(rows[p] / 255f, rows[p] / 255f, rows[p] / 255f, rows[p + 1] / 255f); break;
                        case 3: color = new Color(rows[p] / 255f, rows[p + 1] / 255f, rows[p + 2] / 255f, 1f); break;
                        default: color = new Color(rows[p] / 255f, rows[p + 1] / 255f, rows[p + 2] / 255f, rows[p + 3] / 255f); break;
                    }
                    tex.pixels[y * width + x] = color;
                }
            }
            return true;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = System.Math.Abs(p - a);
            int pb = System.Math.Abs(p - b);
            int pc = System.Math.Abs(p - c);
            if (pa <= pb && pa <= pc)
            {
                return a;
            }
            return pb <= pc ? b : c;
        }

        private static byte ToByte(float value)
        {
            return (byte)Mathf.RoundToInt(Mathf.Clamp01(value) * 255f);
        }

        private static uint ReadUInt(byte[] data, int at)
        {
            return (uint)(data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]);
        }

        private static void WriteUInt(byte[] data, int at, uint value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }

        private static void WriteChunk(Stream output, string type, byte[] body)
        {
            var head = new byte[8];
            WriteUInt(head, 0, (uint)body.Length);
            for (int i = 0; i < 4; i++)
            {
                head[4 + i] = (byte)type[i];
            }
            output.Write(head, 0, 8);
            output.Write(body, 0, body.Length);
            uint crc = Crc(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc(body, 0, body.Length, crc) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            WriteUInt(tail, 0, crc);
            output.Write(tail, 0, 4);
        }

        // CRC-32 as PNG defines it (polynomial 0xEDB88320), continued from crc.
        private static uint Crc(byte[] data, int start, int count, uint crc)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            for (int i = start; i < start + count; i++)
            {
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
    }
}
