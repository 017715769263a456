/*
 * Plays the intro video for a new account before nickname entry. OnStart hides the title UI, loads
 * the configured intro file, fills the subtitle list from data tables and hooks up the end, error
 * and skip handlers. Both the end handler and the error handler move on to nickname entry, passing
 * the same resetGame flag. The skip button is shown only while debug logging is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开场动画
/// </summary>
public class LoginProcedurePlayIntro : TitleProcedure
{
    /// <summary>
    /// 再重进时是否重置游戏
    /// </summary>
    private bool mResetGame;

    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    /// <param name="resetGame">再重进时是否重置游戏</param>
    public LoginProcedurePlayIntro(TitleController controller, bool resetGame) : base(controller)
    {
        mResetGame = resetGame;
    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        mController.TitleUI.gameObject.SetActive(false);
        mController.IntroPlayer.gameObject.SetActive(true);

        string fileName = GetIntroFilePath();
        Debugger.Log("片头动画：" + fileName);
        mController.IntroPlayer.onEnd += OnIntroEnd;
        mController.IntroPlayer.onVideoError += OnIntroError;
        mController.IntroPlayer.Load(fileName);
        BuildIntroSubRip(mController.IntroPlayer.subRips);

        if (null != mController.IntroPlayer.skipBtn)
        {
            mController.IntroPlayer.skipBtn.onClick.AddListener(OnSkipIntroClick);
        }

        BgmManager.Stop(true);
    }

    /// <summary>
    /// 过程更新
    /// </summary>
    protected override void OnUpdate()
    {
        // Checked on every update, so the skip button follows Debugger.logEnabled if it changes
        // during playback.
        ShowSkipButton();
    }

    /// <summary>
    /// 过程结束
    /// </summary>
    protected override void OnEnd()
    {

    }

    /// <summary>
    /// 按需明暗跳过按钮
    /// </summary>
    private void ShowSkipButton()
    {
        if (null == mController.IntroPlayer.skipBtn)
        {
            return;
        }

        // Visible only while logging is enabled; the activeSelf checks avoid calling SetActive
        // again on every frame.
        if (Debugger.logEnabled)
        {
            if (!mController.IntroPlayer.skipBtn.gameObject.activeSelf)
            {
                mController.IntroPlayer.skipBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            if (mController.IntroPlayer.skipBtn.gameObject.activeSelf)
            {
                mController.IntroPlayer.skipBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取开场动画文件路径
    /// </summary>
    /// <returns>开场动画文件路径</returns>
    private string GetIntroFilePath()
    {
        return GameConfig.PatchCfg.IntroFileName;
    }

    /// <summary>
    /// 构建字幕
    /// </summary>
    /// <param name="subRips">字幕列表</param>
    private void BuildIntroSubRip(List<VideoPlayer.SubRip> subRips)
    {
        // The list is cleared first, so repeated builds do not append duplicate subtitles.
        subRips.Clear();
        List<garravex.IntroSubrip> introSubrips = DbcManager.IntroSubrip;
        for (int i = 0; i < introSubrips.Count; ++i)
        {
            // Frame numbers become milliseconds as frame × Const.FrameTime × 1000, truncated by
            // the int cast; for example, a frame time of 0.04 turns frame 75 into 3000 ms.
            subRips.Add(new VideoPlayer.SubRip()
            {
                startMilliseconds = (int)(introSubrips[i].start_frame * Const.FrameTime * 1000f),
                endMilliseconds = (int)(introSubrips[i].end_frame * Const.FrameTime * 1000f),
                text = DbcManager.GetGlobalText(introSubrips[i].text_lang_id),
            });
        }
    }

    /// <summary>
    /// 开场动画结束时回调
    /// </summary>
    private void OnIntroEnd()
    {
        // The intro has finished, so the flow moves on to nickname entry with resetGame passed
        // through.
        mController.SwitchProcedure(new LoginProcedureInputNickname(mController, mResetGame));
    }

    /// <summary>
    /// 开场动画播放失败时回调
    /// </summary>
    /// <param name="errorCode">错误码</param>
    /// <param name="errorCodeExtra">扩展错误码</param>
    private void OnIntroError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        Debugger.LogErrorFormat("播放开场动画失败，errorCode = MediaPlayerCtrl.MEDIAPLAYER_ERROR.{0}，errorCodeExtra = MediaPlayerCtrl.MEDIAPLAYER_ERROR.{1}", errorCode, errorCodeExtra);
        // A playback error is logged and then handled like a normal end, so a broken video does
        // not block account creation.
        mController.SwitchProcedure(new LoginProcedureInputNickname(mController, mResetGame));
    }

    /// <summary>
    /// 跳过开场动画按钮点击时回调
    /// </summary>
    private void OnSkipIntroClick()
    {
        // Listeners are removed first, so repeated taps do not call End more than once.
        mController.IntroPlayer.skipBtn.onClick.RemoveAllListeners();
        mController.IntroPlayer.End();
    }
}
