/*
 * Writes a text snapshot of the active scene: its build index, then the main camera's x and y if
 * there is one, then one line for each active Transform whose object shows something and whose
 * world scale is non-zero in x and y. Describe builds the "what it shows" part from enabled
 * SpriteRenderer, UI Image, UI Text, TextMeshPro, MeshRenderer texture and Spine SkeletonAnimation
 * components. Path gives the slash-joined hierarchy name, and numbers print in invariant culture
 * with at most two decimals.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GameHost
{
    // The renderer's stand-in: the main camera's position, then each active object that shows
    // something (not one scaled to nothing), with its path, position and what it shows.
    public static class Show
    {
        public static void Print(TextWriter output)
        {
            output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            if (Camera.main != null)
            {
                Vector3 c = Camera.main.transform.position;
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera ({0:0.##}, {1:0.##})", c.x, c.y));
            }
            // ToList snapshots the active set before the loop writes anything.
            foreach (var transform in EngineLoop.Active<Transform>().ToList())
            {
                string shown = Describe(transform.gameObject);
                Vector3 scale = transform.lossyScale;
                // A zero x or y world scale, such as a parent scaled to 0, leaves the object out;
                // z scale is not checked.
                if (shown != null && scale.x != 0 && scale.y != 0)
                {
                    Vector3 p = transform.position;
                    output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##}) {4}",
                        Path(transform), p.x, p.y, p.z, shown));
                }
            }
        }

        public static string Describe(GameObject go)
        {
            var parts = new System.Collections.Generic.List<string>();
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled)
            {
                parts.Add("sprite " + (sprite.sprite != null ? sprite.sprite.name : "none"));
            }
            var image = go.GetComponent<UnityEngine.UI.Image>();
            if (image != null && image.enabled)
            {
                // Fill is reported only when it is below 1, for example " fill 0.5".
                parts.Add("image " + (image.sprite != null ? image.sprite.name : "none")
                    + (image.fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " fill {0:0.##}", image.fillAmount) : ""));
            }
            var text = go.GetComponent<UnityEngine.UI.Text>();
            if (text != null && text.enabled)
            {
                parts.Add("text \"" + text.text + "\"");
            }
            var mesh = go.GetComponent<TMPro.TextMeshPro>();
            var meshRenderer = go.GetComponent<MeshRenderer>();
            // TextMeshPro counts only if any MeshRenderer on the same object is enabled.
            if (mesh != null && mesh.enabled && (meshRenderer == null || meshRenderer.enabled))
            {
                parts.Add("text \"" + mesh.text + "\"");
            }
            // A mesh's material texture is reported by size only, for example "texture 256x128".
            var texture = meshRenderer != null && meshRenderer.enabled && meshRenderer.sharedMaterial != null ? meshRenderer.sharedMaterial.mainTexture : null;
            if (texture != null)
            {
                parts.Add("texture " + texture.width + "x" + texture.height);
            }
            var spine = go.GetComponent<Spine.Unity.SkeletonAnimation>();
            if (spine != null && spine.enabled && spine.AnimationState != null)
            {
                // Uses the first track that has an animation, and appends the skin name when a
                // skin is set.
                var track = spine.AnimationState.Tracks.FirstOrDefault(t => t != null && t.Animation != null);
                string skin = spine.Skeleton != null && spine.Skeleton.Skin != null ? " skin " + spine.Skeleton.Skin.Name : "";
                parts.Add("spine " + (track != null ? track.Animation.Name : "none") + skin);
            }
            // Parts are joined with ", "; null means nothing is shown, and Print then skips the
            // object.
            return parts.Count > 0 ? string.Join(", ", parts) : null;
        }

        public static string Path(Transform transform)
        {
            // Recurses up to the root, so names run from the root down, for example
            // "Room/Toy/Drop".
            return transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
        }
    }
}
