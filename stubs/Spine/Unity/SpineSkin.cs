// Stand-in for spine-unity's SpineSkin inspector attribute: no effect outside the editor.
using System;

namespace Spine.Unity
{
    /// <summary>
    /// Derives from plain Attribute; spine-unity's SpineSkin is a PropertyAttribute that draws a
    /// skin picker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class SpineSkin : Attribute
    {
        public string startsWith;
        public string dataField;
        public bool includeNone;
        public bool fallbackToTextField;

        public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
            this.includeNone = includeNone;
            this.fallbackToTextField = fallbackToTextField;
        }
    }
}
