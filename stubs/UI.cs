// Stand-in for Unity's UnityEngine.UI Image and Text: not Unity, the members that the game calls;
// nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
