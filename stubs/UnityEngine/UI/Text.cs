// Stand-in for Unity's UI (UnityEngine.UI): a Text keeps its string and colour on a RectTransform.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
