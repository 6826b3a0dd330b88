// Stand-in for TextMeshPro: the text component only keeps its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text { get; set; } = string.Empty;
    }
}
