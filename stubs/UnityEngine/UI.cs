// Stand-in for Unity's UI (UnityEngine.UI), UnityEvent and the pointer events of EventSystems.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        /// <summary>
        /// CrossFadeAlpha here writes color.a. Unity's version fades the CanvasRenderer's alpha and
        /// leaves color unchanged.
        /// </summary>
        public Color color = Color.white;
        /// <summary>Sets the alpha at once; the fade takes no time here.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic { public string text = ""; }

    public class Button : MonoBehaviour { public bool interactable = true; }

    public class Dropdown : MonoBehaviour
    {
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        public int value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added while a scene is built count as the scene's persistent ones.</summary>
    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        /// <summary>
        /// Unity counts only listeners set in the inspector here, never AddListener calls.
        /// </summary>
        int persistent;
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
            if (Engine.building) persistent++;
        }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public int GetPersistentEventCount() { return persistent; }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    [System.Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}
