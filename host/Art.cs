using UnityEngine;

namespace GameHost
{
    // Placeholder art for the code-built scenes: blank sprites and silent clips.
    public static class Art
    {
        private static Texture2D white;

        // A blank white sprite one world unit across, named as the art it stands for.
        public static Sprite Sprite(string name = "blank")
        {
            if (white == null)
            {
                white = new Texture2D(1, 1);
                white.SetPixel(0, 0, Color.white);
                white.Apply();
            }
            var sprite = UnityEngine.Sprite.Create(white, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
            sprite.name = name;
            return sprite;
        }

        // A silent clip of the given length.
        public static AudioClip Clip(string name, float seconds = 0.5f)
        {
            return AudioClip.Create(name, Mathf.Max(1, (int)(seconds * 44100)), 1, 44100, false);
        }
    }
}
