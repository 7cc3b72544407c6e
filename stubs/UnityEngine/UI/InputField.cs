// Stand-in for Unity's UI InputField: plain, only the text.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
