// Stand-in for Unity's Texture, Texture2D and TextureFormat: textures hold their pixels, row 0 at the bottom.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4
    }

    public class Texture : Object
    {
        internal int texWidth;
        internal int texHeight;
        internal Color[] pixels;

        internal Texture(int width, int height)
        {
            Resize(width, height);
        }

        public virtual int width
        {
            get { return texWidth; }
        }

        public virtual int height
        {
            get { return texHeight; }
        }

        // Makes the texture width x height, all pixels transparent black.
        internal void Resize(int width, int height)
        {
            texWidth = Mathf.Max(0, width);
            texHeight = Mathf.Max(0, height);
            pixels = new Color[texWidth * texHeight];
        }

        // The pixel at (x, y), clamped to the edges.
        internal Color Pixel(int x, int y)
        {
            if (texWidth == 0 || texHeight == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            x = Mathf.Clamp(x, 0, texWidth - 1);
            y = Mathf.Clamp(y, 0, texHeight - 1);
            return pixels[y * texWidth + x];
        }

        // Fills every pixel with one colour.
        internal void Fill(Color color)
        {
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = color;
            }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        public Color GetPixel(int x, int y)
        {
            return Pixel(x, y);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < texWidth && y < texHeight)
            {
                pixels[y * texWidth + x] = color;
            }
        }

        // All pixels, row by row from the bottom.
        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
            {
                throw new System.ArgumentException("SetPixels needs " + pixels.Length + " colours");
            }
            colors.CopyTo(pixels, 0);
        }

        // The pixels are kept where they are set; there is no GPU copy to upload.
        public void Apply()
        {
        }

        // Copies the source rectangle of the active render texture to (destX, destY) in this
        // texture. Parts outside either texture are skipped; with no active render texture (the
        // screen) nothing is copied.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            RenderTexture from = RenderTexture.active;
            if (from == null)
            {
                return;
            }
            int sx = Mathf.RoundToInt(source.x);
            int sy = Mathf.RoundToInt(source.y);
            int w = Mathf.RoundToInt(source.width);
            int h = Mathf.RoundToInt(source.height);
            for (int y = 0; y < h; y++)
            {
                int fy = sy + y;
                int ty = destY + y;
                if (fy < 0 || fy >= from.texHeight || ty < 0 || ty >= texHeight)
                {
                    continue;
                }
                for (int x = 0; x < w; x++)
                {
                    int fx = sx + x;
                    int tx = destX + x;
                    if (fx < 0 || fx >= from.texWidth || tx < 0 || tx >= texWidth)
                    {
                        continue;
                    }
                    pixels[ty * texWidth + tx] = from.pixels[fy * from.texWidth + fx];
                }
            }
        }
    }
}
