/*
 * Picks which privacy policy content to show from AppConfig.account: 0 activates the first panel
 * and 1 the second, and the active panel's RectTransform becomes the ScrollRect content. Any other
 * value leaves both panels and the scroll content as set in the scene. It needs a ScrollRect on
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using CalneNor;
using UnityEngine.iOS;


namespace CalneNor
{
    public class PrivacyPolicyController : MonoBehaviour
    {
        public GameObject contentCalneNor;
        public GameObject contentTelnoDex;

    // Use this for initialization
        void Start () 
        {
            ScrollRect scrollRect = this.GetComponent<ScrollRect> ();
            if(AppConfig.account == 0){
                contentCalneNor.SetActive(true);
                contentTelnoDex.SetActive(false);
                scrollRect.content = contentCalneNor.GetComponent<RectTransform>(); 
            } else if(AppConfig.account == 1){
                contentCalneNor.SetActive(false);
                contentTelnoDex.SetActive(true);
                scrollRect.content = contentTelnoDex.GetComponent<RectTransform>(); 
            }
        }


    // Update is called once per frame
        void Update () 
        {

        }
    }
}
