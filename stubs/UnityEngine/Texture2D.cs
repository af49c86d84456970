// Stand-in for Unity's engine (UnityEngine.Texture2D): a stand-in that keeps pixels in memory and encodes a real
// PNG; no rendering. Nothing is drawn on the screen, so ReadPixels reads opaque black.
// Pixel rows run bottom to top, as in Unity; EncodeToPNG writes the top row first.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private static uint[] crcTable;

        internal readonly int width;
        internal readonly int height;
        internal readonly bool hasAlpha;
        internal readonly Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, true)
        {
        }

        /// <summary>
        /// The mipChain argument is ignored: this stub keeps a single level of pixels, while Unity
        /// builds a mipmap chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height, textureFormat != TextureFormat.RGB24)
        {
        }

        private Texture2D(int width, int height, bool hasAlpha)
        {
            this.width = Math.Max(0, width);
            this.height = Math.Max(0, height);
            this.hasAlpha = hasAlpha;
            pixels = new Color[this.width * this.height];
        }

        /// <summary>Sets every pixel, row by row from the bottom; colors must hold at least width * height.</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors.Length < pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>Copies the source rectangle of the (blank, opaque black) screen to destX, destY.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sourceX = (int)source.x;
            int sourceY = (int)source.y;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int tx = destX + x;
                    int ty = destY + y;
                    bool onScreen = sourceX + x >= 0 && sourceX + x < Screen.width
                        && sourceY + y >= 0 && sourceY + y < Screen.height;
                    if (onScreen && tx >= 0 && tx < width && ty >= 0 && ty < height)
                    {
                        pixels[ty * width + tx] = new Color(0f, 0f, 0f, 1f);
                    }
                }
            }
        }

        /// <summary>Nothing to upload without a graphics device.</summary>
        public void Apply()
        {
        }

        /// <summary>A PNG file of the pixels: 8-bit RGBA, or RGB for an RGB24 texture.</summary>
        public byte[] EncodeToPNG()
        {
            int channels = hasAlpha ? 4 : 3;
            byte[] raw = new byte[height * (1 + width * channels)];
            int at = 0;
            for (int y = height - 1; y >= 0; y--)
            {
                raw[at++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    raw[at++] = ToByte(c.r);
                    raw[at++] = ToByte(c.g);
                    raw[at++] = ToByte(c.b);
                    if (hasAlpha)
                    {
                        raw[at++] = ToByte(c.a);
                    }
                }
            }

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                zlib.Write(raw, 0, raw.Length);
            }

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(hasAlpha ? 6 : 2);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, chunk, 8, data.Length);
            WriteBigEndian(chunk, 8 + data.Length, Crc32(chunk, 4, 4 + data.Length));
            stream.Write(chunk, 0, chunk.Length);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        // CRC-32 (polynomial 0xEDB88320) over the chunk type and data, as PNG requires.
        private static uint Crc32(byte[] buffer, int offset, int count)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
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
            uint crc = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++)
            {
                crc = crcTable[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
