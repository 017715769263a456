/*
 * Shows the title background and container and plays the show_title animation from its start. Once
 * Time.time reaches the clip's length past the start, it switches to
 * TitleProcedureGetPrimaryConfig.
 */
using UnityEngine;

public class TitleProcedureShowTitle : TitleProcedure
{
    float   mEndTime;
    public TitleProcedureShowTitle(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.gameObject.SetActive(true);
		mController.TitleUI.Background.SetActive(true);
		mController.TitleUI.TitleContainer.SetActive(true);
        Animator animator = mController.TitleUI.TitleContainer.GetComponent<Animator>();
        // Without an Animator, mEndTime stays 0, so the first update switches at once.
        if(null != animator)
        {
            mEndTime = Time.time + common.Logic.GetAnimationLength(animator, "show_title");
            animator.Play("show_title",0,0);
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if ( Time.time >= mEndTime )
        {
            mController.SwitchProcedure(new TitleProcedureGetPrimaryConfig(mController));
        }
    }
}
