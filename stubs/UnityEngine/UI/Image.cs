// Stand-in for Unity's UI Image: sprite, override sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;
        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Shown instead of sprite while set; reads back the sprite shown.
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the shown sprite's pixel size, scaled by the canvas's 100 reference pixels
        // per unit over the sprite's pixels per unit.
        public override void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            if (shown == null)
            {
                return;
            }
            float scale = shown.pixelsPerUnit > 0 ? 100f / shown.pixelsPerUnit : 1f;
            rectTransform.sizeDelta = new Vector2(shown.rect.width * scale, shown.rect.height * scale);
        }
    }
}
