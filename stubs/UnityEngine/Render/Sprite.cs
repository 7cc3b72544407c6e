// Stand-in for Unity's Sprite: plain, only the members src calls (rect, texture, name) and Sprite.Create.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D spriteTexture;
        private Rect spriteRect;
        private Vector2 normalizedPivot;
        private float unitPixels;

        // The part of the texture the sprite shows, in pixels.
        public Rect rect
        {
            get { return spriteRect; }
        }

        public Texture2D texture
        {
            get { return spriteTexture; }
        }

        public float pixelsPerUnit
        {
            get { return unitPixels; }
        }

        // The pivot as a fraction of the rect (0,0 bottom left, 1,1 top right).
        internal Vector2 NormalizedPivot
        {
            get { return normalizedPivot; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            var sprite = new Sprite();
            sprite.spriteTexture = texture;
            sprite.spriteRect = rect;
            sprite.normalizedPivot = pivot;
            sprite.unitPixels = pixelsPerUnit;
            return sprite;
        }
    }
}
