/*
 * Persistent singleton that listens for server notices and opens the matching popups: login
 * expired elsewhere, server maintenance, and guild battle open and end. Initialize creates it on a
 * new object only when no instance exists. Awake records the instance and keeps it across scene
 * loads, and Destroy removes it. Confirming the expired-login alert returns to the title scene.
 */
using UnityEngine;
using pb;
using garravex;

public class PromptListener : MonoBehaviourEx
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroyed, so Initialize and Destroy can tell whether a
    /// listener exists.
    /// </summary>
    static PromptListener mInstance;

    void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        RegisterProtocolEvent<login.S_OFFSITE_LOGIN_NOTIFY>(OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, OnOffsiteLoginNotify);
        RegisterProtocolEvent<user.S_SERVER_MAINTAIN_NOTIFY>(OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, OnServerMaintainNotify);
        RegisterProtocolEvent<guild.S_BATTLE_OPEN_NOTIFY>(OPCODE.GUILD_S_BATTLE_OPEN_NOTIFY, OnGuildBattleStartupNotify);
        RegisterProtocolEvent<guild.S_BATTLE_END_NOTIFY>(OPCODE.GUILD_S_BATTLE_END_NOTIFY, OnGuildBattleResultNotify);
    }

    protected override void OnDestroyed()
    {
        mInstance = null;
    }

    void OnOffsiteLoginNotify(login.S_OFFSITE_LOGIN_NOTIFY msg)
    {
        // The alert gets the expiry text and a callback that runs when it is confirmed.
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_login_expired), new Callback(OnOffsiteLoginOkCall));
    }

    void OnServerMaintainNotify(user.S_SERVER_MAINTAIN_NOTIFY msg)
    {
        GameUI.Open(PanelId.server_maintain_notify);
    }

    void OnGuildBattleStartupNotify(guild.S_BATTLE_OPEN_NOTIFY msg)
    {
        GameUI.Open(PanelId.guild_battle_startup_notify, msg.opponent_guild_name);
    }

    void OnGuildBattleResultNotify(guild.S_BATTLE_END_NOTIFY msg)
    {
        GameUI.Open(PanelId.guild_battle_result_notify, msg);
    }

    void OnOffsiteLoginOkCall()
    {
        if (!GameConfig.LocalCfg.UseAccountPassword)
        {
            // When account and password login is not used, the stored account settings are cleared
            // before the title scene loads.
            GamePrefs.SaveAccountSetting(LoginType.nil, null, null, null);
        }
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    public static void Initialize()
    {
        if (null == mInstance)
        {
            // Creating the object with the component runs its Awake, which stores the instance and
            // marks the object to survive scene loads.
            GameObject go = new GameObject("PromptListener", typeof(PromptListener));
        }
    }

    public static void Destroy()
    {
        if (null != mInstance)
        {
            // Destroys the instance's whole GameObject; with no instance this does nothing.
            Destroy(mInstance.gameObject);
        }
    }
}
