/*
 * Shows a saved drawing. InitPainting loads Picture<pictureIndex>.png from persistentDataPath onto
 * the renderer, or destroys the painting if that file does not exist.
 */
using System.IO;
using CalneNor;
using UnityEngine;

public class Painting : MonoBehaviour
{
    public MeshRenderer rend;
    public int pictureIndex;
    public float scale;
    public int giftIndex;
    public bool willDestroy;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void InitPainting()
    {
        willDestroy = false;
        string filePath = Application.persistentDataPath + "/Picture" + pictureIndex + ".png";
        if (!File.Exists(filePath))
        {
            // Destroy takes effect at the end of the frame, so willDestroy tells callers right
            // away.
            willDestroy = true;
            Destroy(gameObject);
            return;
        }
        World.instance.ExtendRoomWidth(transform.position.x);
        byte[] byteTexture = File.ReadAllBytes(filePath);
        Texture2D t2d = new Texture2D(2, 2);
        // LoadImage resizes the 2×2 texture to the PNG's size.
        t2d.LoadImage(byteTexture);
        rend.material.mainTexture = t2d;
        // Uses 100 pixels per unit, times scale; for example, 800×600 at scale 0.5 gives 4×3.
        rend.transform.localScale = new Vector3(((float)t2d.width / 100) * scale, ((float)t2d.height / 100) * scale, 1);
    }

    
}
