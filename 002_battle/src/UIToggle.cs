using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Toggle drawn with three buttons: checkBtn while on, uncheckBtn while off and lockedBtn while
/// locked. A click on a locked toggle raises onLocked instead of changing it.
/// </summary>
public class UIToggle : MonoBehaviour
{
    [SerializeField]
    private Text m_CheckBtnName;
    [SerializeField]
    private Button m_CheckBtn;
    [SerializeField]
    private Text m_UncheckBtnName;
    [SerializeField]
    private Button m_UncheckBtn;
    [SerializeField]
    private Text m_LockedBtnName;
    [SerializeField]
    private Button m_LockedBtn;
    [SerializeField]
    private bool m_IsOn;
    /// <summary>
    /// The group the prefab puts the toggle in, if any; changed through the group property.
    /// </summary>
    [SerializeField]
    private UIToggleGroup m_Group;
    private object m_Data;
    private bool m_IsLocked;
    /// <summary>
    /// Parameters are the new on state and the data object.
    /// </summary>
    public ValueChangedEvent onValueChanged = new ValueChangedEvent();
    /// <summary>
    /// Raised with the data object when a locked toggle is clicked.
    /// </summary>
    public LockedEvent onLocked = new LockedEvent();

    public Button checkBtn
    {
        get { return m_CheckBtn; }
    }

    public Button uncheckBtn
    {
        get { return m_UncheckBtn; }
    }

    public Button lockedBtn
    {
        get { return m_LockedBtn; }
    }

    public bool isOn
    {
        set { SetOn(value); }
        get { return m_IsOn; }
    }

    public UIToggleGroup group
    {
        // Setting this through the property moves the toggle into the new group; assigning the
        // field leaves registration untouched.
        set { SetToggleGroup(value, true); }
    }

    public object data
    {
        set { m_Data = value; }
        get { return m_Data; }
    }

    public bool isLocked
    {
        set { SetLocked(value); }
        get { return m_IsLocked; }
    }

    void Awake()
    {
        m_CheckBtn.onClick.AddListener(OnCheckClick);
        m_UncheckBtn.onClick.AddListener(OnUncheckClick);
        if (null != m_LockedBtn)
        {
            m_LockedBtn.onClick.AddListener(OnLockedClick);
        }

        ToggleUpdate();
    }

    /// <summary>
    /// Group membership only lasts while enabled; the group reference stays set while the toggle
    /// is disabled.
    /// </summary>
    void OnEnable()
    {
        SetToggleGroup(m_Group, false);
    }

    void OnDisable()
    {
        if (null != m_Group)
        {
            m_Group.UnregisterToggle(this);
        }
    }

    private void SetOn(bool value)
    {
        if (value == m_IsOn)
        {
            return;
        }

        m_IsOn = value;
        ToggleUpdate();

        // The group is notified only when turned on, so it can switch off the others.
        if (m_IsOn && null != m_Group && isActiveAndEnabled)
        {
            m_Group.NotifyToggleOn(this);
        }

        // Fires only on a real change, after the buttons and the group have been updated.
        onValueChanged.Invoke(m_IsOn, m_Data);
    }

    private void SetLocked(bool value)
    {
        if (m_IsLocked == value)
        {
            return;
        }

        m_IsLocked = value;
        ToggleUpdate();
    }

    /// <summary>
    /// With setMemberValue false, m_Group is kept, which lets OnEnable re-register without losing
    /// the assignment.
    /// </summary>
    private void SetToggleGroup(UIToggleGroup newGroup, bool setMemberValue)
    {
        UIToggleGroup oldGroup = m_Group;
        if (oldGroup != null)
        {
            oldGroup.UnregisterToggle(this);
        }
        if (setMemberValue)
        {
            m_Group = newGroup;
        }

        if (m_Group != null && isActiveAndEnabled)
        {
            m_Group.RegisterToggle(this);
        }

        // A toggle that is already on and joins a different group becomes that group's selected
        // member.
        if (newGroup != null && newGroup != oldGroup && m_IsOn && isActiveAndEnabled)
        {
            m_Group.NotifyToggleOn(this);
        }
    }

    /// <summary>
    /// Exactly one of the three buttons is shown: the locked one while locked, else the one for
    /// the on state.
    /// </summary>
    private void ToggleUpdate()
    {
        m_CheckBtn.gameObject.SetActive(!m_IsLocked && m_IsOn);
        m_UncheckBtn.gameObject.SetActive(!m_IsLocked && !m_IsOn);
        if (null != m_LockedBtn)
        {
            m_LockedBtn.gameObject.SetActive(m_IsLocked);
        }
    }

    #region 对外公开的方法
    public void SetName(string btnName)
    {
        if (null != m_CheckBtnName)
        {
            m_CheckBtnName.text = btnName;
        }
        if (null != m_UncheckBtnName)
        {
            m_UncheckBtnName.text = btnName;
        }
        if (null != m_LockedBtnName)
        {
            m_LockedBtnName.text = btnName;
        }
    }
    #endregion

    #region 事件监听

    /// <summary>
    /// A checked member of a group cannot be unchecked by clicking, which keeps one member on.
    /// </summary>
    private void OnCheckClick()
    {
        if (null == m_Group)
        {
            SetOn(false);
        }
    }

    private void OnUncheckClick()
    {
        SetOn(true);
    }

    private void OnLockedClick()
    {
        onLocked.Invoke(m_Data);
    }
    #endregion

    #region 事件类型
    public class ValueChangedEvent : UnityEvent<bool, object>
    {
    }

    public class LockedEvent : UnityEvent<object>
    {
    }
    #endregion
}
