using System.Linq;
using UnityEngine;

namespace GameHost
{
    // On a camera: just before it renders, every sprite that shows a render texture takes a copy of
    // it, as a material would sample the texture at render time.
    public class RenderTextureSprites : MonoBehaviour
    {
        private void OnPreRender()
        {
            foreach (var sprite in EngineLoop.Active<RenderTextureSprite>().ToList())
            {
                sprite.Refresh();
            }
        }
    }

    // The material that shows a render texture (a shader's _ColorTex), replaced: the SpriteRenderer
    // on this object shows a copy of the texture, taken when a camera with RenderTextureSprites renders.
    public class RenderTextureSprite : MonoBehaviour
    {
        public RenderTexture source;
        private Texture2D copy;

        public virtual RenderTexture Source
        {
            get { return source; }
        }

        public void Refresh()
        {
            RenderTexture from = Source;
            if (from == null)
            {
                return;
            }
            if (copy == null || copy.width != from.width || copy.height != from.height)
            {
                copy = new Texture2D(from.width, from.height);
                GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(copy, new Rect(0, 0, from.width, from.height), new Vector2(0.5f, 0.5f), 100);
                GetComponent<SpriteRenderer>().sprite.name = name;
            }
            var active = RenderTexture.active;
            RenderTexture.active = from;
            copy.ReadPixels(new Rect(0, 0, from.width, from.height), 0, 0);
            RenderTexture.active = active;
        }
    }

    // A layout group's part: lays the children out in a row, step pixels apart, and makes the
    // content as wide as the row.
    public class RowLayout : MonoBehaviour
    {
        public float step = 120;

        private void LateUpdate()
        {
            int count = transform.childCount;
            for (int i = 0; i < count; i++)
            {
                transform.GetChild(i).localPosition = new Vector3(i * step, 0, 0);
            }
            var rect = transform as RectTransform;
            if (rect != null)
            {
                rect.sizeDelta = new Vector2(count * step, rect.sizeDelta.y);
            }
        }
    }
}
