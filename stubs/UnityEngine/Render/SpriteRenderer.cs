// Stand-in for Unity's SpriteRenderer: plain, only the members src calls (sprite, color, bounds).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public Color color = new Color(1f, 1f, 1f, 1f);

        // The sprite's size in world units (rect / pixelsPerUnit) times the lossy scale, placed so
        // the sprite's pivot sits on the transform's position. Rotation is not taken into account.
        public override Bounds bounds
        {
            get
            {
                Vector3 position = transform.position;
                if (sprite == null)
                {
                    return new Bounds(position, Vector3.zero);
                }
                Vector3 scale = transform.lossyScale;
                float width = sprite.rect.width / sprite.pixelsPerUnit * scale.x;
                float height = sprite.rect.height / sprite.pixelsPerUnit * scale.y;
                Vector2 pivot = sprite.NormalizedPivot;
                Vector3 center = new Vector3(position.x + (0.5f - pivot.x) * width, position.y + (0.5f - pivot.y) * height, position.z);
                return new Bounds(center, new Vector3(Mathf.Abs(width), Mathf.Abs(height), 0f));
            }
        }
    }
}
