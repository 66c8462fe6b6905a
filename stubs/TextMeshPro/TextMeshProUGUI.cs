// Stand-in for TextMeshPro's TMPro.TextMeshProUGUI (Unity package, not served by any registry): a label's text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
