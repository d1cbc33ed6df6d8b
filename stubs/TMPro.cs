// Stand-in for TextMeshPro (TMPro): a UI text with its size and colour.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = string.Empty;
        public float fontSize = 36f;
        public void SetText(string value) { text = value ?? string.Empty; }
    }
}
