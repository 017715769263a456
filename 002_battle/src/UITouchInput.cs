using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Text entry through the device's touch keyboard, added to a button on devices that have one.
/// A click opens the keyboard with originalText; when the keyboard is done the text is cut to
/// characterLimit, filtered by characterValidation and passed to onSubmit. A canceled keyboard
/// submits nothing.
/// </summary>
public class UITouchInput : MonoBehaviour, IPointerClickHandler
{
    public enum CharacterValidation { None, Integer }
    public enum ContentType { Standard, IntegerNumber }

    private int m_CharacterLimit;
    private string m_TextPlaceholder = "";
    private string m_OriginalText = "";
    private TouchScreenKeyboardType m_KeyboardType = TouchScreenKeyboardType.Default;
    private CharacterValidation m_CharacterValidation = CharacterValidation.None;
    private ContentType m_ContentType = ContentType.Standard;
    private TouchScreenKeyboard m_Keyboard;

    public SubmitEvent onSubmit = new SubmitEvent();

    /// <summary>
    /// 0 means no limit.
    /// </summary>
    public int characterLimit
    {
        set { m_CharacterLimit = value; }
    }

    public string textPlaceholder
    {
        set { m_TextPlaceholder = value; }
    }

    /// <summary>
    /// The text the keyboard opens with.
    /// </summary>
    public string originalText
    {
        set { m_OriginalText = value; }
    }

    public TouchScreenKeyboardType keyboardType
    {
        set { m_KeyboardType = value; }
    }

    public CharacterValidation characterValidation
    {
        set { m_CharacterValidation = value; }
    }

    /// <summary>
    /// IntegerNumber also sets the number pad and integer validation, as InputField does.
    /// </summary>
    public ContentType contentType
    {
        set
        {
            m_ContentType = value;
            if (m_ContentType == ContentType.IntegerNumber)
            {
                m_KeyboardType = TouchScreenKeyboardType.NumberPad;
                m_CharacterValidation = CharacterValidation.Integer;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        m_Keyboard = TouchScreenKeyboard.Open(m_OriginalText ?? "", m_KeyboardType, false, false, false, false, m_TextPlaceholder);
    }

    void Update()
    {
        if (null == m_Keyboard)
        {
            return;
        }
        if (m_Keyboard.wasCanceled)
        {
            m_Keyboard = null;
        }
        else if (m_Keyboard.done)
        {
            string text = Validate(m_Keyboard.text);
            m_Keyboard = null;
            onSubmit.Invoke(text);
        }
    }

    /// <summary>
    /// Integer keeps the digits and a leading minus sign; the limit is applied last.
    /// </summary>
    private string Validate(string text)
    {
        if (null == text)
        {
            text = "";
        }
        if (m_CharacterValidation == CharacterValidation.Integer)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsDigit(text[i]) || (text[i] == '-' && sb.Length == 0))
                {
                    sb.Append(text[i]);
                }
            }
            text = sb.ToString();
        }
        if (m_CharacterLimit > 0 && text.Length > m_CharacterLimit)
        {
            text = text.Substring(0, m_CharacterLimit);
        }
        return text;
    }

    public class SubmitEvent : UnityEvent<string>
    {
    }
}
