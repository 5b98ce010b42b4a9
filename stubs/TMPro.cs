// Stand-in for the TextMesh Pro plug-in (TMPro), which no registry serves: a label component with text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
