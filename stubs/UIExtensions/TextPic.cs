// Stand-in for Unity UI Extensions' TextPic: a Text whose links raise onHrefClick.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : Text
    {
        public HrefClickEvent onHrefClick = new HrefClickEvent();
        public class HrefClickEvent : UnityEvent<string> { }
    }
}
