/*
 * Runs the title scene as a chain of TitleProcedure objects. OnAwake hides every title UI part and
 * the intro video, then Initialize tears down chat, tooltip, newbie guide, reconnecter and both
 * sessions, and loads the boot tables once. OnStart settles a server id and starts either the
 * reset-game or the show-title procedure. Each frame forwards Update to the current procedure, and
 * OnQuit switches to null to end the last one.
 */
using UnityEngine;
using System;
public class TitleController : LevelController {
	public TitleUI TitleUI;
	public VideoPlayer IntroPlayer;
	private TitleProcedure mCurrentProcedure;

	#region 测试代码
	/// <summary>
	/// Called by the buttons in OnGUI1, which load tables from JSON or bytes, directly or on
	/// threads, as the button labels say.
	/// </summary>
	public Callback DbcFromJson;
	public Callback DbcFromBytes;
	public Callback DbcFromJsonThread;
	public Callback DbcFromBytesThread;
	#endregion

	protected override void OnAwake() {
		TitleUI.gameObject.SetActive(false);
		TitleUI.Background.SetActive(false);
		TitleUI.DevelopLoginContainer.SetActive(false);
		TitleUI.SdkLoginContainer.SetActive(false);
		TitleUI.TitleContainer.SetActive(false);
		TitleUI.NicknameContainer.SetActive(false);
		TitleUI.GameResetText.gameObject.SetActive(false);
		TitleUI.UpdateCheckText.gameObject.SetActive(false);
		TitleUI.PanelBtn.gameObject.SetActive(false);
		TitleUI.TouchToStartBtn.gameObject.SetActive(false);
		IntroPlayer.gameObject.SetActive(false);

		Initialize();
	}
	protected override void OnStart() {
		CheckServerId();
		// The flag is cleared before the reset procedure starts, so a later title load shows the
		// normal title.
		if (Data.PlayerDataMgr.IsResettingGame) {
			Data.PlayerDataMgr.IsResettingGame = false;
			SwitchProcedure(new TitleProcedureResetGame(this));
		} else {
			SwitchProcedure(new TitleProcedureShowTitle(this));
		}
	}
	protected override void OnQuit() {
		SwitchProcedure(null);
	}
	protected override void OnUpdate() {
		if (mCurrentProcedure != null) {
			mCurrentProcedure.Update();
		}
	}

	/// <summary>
	/// Ends the old procedure before storing and starting the new one, so two procedures are never
	/// active at once; null means none.
	/// </summary>
	public void SwitchProcedure(TitleProcedure procedure) {
		if (mCurrentProcedure != null) {
			mCurrentProcedure.End();
		}
		mCurrentProcedure = procedure;
		if (mCurrentProcedure != null) {
			mCurrentProcedure.Start();
		}
	}
	private void Initialize() {
		ChatController.Destroy();
		UITooltip.Destroy();
		NewbieGuider.Destroy();
		Reconnecter.Destroy();
		Session.Close(SessionType.Common);
		Session.Close(SessionType.Chat);
		Singleton<GameUICache>.Instance.BattleJump = null;
		PromptListener.Initialize();
		// The flag is set before loading, so the boot tables load at most once even when the title
		// scene is entered again.
		if (!DbcManager.IsBootDbcInitialized) {
			DbcManager.IsBootDbcInitialized = true;
			DbcManager.LoadAllFormJson("DbcBoot");
		}
	}

	private void CheckServerId() {
		ServerId serverId = GamePrefs.GetServerId();
		// A stored id outside (0, max) counts as unset. A device country code equal to CN,
		// ignoring case, picks cn, and any other code or an empty one picks us. The choice is
		// saved, so later starts take the else branch.
		if (serverId <= 0 || serverId >= ServerId.max) {
			string code = DeviceManager.GetCountryCode();
			Debugger.Log("获取countryCode:" + code);
			if (!string.IsNullOrEmpty(code) && string.Equals(code, "CN", StringComparison.OrdinalIgnoreCase)) {
				serverId = ServerId.cn;
			} else {
				serverId = ServerId.us;
			}
			Debugger.Log("存储ServerId:" + serverId);
			GamePrefs.SaveServerId(serverId);
		} else {
			Debugger.Log("已存储的ServerId:" + serverId);
		}
	}

	/// <summary>
	/// Draws five 110x35 buttons spaced 120 apart along the top edge.
	/// </summary>
	private void OnGUI1() {
		if (GUI.Button(new Rect(10.0F, 5.0F, 110.0F, 35.0F), "直接从Josn")) {
			DbcFromJson();
		}
		if (GUI.Button(new Rect(130.0F, 5.0F, 110.0F, 35.0F), "直接从二进制")) {
			DbcFromBytes();
		}
		if (GUI.Button(new Rect(250.0F, 5.0F, 110.0F, 35.0F), "5线程从Josn")) {
			DbcFromJsonThread();
		}
		if (GUI.Button(new Rect(370.0F, 5.0F, 110.0F, 35.0F), "5线程从二进制")) {
			DbcFromBytesThread();
		}
		if (GUI.Button(new Rect(490.0F, 5.0F, 110.0F, 35.0F), "分割线")) {
			Debugger.Log("------------------华丽丽的分割线------------------");
		}
	}
}
