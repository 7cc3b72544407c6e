// Stand-in for Unity's Gradient: plain, Evaluate blends the colour keys and the alpha keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            this.color = col;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// These keys are public fields, so editing an element of colorKeys or alphaKeys in place
        /// changes the gradient; Unity exposes them as properties whose getters return copies,
        /// which must be assigned back before a change takes effect.
        /// </summary>
        public GradientColorKey[] colorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            int from, to;
            float t;
            if (Between(colorKeys, key => key.time, time, out from, out to, out t))
            {
                c = Color.Lerp(colorKeys[from].color, colorKeys[to].color, t);
            }
            float a = 1f;
            if (Between(alphaKeys, key => key.time, time, out from, out to, out t))
            {
                a = alphaKeys[from].alpha + (alphaKeys[to].alpha - alphaKeys[from].alpha) * t;
            }
            c.a = a;
            return c;
        }

        // The keys time falls between and how far along (0 to 1); before the first key or after the
        // last, that key alone. False where there are no keys or none is found.
        private static bool Between<T>(T[] keys, Func<T, float> timeOf, float time, out int from, out int to, out float t)
        {
            from = 0;
            to = 0;
            t = 0f;
            if (keys == null || keys.Length == 0)
            {
                return false;
            }
            int n = keys.Length;
            if (time <= timeOf(keys[0]))
            {
                return true;
            }
            if (time >= timeOf(keys[n - 1]))
            {
                from = n - 1;
                to = n - 1;
                return true;
            }
            for (int i = 0; i < n - 1; i++)
            {
                if (time <= timeOf(keys[i + 1]))
                {
                    float span = timeOf(keys[i + 1]) - timeOf(keys[i]);
                    from = i;
                    to = i + 1;
                    t = span > 0f ? (time - timeOf(keys[i])) / span : 1f;
                    return true;
                }
            }
            return false;
        }
    }
}
