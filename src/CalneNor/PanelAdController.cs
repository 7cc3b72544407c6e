/*
 * The menu's panel ad: Show shows a loaded panel through AdServices and Hide hides it. Both do
 * nothing when no panel is loaded or the ad services have not started.
 */
using UnityEngine;

namespace CalneNor
{
    public class PanelAdController : MonoBehaviour
    {
        public void Show()
        {
            AdServices.ShowPanel();
        }

        public void Hide()
        {
            AdServices.HidePanel();
        }
    }
}
