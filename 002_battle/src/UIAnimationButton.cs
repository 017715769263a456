/*
 * Drives an Animator's Normal and Pressed triggers from pointer state, and republishes the
 * Button's click through its own onClick, holding it back until the quit animation is signalled.
 * Pointer handlers update the down and inside flags, UpdateSelectionState maps them to a state,
 * and DoStateTransition maps the state to a trigger. OnEnterAnimation and OnQuitAnimation set the
 * animation flags. A Button click seen before OnQuitAnimation is remembered and fired from Update
 * once the flag is set, so callers listen on this component's onClick rather than the Button's.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮播动画
/// Button动画层级优先  trigger动作不会中断
/// Animation组件自动播动画会导致动画冲突
/// </summary>
[RequireComponent(typeof(Button), typeof(Animator))]
public class UIAnimationButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IAnimation
{
    /// <summary>
    /// These names must match trigger parameters in the Animator controller.
    /// </summary>
    public string NormalTrigger = "Normal";
    public string PressedTrigger = "Pressed";

    private UIAnimationButton.SelectionState m_CurrentSelectionState;
    private bool m_IsPointerInside;
    private bool m_IsPointerDown;
    /// <summary>
    /// OnEnterAnimation and OnQuitAnimation set these two as a pair, so after either call exactly
    /// one is true.
    /// </summary>
    private bool m_IsEnterAnimation;
    private bool m_IsQuitAnimation;
    /// <summary>
    /// A Button click that arrived before the quit animation and is still waiting to be fired.
    /// </summary>
    private bool m_IsPointerClicked;
    private Animator mAnimator;
    private Button mBtn;
    private Button.ButtonClickedEvent m_OnClick = new Button.ButtonClickedEvent();

    public Button.ButtonClickedEvent onClick
    {
        get
        {
            return this.m_OnClick;
        }
    }

    private enum SelectionState
    {
        /// <summary>
        /// Nil maps to no trigger, so the Animator keeps its current state.
        /// </summary>
        Nil,
        Normal,
        Highlighted,
        Pressed,
        Disabled
    }

    #region 生命周期

    private void Update()
    {
        // Fires a waiting click on the first frame after OnQuitAnimation.
        if (m_IsPointerClicked && m_IsQuitAnimation)
        {
            ClickTrgger();
        }
    }

    private void Awake()
    {
        mAnimator = GetComponent<Animator>();
        mBtn = GetComponent<Button>();
    }


    private void Start()
    {
        // Hooked in Start, after Awake has cached the Button.
        mBtn.onClick.AddListener(OnButtonClick);
    }

    private void OnEnable()
    {
        // Enabling always plays Normal, regardless of the pointer and enter-animation flags.
        m_CurrentSelectionState = SelectionState.Normal;
        InternalEvaluateAndTransitionToSelectionState();
    }

    #endregion

    #region IPointer

    public void OnPointerDown1(PointerEventData eventData)
    {
        if (eventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left)
            return;

        mAnimator.ResetTrigger(NormalTrigger);
        mAnimator.ResetTrigger(PressedTrigger);
        mAnimator.SetTrigger(PressedTrigger);
    }

    /// <summary>
    /// Only the left button counts as pressing; other buttons are ignored.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        m_IsPointerDown = true;
        EvaluateAndTransitionToSelectionState(eventData);
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        m_IsPointerDown = false;
        EvaluateAndTransitionToSelectionState(eventData);
    }

    /// <summary>
    /// Enter and exit react to any pointer: leaving while held turns Pressed back to Normal, and
    /// re-entering while still held makes it Pressed again.
    /// </summary>
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        m_IsPointerInside = true;
        EvaluateAndTransitionToSelectionState(eventData);
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        m_IsPointerInside = false;
        EvaluateAndTransitionToSelectionState(eventData);
    }

    public void OnEnterAnimation()
    {
        m_IsEnterAnimation = true;
        m_IsQuitAnimation = false;
    }

    public void OnQuitAnimation()
    {
        m_IsEnterAnimation = false;
        m_IsQuitAnimation = true;
    }

    #endregion

    #region SelectionState
    private void UpdateSelectionState(BaseEventData eventData)
    {
        // Pressed wins over the enter-animation state, so a press still animates during the enter
        // animation.
        if (IsPressed())
        {
            m_CurrentSelectionState = SelectionState.Pressed;
            return;
        }

        //入场动画时修改成Nil状态
        if (m_IsEnterAnimation)
        {
            // The state stays Nil until OnQuitAnimation clears the enter flag.
            m_CurrentSelectionState = SelectionState.Nil;
            return;
        }

        m_CurrentSelectionState = SelectionState.Normal;
    }

    private void EvaluateAndTransitionToSelectionState(BaseEventData eventData)
    {
        this.UpdateSelectionState(eventData);
        this.InternalEvaluateAndTransitionToSelectionState();
    }

    private void InternalEvaluateAndTransitionToSelectionState()
    {
        this.DoStateTransition(m_CurrentSelectionState);
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="state">State.</param>
    private void DoStateTransition(SelectionState state)
    {
        string triggerName;
        switch (state)
        {
            case SelectionState.Pressed:
                triggerName = this.PressedTrigger;
                break;
            case SelectionState.Normal:
                triggerName = this.NormalTrigger;
                break;
            default:
                // Nil and the states without a trigger get an empty name, which TriggerAnimation
                // treats as no change.
                triggerName = string.Empty;
                break;
        }

        TriggerAnimation(triggerName);
    }

    #endregion

    private void TriggerAnimation(string triggername)
    {
        // Skips when there is no usable Animator or controller, or no trigger name.
        if (mAnimator == null || !mAnimator.isActiveAndEnabled || mAnimator.runtimeAnimatorController == null || string.IsNullOrEmpty(triggername))
            return;

        // Both triggers are reset first so that one set earlier but not yet consumed cannot fire
        // after the new one.
        mAnimator.ResetTrigger(NormalTrigger);
        mAnimator.ResetTrigger(PressedTrigger);
        mAnimator.SetTrigger(triggername);
    }

    /// <summary>
    /// 是否按下  鼠标和手指按下则为true
    /// </summary>
    private bool IsPressed()
    {
        return m_IsPointerInside && m_IsPointerDown;
    }

    private void ClickTrgger()
    {
        // Clearing the quit flag makes later clicks wait for the next OnQuitAnimation; onClick is
        // invoked only after both flags are cleared.
        m_IsQuitAnimation = false;
        m_IsPointerClicked = false;
        this.m_OnClick.Invoke();
    }

    private void OnButtonClick()
    {
        // After the quit animation the click goes out at once; before it, the click is held for
        // Update.
        if (m_IsQuitAnimation)
        {
            ClickTrgger();
        }
        else
        {
            m_IsPointerClicked = true;
        }
    }
}
