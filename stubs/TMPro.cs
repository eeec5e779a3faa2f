// Stand-in for TextMeshPro (TMPro): a text label and an input field that hold their text.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }

    public class TMP_InputField : Selectable
    {
        public string text = "";
    }
}
