// Stand-in for Unity's UI Slider: src only holds references to it.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
    }
}
