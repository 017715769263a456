using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Dropdown whose options may be locked. The caption shows the selected option; a click on
/// ShowBtn opens the list, one button per option under m_List. Picking an open option selects it
/// and closes the list; picking a locked one raises onItemLocked and leaves the value as it was.
/// </summary>
public class UIDropdown : MonoBehaviour
{
    [SerializeField]
    private Text m_CaptionText;
    [SerializeField]
    private Image m_CaptionImage;
    [SerializeField]
    private Button m_ShowBtn;
    [SerializeField]
    private RectTransform m_List;
    [SerializeField]
    private int m_Value;
    private List<OptionData> m_Options = new List<OptionData>();
    /// <summary>
    /// Raised with the new index when the value changes.
    /// </summary>
    public DropdownEvent onValueChanged = new DropdownEvent();
    /// <summary>
    /// Raised with the index of a locked option the player picked.
    /// </summary>
    public DropdownEvent onItemLocked = new DropdownEvent();

    public List<OptionData> options
    {
        get { return m_Options; }
    }

    /// <summary>
    /// Clamped to the options; setting the current value, or any value with no options, does
    /// nothing. A change refreshes the caption and then raises onValueChanged.
    /// </summary>
    public int value
    {
        get { return m_Value; }
        set
        {
            if (value == m_Value || m_Options.Count == 0)
            {
                return;
            }
            m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
            RefreshShownValue();
            onValueChanged.Invoke(m_Value);
        }
    }

    void Awake()
    {
        m_ShowBtn.onClick.AddListener(OnShowClick);
        m_List.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the selected option's text and image (its check image when it has no plain image);
    /// with no options the caption is emptied.
    /// </summary>
    public void RefreshShownValue()
    {
        OptionData data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;
        m_CaptionText.text = null != data ? data.text : "";
        Sprite sprite = null != data ? (data.image ?? data.checkImage) : null;
        m_CaptionImage.sprite = sprite;
        m_CaptionImage.gameObject.SetActive(null != sprite);
    }

    private void OnShowClick()
    {
        if (m_List.gameObject.activeSelf)
        {
            HideList();
        }
        else
        {
            ShowList();
        }
    }

    /// <summary>
    /// Builds one button per option, named "Item i", with its text on a child Text and its
    /// sprite: the locked image when locked, else the check image for the selected option and
    /// the uncheck image for the others, else the plain image.
    /// </summary>
    private void ShowList()
    {
        for (int i = 0; i < m_Options.Count; i++)
        {
            OptionData data = m_Options[i];
            GameObject item = new GameObject("Item " + i);
            item.transform.SetParent(m_List, false);
            Image image = item.AddComponent<Image>();
            Sprite sprite = data.locked ? data.lockedImage : (i == m_Value ? data.checkImage : data.uncheckImage);
            image.sprite = sprite ?? data.image;
            Button button = item.AddComponent<Button>();
            int index = i;
            button.onClick.AddListener(() => OnItemClick(index));

            GameObject label = new GameObject("Text");
            label.transform.SetParent(item.transform, false);
            label.AddComponent<Text>().text = data.text;
        }
        m_List.gameObject.SetActive(true);
    }

    private void HideList()
    {
        m_List.gameObject.SetActive(false);
        for (int i = m_List.childCount - 1; i >= 0; i--)
        {
            Destroy(m_List.GetChild(i).gameObject);
        }
    }

    private void OnItemClick(int index)
    {
        HideList();
        if (m_Options[index].locked)
        {
            onItemLocked.Invoke(index);
        }
        else
        {
            value = index;
        }
    }

    public class OptionData
    {
        public string text;
        public Sprite image;
        public Sprite checkImage;
        public Sprite uncheckImage;
        public Sprite lockedImage;
        public bool locked;
    }

    public class DropdownEvent : UnityEvent<int>
    {
    }
}
