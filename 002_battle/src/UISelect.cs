using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A named map marker that shows its selected mark while on.
/// </summary>
public class UISelect : MonoBehaviour
{
    [SerializeField]
    private Text m_Name;
    [SerializeField]
    private GameObject m_SelectedMark;
    [SerializeField]
    private bool m_IsOn;

    public bool isOn
    {
        set
        {
            m_IsOn = value;
            m_SelectedMark.SetActive(m_IsOn);
        }
    }

    void Awake()
    {
        m_SelectedMark.SetActive(m_IsOn);
    }

    public void SetName(string selectName)
    {
        m_Name.text = selectName;
    }
}
