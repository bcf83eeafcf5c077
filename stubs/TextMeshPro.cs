// Stand-in for TextMesh Pro (TMPro): a UI text that holds its string; nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
