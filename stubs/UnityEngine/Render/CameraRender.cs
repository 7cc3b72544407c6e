// Stand-in for Unity's Camera rendering (targetTexture, Render): a plain sprite rasteriser; core holds the rest of Camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera
    {
        public RenderTexture targetTexture;

        private bool rendering;

        // The player's render step, for the loop to call after LateUpdate: every active, enabled
        // camera renders, lowest depth first.
        internal static void RenderCameras()
        {
            foreach (Camera camera in EngineLoop.Active<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToList())
            {
                camera.Render();
            }
        }

        // Sends OnPreRender to this camera's object, then draws every active, enabled
        // SpriteRenderer on a layer the camera sees, in front of the camera and overlapping its
        // orthographic view, into targetTexture: farthest (greatest z) first, ties by sortingOrder.
        // Each is drawn as its bounds, filled with its sprite's pixels times its colour, alpha-blended.
        // A camera asked to render again from inside its own OnPreRender does nothing.
        public void Render()
        {
            if (rendering)
            {
                return;
            }
            rendering = true;
            EngineLoop.Send(gameObject, "OnPreRender", null);
            Rasterise();
            rendering = false;
        }

        private void Rasterise()
        {
            RenderTexture target = targetTexture;
            if (target == null || target.width == 0 || target.height == 0)
            {
                return;
            }
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * target.width / target.height;
            Vector3 eye = transform.position;
            float left = eye.x - halfWidth;
            float bottom = eye.y - halfHeight;
            float pixelsPerUnitX = target.width / (2f * halfWidth);
            float pixelsPerUnitY = target.height / (2f * halfHeight);

            var drawn = new List<KeyValuePair<SpriteRenderer, Bounds>>();
            foreach (SpriteRenderer renderer in EngineLoop.Active<SpriteRenderer>())
            {
                if (!renderer.enabled || renderer.sprite == null || (cullingMask & (1 << renderer.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds b = renderer.bounds;
                if (b.center.z < eye.z || b.max.x <= left || b.min.x >= eye.x + halfWidth
                    || b.max.y <= bottom || b.min.y >= eye.y + halfHeight)
                {
                    continue;
                }
                drawn.Add(new KeyValuePair<SpriteRenderer, Bounds>(renderer, b));
            }

            foreach (KeyValuePair<SpriteRenderer, Bounds> item in drawn.OrderByDescending(r => r.Key.transform.position.z).ThenBy(r => r.Key.sortingOrder))
            {
                SpriteRenderer renderer = item.Key;
                Bounds b = item.Value;
                float x0 = (b.min.x - left) * pixelsPerUnitX;
                float x1 = (b.max.x - left) * pixelsPerUnitX;
                float y0 = (b.min.y - bottom) * pixelsPerUnitY;
                float y1 = (b.max.y - bottom) * pixelsPerUnitY;
                Vector3 scale = renderer.transform.lossyScale;
                Sprite sprite = renderer.sprite;
                Rect rect = sprite.rect;
                Texture2D texture = sprite.texture;
                int fromX = Mathf.Max(0, Edge(x0));
                int toX = Mathf.Min(target.width, Edge(x1));
                int fromY = Mathf.Max(0, Edge(y0));
                int toY = Mathf.Min(target.height, Edge(y1));
                for (int py = fromY; py < toY; py++)
                {
                    float v = (py + 0.5f - y0) / (y1 - y0);
                    if (scale.y < 0)
                    {
                        v = 1f - v;
                    }
                    int ty = Mathf.FloorToInt(rect.y + v * rect.height);
                    for (int px = fromX; px < toX; px++)
                    {
                        float u = (px + 0.5f - x0) / (x1 - x0);
                        if (scale.x < 0)
                        {
                            u = 1f - u;
                        }
                        int tx = Mathf.FloorToInt(rect.x + u * rect.width);
                        Color texel = texture != null ? texture.Pixel(tx, ty) : new Color(1f, 1f, 1f, 1f);
                        Color c = renderer.color;
                        Color src = new Color(texel.r * c.r, texel.g * c.g, texel.b * c.b, texel.a * c.a);
                        int index = py * target.width + px;
                        Color dst = target.pixels[index];
                        float keep = 1f - src.a;
                        target.pixels[index] = new Color(src.r * src.a + dst.r * keep, src.g * src.a + dst.g * keep,
                            src.b * src.a + dst.b * keep, src.a + dst.a * keep);
                    }
                }
            }
        }

        // The first pixel whose centre lies at or after the given edge.
        private static int Edge(float edge)
        {
            return (int)System.Math.Ceiling(edge - 0.5f);
        }
    }
}
