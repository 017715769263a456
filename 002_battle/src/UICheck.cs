/*
 * Implements a toggle made of a check button and an optional locked button, with an optional
 * checkmark and an optional UICheckGroup. Clicking either button runs OnToggleClick, which turns
 * the toggle on, or off only when it has no group, and then raises onClick with the attached data.
 * SetOn raises onValueChanged on each real change and tells the group when the toggle turns on.
 * Group registration follows enable and disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UICheck : MonoBehaviour
{
    [SerializeField]
    private Text m_CheckBtnName;
    [SerializeField]
    private Button m_CheckBtn;
    [SerializeField]
    private Text m_LockedBtnName;
    [SerializeField]
    private Button m_LockedBtn;
    [SerializeField]
    private GameObject m_Checkmark;
    [SerializeField]
    private bool m_IsOn;
    [SerializeField]
    private UICheckGroup m_Group;
    private object m_Data;
    private bool m_IsLocked;
    public ValueChangedEvent onValueChanged = new ValueChangedEvent();
    public OnClickEvent onClick = new OnClickEvent();

    public Button checkBtn
    {
        get { return m_CheckBtn; }
    }

    public Button lockedBtn
    {
        get { return m_LockedBtn; }
    }

    /// <summary>
    /// Setting goes through SetOn, so an unchanged value raises no event.
    /// </summary>
    public bool isOn
    {
        set { SetOn(value); }
        get { return m_IsOn; }
    }

    public UICheckGroup group
    {
        // The only path that replaces the stored group.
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

    /// <summary>
    /// Awake runs before the first OnEnable, so the checkmark and button visibility match the
    /// serialized values before group registration.
    /// </summary>
    void Awake()
    {
        m_CheckBtn.onClick.AddListener(OnToggleClick);
        if (null != m_LockedBtn)
        {
            m_LockedBtn.onClick.AddListener(OnToggleClick);
        }

        if (null != m_Checkmark)
        {
            m_Checkmark.SetActive(m_IsOn);
        }

        ToggleUpdate();
    }

    void OnEnable()
    {
        SetToggleGroup(m_Group, false);
    }

    void OnDisable()
    {
        SetToggleGroup(null, false);
    }

    private void SetOn(bool value)
    {
        if (value == m_IsOn)
        {
            return;
        }

        m_IsOn = value;
        if (null != m_Checkmark)
        {
            m_Checkmark.SetActive(m_IsOn);
        }

        // The group is told only when turning on while the component is active; turning off raises
        // only onValueChanged.
        if (m_IsOn && null != m_Group && isActiveAndEnabled)
        {
            m_Group.NotifyToggleOn(this);
        }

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
    /// Always leaves the old group first. With setMemberValue false, m_Group is kept, so OnEnable
    /// and OnDisable only change registration. Registering and the on-notification both need the
    /// component active and enabled, and the notification happens only when the group actually
    /// changes.
    /// </summary>
    private void SetToggleGroup(UICheckGroup newGroup, bool setMemberValue)
    {
        UICheckGroup oldGroup = m_Group;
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

        if (newGroup != null && newGroup != oldGroup && m_IsOn && isActiveAndEnabled)
        {
            m_Group.NotifyToggleOn(this);
        }
    }

    /// <summary>
    /// Locked hides the check button and shows the locked one; m_IsOn is not changed.
    /// </summary>
    private void ToggleUpdate()
    {
        if (m_IsLocked)
        {
            m_CheckBtn.gameObject.SetActive(false);
            if (null != m_LockedBtn)
            {
                m_LockedBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            m_CheckBtn.gameObject.SetActive(true);
            if (null != m_LockedBtn)
            {
                m_LockedBtn.gameObject.SetActive(false);
            }
        }
    }

    #region 对外公开的方法
    public void SetName(string btnName)
    {
        if (null != m_CheckBtnName)
        {
            m_CheckBtnName.text = btnName;
        }
        if (null != m_LockedBtnName)
        {
            m_LockedBtnName.text = btnName;
        }
    }
    #endregion

    #region 事件监听

    private void OnToggleClick()
    {
        // With a group, an on toggle stays on when clicked, as in a radio set; without a group it
        // turns off.
        if (m_IsOn)
        {
            if (null == m_Group)
            {
                this.SetOn(false);
            }
        }
        else
        {
            this.SetOn(true);
        }

        // Raised after any change, including clicks that change nothing and clicks on the locked
        // button.
        onClick.Invoke(m_Data);
    }
    #endregion

    #region 事件类型
    public class ValueChangedEvent : UnityEvent<bool, object>
    {
    }

    public class OnClickEvent : UnityEvent<object>
    {
    }
    #endregion
}
