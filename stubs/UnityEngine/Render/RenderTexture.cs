// Stand-in for Unity's RenderTexture and GL: a render texture holds its pixels; GL.Clear fills the active one.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        // The render texture GL.Clear and Texture2D.ReadPixels work on; null is the screen.
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            if (clearColor && RenderTexture.active != null)
            {
                RenderTexture.active.Fill(backgroundColor);
            }
        }
    }
}
