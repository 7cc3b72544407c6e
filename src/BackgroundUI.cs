/*
 * Each frame, sizes the image to the canvas height while keeping the sprite texture's aspect
 * ratio. It then widens the image to fill the canvas if it is still too narrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundUI : MonoBehaviour
{
    public RectTransform rectTransform;
    public RectTransform canvasTransform;
    public Image img;
    
    void Update ()
    {
        rectTransform.sizeDelta = new Vector2(canvasTransform.sizeDelta.y * ((float)img.sprite.texture.width / (float)img.sprite.texture.height), canvasTransform.sizeDelta.y);

        // For example, with a canvas of 2400×1080 and a 2:1 texture, the width is first 2160 and
        // then becomes 2400, which stretches the aspect ratio.
        if (canvasTransform.sizeDelta.x > rectTransform.sizeDelta.x)
        {
            float deltaWidth = canvasTransform.sizeDelta.x - rectTransform.sizeDelta.x;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x + deltaWidth, rectTransform.sizeDelta.y);
        }
	
	}
}
