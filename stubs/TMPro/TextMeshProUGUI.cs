// Stand-in for TextMesh Pro (TMPro): the scripts import the namespace and use none of its types; this one type makes the namespace exist.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
    }
}
