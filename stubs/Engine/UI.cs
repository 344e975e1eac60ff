// Stands in for Unity UI (UnityEngine.UI), its events (UnityEngine.Events) and event system interfaces
// (UnityEngine.EventSystems): components that hold their state; a Button's onClick runs its listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] internal List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_calls.Add(call);
        public void Invoke() { foreach (UnityAction call in m_calls.ToArray()) call(); }

        // A listener bound to a component's method (as the inspector wires them) is kept by a clone and pointed
        // at the clone's counterpart; lambdas are runtime listeners and are not copied.
        internal UnityEvent CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (UnityAction call in m_calls)
                if (call.Target is Object target && !call.Method.Name.StartsWith("<"))
                    copy.m_calls.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction),
                        map.TryGetValue(target, out Object mapped) ? mapped : target, call.Method));
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        internal float m_alpha = 1f; // the canvas renderer's alpha, which CrossFadeAlpha drives (no fading over time)

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => m_alpha = alpha;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        /// <summary>
        /// Only the flag is stored here; Unity's setter also updates the selectable's visual state
        /// and deselects it when it becomes non-interactable.
        /// </summary>
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        /// <summary>
        /// Setting isOn only stores the value here; Unity's setter also fires onValueChanged and
        /// notifies the toggle's group, and this stub has neither.
        /// </summary>
        public bool isOn { get => m_IsOn; set => m_IsOn = value; }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard = 0, Alphanumeric = 4 }
        public enum CharacterValidation { None = 0, Alphanumeric = 3, Name = 4 }

        [SerializeField] string m_Text = "";
        [SerializeField] ContentType m_ContentType;
        [SerializeField] TouchScreenKeyboardType m_KeyboardType;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] CharacterValidation m_CharacterValidation;

        public TouchScreenKeyboardType keyboardType { get => m_KeyboardType; set => m_KeyboardType = value; }
        public CharacterValidation characterValidation { get => m_CharacterValidation; set => m_CharacterValidation = value; }

        public ContentType contentType
        {
            get => m_ContentType;
            set
            {
                m_ContentType = value;
                // Only the character validation follows the content type here; Unity's setter also
                // sets the field's line type, input type and keyboard type.
                m_CharacterValidation = value == ContentType.Alphanumeric ? CharacterValidation.Alphanumeric : CharacterValidation.None;
            }
        }

        public int characterLimit
        {
            get => m_CharacterLimit;
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) m_Text = m_Text.Substring(0, m_CharacterLimit);
            }
        }

        // As Unity's SetText: line breaks dropped, each character validated, the limit applied.
        public string text
        {
            get => m_Text;
            set
            {
                // Line breaks and tabs are stripped for every field here, while Unity strips them
                // only for a single-line field; Unity also raises onValueChanged, which this stub
                // does not.
                string v = (value ?? "").Replace("\0", "").Replace("\n", "").Replace("\t", "");
                string result = "";
                foreach (char c in v)
                {
                    if (m_CharacterLimit > 0 && result.Length >= m_CharacterLimit) break;
                    char ok = Validate(result, c);
                    if (ok != '\0') result += ok;
                }
                m_Text = result;
            }
        }

        char Validate(string text, char ch)
        {
            int pos = text.Length;
            char last = pos > 0 ? text[pos - 1] : ' ';
            switch (m_CharacterValidation)
            {
                case CharacterValidation.Alphanumeric:
                    return (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9') ? ch : '\0';
                case CharacterValidation.Name:
                    if (char.IsLetter(ch))
                    {
                        if (char.IsLower(ch) && last == ' ') return char.ToUpper(ch);
                        if (char.IsUpper(ch) && pos > 0 && last != ' ' && last != '\'') return char.ToLower(ch);
                        return ch;
                    }
                    if (ch == '\'' && last != ' ' && last != '\'' && !text.Contains('\'')) return ch;
                    if (ch == ' ' && pos > 0 && last != ' ' && last != '\'') return ch;
                    return '\0';
                default:
                    return ch;
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }

        // The content's lower left edge goes from the view's (0) to as far left as the content is wider than the view (1).
        public float horizontalNormalizedPosition
        {
            get => m_Content.sizeDelta.x == 0 ? 0 : -m_Content.anchoredPosition.x / m_Content.sizeDelta.x;
            set => m_Content.anchoredPosition = new Vector2(-value * m_Content.sizeDelta.x, m_Content.anchoredPosition.y);
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] float m_ReferencePixelsPerUnit = 100f;
        public float referencePixelsPerUnit { get => m_ReferencePixelsPerUnit; set => m_ReferencePixelsPerUnit = value; }
    }
}
