// Stand-in for Unity's Material and Shader: plain state, only the members src calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        // Any shader name is taken; the stand-in draws nothing with it.
        public static Shader Find(string name)
        {
            // Unity returns null for a name it has no shader for, but this stub gives a shader for
            // any name, so a missing shader is never noticed.
            var shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private Shader materialShader;

        public Material(Shader shader)
        {
            materialShader = shader;
        }

        public Material(Material source)
        {
            materialShader = source.materialShader;
            name = source.name;
            foreach (var pair in source.colors)
            {
                colors[pair.Key] = pair.Value;
            }
            foreach (var pair in source.textures)
            {
                textures[pair.Key] = pair.Value;
            }
            mainTextureScale = source.mainTextureScale;
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureScale = new Vector2(1f, 1f);

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }
}
