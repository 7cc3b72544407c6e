/*
 * On the first Update only, sets this RectTransform's height to the vertical span of its content
 * children's anchored positions.
 */
using UnityEngine;

public class CanvasContainerResize : MonoBehaviour
{
    bool _updated;

    public Transform contentTransform;
    // Update is called once per frame
    void Update()
    {
        if( _updated )
            return;

        var rt = transform as RectTransform;
        // Both bounds start at 0, so the span always includes y 0. Children at -100 and -300 give
        // a height of 300.
        var yMax = 0f;
        var yMin = 0f;
        foreach( RectTransform child in contentTransform )
        {
            print( "child.anchoredPosition.y " + child.anchoredPosition.y );
            yMin = Mathf.Min( yMin, child.anchoredPosition.y );
            yMax = Mathf.Max( yMax, child.anchoredPosition.y );
        }
        var finalSize = yMax - yMin;
        print( "finalSize " + finalSize + " yMin " + yMin + " yMax " + yMax );

        rt.sizeDelta = new Vector2( rt.sizeDelta.x, finalSize );

        _updated = true;
    }
}
