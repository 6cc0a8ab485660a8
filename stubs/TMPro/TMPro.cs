// Stand-in for the engine's text UI package (TMPro), not the package: text and dropdown components
// that only hold their values.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Component
    {
        // The picked option's index.
        public int value;
    }
}
