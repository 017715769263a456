using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Start-up checks, log-in, new account, city popups, settings, reset, status, system notices and the GM console,
// against the stand-in server.
[Collection("session")]
public class JobsStartTests
{
    public JobsStartTests() { GameFixture.ResetWorld(); }

    /// <summary>Reloads the title and runs it until the log-in waits (or an alert or panel stops it).</summary>
    static void ReloadTitle()
    {
        SceneLoader.Load(SceneType.title);
        GameFixture.RunUntil(() => GameFixture.Active("TitleUI") != null);
    }

    /// <summary>Turns the title's start-up checks on (or back off), the primary config read from the test's backend.</summary>
    static void StartUpChecks(bool on)
    {
        GameConfig.LocalCfg.GetPrimaryConfig = on;
        GameConfig.LocalCfg.CheckAppVersion = on;
        GameConfig.LocalCfg.CheckDbcUpdate = on;
        GameConfig.LocalCfg.CheckServerState = on;
        GameConfig.FixedCfg.UrlGetPrimaryConfigs = new List<string> { GameFixture.Server.Settings.BackendUrl + "/primary_config.php" };
    }

    /// <summary>A copy of the saved primary config (the save changes the saved one in place); null for none.</summary>
    static GameSave.RemoteConfigUrlSetting SavedRemoteConfigUrlSetting()
    {
        GameSave.RemoteConfigUrlSetting s = GamePrefs.GetRemoteConfigUrlSetting();
        return s == null ? null : new GameSave.RemoteConfigUrlSetting { AppVersion = s.AppVersion, ChannelName2RemoteConfigUrl = s.ChannelName2RemoteConfigUrl };
    }

    /// <summary>Puts back a saved primary config (whether the build counts as the submit version), null for none.</summary>
    static void SaveRemoteConfigUrlSetting(GameSave.RemoteConfigUrlSetting saved)
    {
        GamePrefs.SaveRemoteConfigUrlSetting(saved == null ? null : saved.AppVersion, saved == null ? null : saved.ChannelName2RemoteConfigUrl);
    }

    [Fact]
    public void StartUpChecksReadTheConfigsAndDownloadTheDbcPatch()
    {
        // the build's own dbc patch (the Player's StreamingAssets) is older than the backend's
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.Combine(GameServer.Settings.ResourcesPath(), "..", "..", "stubs", "Player", "StreamingAssets"));
        string patch = Path.Combine(GameConfig.PatchCfg.PatchPath, "dbc");
        if (File.Exists(patch)) File.Delete(patch);
        GameSave.RemoteConfigUrlSetting saved = SavedRemoteConfigUrlSetting();
        GamePrefs.SaveRemoteConfigUrlSetting(null, null);
        GameConfig.RemoteCfg.ChatServerPort = 0;
        StartUpChecks(true);
        try
        {
            ReloadTitle();
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")));
            // the remote config named this server's chat socket; the patch is the backend's
            Assert.Equal(GameFixture.Server.Settings.ChatPort, GameConfig.RemoteCfg.ChatServerPort);
            Assert.True(new FileInfo(patch).Length > 2);
            Assert.NotEmpty(GamePrefs.GetRemoteConfigUrlSetting().ChannelName2RemoteConfigUrl);

            // the server is maintaining: the title says for how many minutes, then retries on a tap
            GameServer.Backend.MaintainRemainingSecond = 61;
            ReloadTitle();
            string maintaining = string.Format(DbcManager.GetUIText(garravex.UITextTitle.alert_server_is_maintaining), 2);
            GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == maintaining);
            Host.Tap("PanelAlert(Clone)/OkBtn");
            GameServer.Backend.MaintainRemainingSecond = 0;
            GameFixture.RunUntil(() => GameFixture.Active("TitleUI/PanelBtn") != null);
            Host.Tap("TitleUI/PanelBtn");
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")));

            // the backend serves a newer app: the upgrade panel stops the title
            GameServer.Backend.AppVersion = "9.0.0";
            ReloadTitle();
            string upgrade = DbcManager.GetUIText(garravex.UITextTitle.popup_app_upgrade);
            GameFixture.RunUntil(() => GameFixture.Text("PanelAppUpgradeConfirm(Clone)/Content") == upgrade);
        }
        finally
        {
            GameServer.Backend.AppVersion = "1.0.0";
            GameServer.Backend.MaintainRemainingSecond = 0;
            StartUpChecks(false);
            SaveRemoteConfigUrlSetting(saved);
        }
        ReloadTitle();
        GameFixture.EnterCity();
    }

    [Fact]
    public void GuestLogInReachesTheServerAndTheSignInServicesRefuse()
    {
        GameConfig.LocalCfg.UseAccountPassword = false;
        GamePrefs.SaveAccountSetting(LoginType.nil, null, null, null);
        try
        {
            ReloadTitle();
            GameFixture.RunUntil(() => GameFixture.Active("GuestLoginBtn") != null);

            // Facebook, QQ and WeChat: this desktop player hides their buttons (no tap reaches them), so their clicks are
            // made directly; a desktop has none of their SDKs, and the title says the sign-in failed
            TitleUI title = GameFixture.Active("TitleUI").GetComponent<TitleUI>();
            string failed = DbcManager.GetUIText(garravex.UIText.alert_sdk_login_auth_failed);
            foreach (UnityEngine.UI.Button sdk in new[] { title.FBLoginBtn, title.QQLoginBtn, title.WXLoginBtn })
            {
                Assert.False(sdk.gameObject.activeSelf);
                sdk.onClick.Invoke();
                GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == failed);
                Host.Tap("PanelAlert(Clone)/OkBtn");
                GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);
            }
            Assert.NotNull(GameFixture.Active("GuestLoginBtn"));

            // the guest: the device's id signs in through the backend, then the game socket
            Host.Tap("GuestLoginBtn");
            GameFixture.RunUntil(() => GameFixture.Active("TouchToStartBtn") != null);
            string udid = DeviceManager.GetUDID(GameConfig.LocalCfg.DeveloperTeamId + "." + Application.bundleIdentifier);
            Assert.NotNull(GameFixture.Server.World.Accounts[udid].Game);
        }
        finally
        {
            GameConfig.LocalCfg.UseAccountPassword = true;
        }
        ReloadTitle();
        GameFixture.EnterCity();
    }

    /// <summary>From the title, a develop log-in with a new account, through the intro to the nickname box.</summary>
    static void NewAccount(string account)
    {
        ReloadTitle();
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")) && GameFixture.Active("PanelAlert(Clone)") == null);
        Host.Type("AccountInput", account);
        Host.Type("PasswordInput", account);
        Host.Tap("LoginBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TouchToStartBtn") != null);
        Host.Tap("TouchToStartBtn");
        // the intro (no video on this player) gives way to the nickname box
        WaitNicknameBox();
    }

    static void WaitNicknameBox()
    {
        string please = DbcManager.GetUIText(garravex.UIText.text_please_input_nickname);
        GameFixture.RunUntil(() => GameFixture.Text("NicknameInputText") == please);
    }

    /// <summary>Names the player in the nickname box and waits for the city.</summary>
    static void Nickname(string name)
    {
        Host.Type("NicknameInput", name);
        Host.Tap("NicknameBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CityUI/Container/PlayerName")), 30f);
    }

    [Fact]
    public void NewAccountWatchesTheIntroAndNamesItsPlayer()
    {
        string account = "new" + DateTime.UtcNow.Ticks;
        NewAccount(account);
        // the log-in's parts went with their containers
        Assert.Null(GameFixture.Active("LoginBtn"));
        Assert.Null(GameFixture.Active("GuestLoginBtn"));

        // a name the server says is taken
        Host.Type("NicknameInput", GameFixture.PlayerData().name);
        Host.Tap("NicknameBtn");
        string used = DbcManager.GetUIText(garravex.UIText.alert_used_nickname);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == used);
        Host.Tap("PanelAlert(Clone)/OkBtn");

        string name = "N" + (DateTime.UtcNow.Ticks % 100000);
        Nickname(name);
        Assert.StartsWith(name, GameFixture.Text("CityUI/Container/PlayerName"));
        Assert.Equal(name, GameFixture.PlayerData(account).name);

        // its first day: signed in, with the day's reward, and the sign-in popup says when the month's sign-in resets
        pb.login.S_INIT_DATA data = GameFixture.PlayerData(account);
        Assert.Equal(1, data.signin.day);
        Assert.Equal(Newtonsoft.Json.JsonConvert.DeserializeObject<pb.login.S_INIT_DATA>(GameFixture.Server.World.NewPlayerJson).gold + DbcManager.SignIn[0].reward_count, data.gold);
        string reset = string.Format(DbcManager.GetUIText(garravex.UIText.time_reset_after_some_day), (int)(data.signin.reset_utc - GameServer.World.UtcNow()) / 86400);
        GameFixture.RunUntil(() => GameFixture.Text("PanelSignIn(Clone)/ResetInstruction") == reset);
    }

    [Fact]
    public void ResetGameWithItsCodeStartsTheAccountOver()
    {
        string account = "reset" + DateTime.UtcNow.Ticks;
        NewAccount(account);
        Nickname("R" + (DateTime.UtcNow.Ticks % 100000));
        // past the newbie guide, with some gold
        lock (GameFixture.Server.World)
        {
            GameFixture.PlayerData(account).newbie_group_id = 0;
            GameFixture.PlayerData(account).gold += 1000;
        }
        GameFixture.EnterCity(account, account);
        GameFixture.RunUntil(() => GameUI.Empty());
        Host.Tap("CityUI/Container/AvatarBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("GameResetBtnName")));
        Host.Tap("GameResetBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGameReset(Clone)/RandomNum")));

        // a wrong code
        string code = GameFixture.Text("PanelGameReset(Clone)/RandomNum");
        Host.Type("PanelGameReset(Clone)/InputBox", code + "0");
        Host.Tap("PanelGameReset(Clone)/OkBtn");
        string wrong = DbcManager.GetUIText(garravex.UIText.alert_input_error);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == wrong);
        Host.Tap("PanelAlert(Clone)/OkBtn");

        // its code, confirmed: the title plays the intro again and asks for a name
        Host.Type("PanelGameReset(Clone)/InputBox", code);
        Host.Tap("PanelGameReset(Clone)/OkBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelGameResetConfirm(Clone)/OkBtn/OkBtnName")));
        Host.Tap("PanelGameResetConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelGameResetConfirm(Clone)") == null);
        WaitNicknameBox();
        Assert.True(GameFixture.PlayerData(account).account_initialize_expired_time > GameServer.World.UtcNow());
        string name = "S" + (DateTime.UtcNow.Ticks % 100000);
        Nickname(name);
        Assert.Equal(GameFixture.PlayerData(account).gold.ToString("N0"), GameFixture.Text("CityUI/Container/Gold"));
        // the player has the name typed after the reset
        Assert.StartsWith(name, GameFixture.Text("CityUI/Container/PlayerName"));
        Assert.Equal(name, GameFixture.PlayerData(account).name);
    }

    [Fact]
    public void CityEntryShowsTheRewardPopupsThePlayersDataHolds()
    {
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        pb.login.SignData signIn = dev.signin;
        pb.common.CardEvolveRewardInfo evolved = new pb.common.CardEvolveRewardInfo { card_template_id = dev.card_in_bag[0].template_id, star = 5, day = 1, expire_utc = GameServer.World.UtcNow() + 6 * 86400 };
        int diamond = dev.diamond;
        lock (GameFixture.Server.World)
        {
            // yesterday the player signed in for the month's second day, and saw the first day's reward of a card evolved then
            GameFixture.Server.World.Accounts["dev"].SignDay = GameServer.World.UtcNow() / 86400 - 1;
            dev.signin = new pb.login.SignData { day = 2, reset_utc = GameServer.World.UtcNow() + 3 * 86400 + 600, is_signed = true };
            pb.common.CardEvolveReward evolve = new pb.common.CardEvolveReward { category = commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR };
            evolve.reward_info.Add(evolved);
            dev.evolve_reward.Add(evolve);
            dev.weekly_arena_reward = new pb.login.ArenaWeekSettle { level = commdef.ARENA_LEVEL.AL_IRON };
            dev.guild_battle_settle = new pb.login.GuildBattleSettle { level = commdef.GUILD_LEVEL.GL_COPPER, summon_stone_reward = 1 };
            dev.world_boss_settle = new pb.login.WorldBossSettle { level = commdef.WORLD_BOSS_LEVEL.WBL_IRON };
        }
        try
        {
            ReloadTitle();
            GameFixture.EnterCity();
            // one after another, each closed by the player
            string reset = string.Format(DbcManager.GetUIText(garravex.UIText.time_reset_after_some_day), 3);
            GameFixture.RunUntil(() => GameFixture.Text("PanelSignIn(Clone)/ResetInstruction") == reset);
            Host.Tap("PanelSignIn(Clone)/CloseBtn");
            string evolve = DbcManager.GetUIText(garravex.UIText.text_evolve_reward_instruction_1);
            GameFixture.RunUntil(() => GameFixture.Text("PanelEvolveReward(Clone)/ReceiveInstruction1") == evolve);
            Host.Tap("PanelEvolveReward(Clone)/CloseBtn");
            foreach (string panel in new[] { "PanelWeeklyArenaReward(Clone)", "PanelWeeklyGuildBattleReward(Clone)", "PanelWorldBossReward(Clone)" })
            {
                GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text(panel + "/OkBtn/OkBtnName")));
                Host.Tap(panel + "/OkBtn");
            }
            GameFixture.RunUntil(() => GameFixture.Active("PanelWorldBossReward(Clone)") == null);
            Assert.True(Data.PlayerDataMgr.User.SignIn.SignedIn);
            Assert.Equal(commdef.ARENA_LEVEL.AL_NONE, Data.PlayerDataMgr.User.WeeklyArenaRewardLevel);
            // today's log-in signed the third day and reached the evolve reward's second, with their rewards
            Assert.Equal(3, dev.signin.day);
            Assert.Equal(2, evolved.day);
            Assert.False(evolved.is_new);
            garravex.EvolveReward reward = DbcManager.GetEvolveReward(commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR);
            Assert.Equal(diamond + reward.daily_reward[1].count, dev.diamond);
        }
        finally
        {
            lock (GameFixture.Server.World)
            {
                dev.signin = signIn;
                dev.evolve_reward.RemoveAll(e => e.category == commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR);
                dev.weekly_arena_reward = null;
                dev.guild_battle_settle = null;
                dev.world_boss_settle = null;
            }
        }
    }

    /// <summary>In the city with no popup up, opens the settings from the avatar.</summary>
    static void OpenSettings()
    {
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameUI.Empty());
        Host.Tap("CityUI/Container/AvatarBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("QuitLoginBtnName")));
    }

    [Fact]
    public void SettingsSaveSoundLanguageAndServerAndLogOut()
    {
        // a build that read its primary config (not the submit version) offers the server choice
        GameSave.RemoteConfigUrlSetting saved = SavedRemoteConfigUrlSetting();
        GamePrefs.SaveRemoteConfigUrlSetting(Application.version, new Dictionary<string, string> { { "us", GameFixture.Server.Settings.BackendUrl } });
        Language language = GamePrefs.GetLanguage();
        ServerId server = common.Logic.GetCurrentServerId();
        try
        {
            OpenSettings();
            // sound: the effect volume slid to its left end, then a quarter of the way back
            float width = ((RectTransform)Host.Find("EffectVolumeSlider").transform).rect.width;
            Host.Swipe("EffectVolumeSlider", -width, 0f);
            Host.Swipe("EffectVolumeSlider", width / 4, 0f);
            Assert.Equal(0.25f, GamePrefs.GetSeSetting().EffectVolume);

            // binding Facebook (its button hidden on this desktop player): no SDK here, the bind is refused
            TableSetting table = Host.Find("TableSetting(Clone)").GetComponent<TableSetting>();
            Assert.False(table.BindFBBtn.gameObject.activeSelf);
            table.BindFBBtn.onClick.Invoke();
            string failed = DbcManager.GetUIText(garravex.UIText.alert_sdk_login_auth_failed);
            GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == failed);
            Host.Tap("PanelAlert(Clone)/OkBtn");

            // the help's Buffs topic lists the debuffs and the buffs under their headers
            Host.Tap("PanelSetting(Clone)/m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn");
            GameFixture.TapWhen("HelpBar(Clone)/BarBtn#1");
            GameFixture.RunUntil(() => GameFixture.Text("HelpContent/Title") == DbcManager.GetGlobalText(DbcManager.Help[1].name_lang_id));
            Assert.Contains(DbcManager.GetGlobalText(DbcManager.GetHelpContent(DbcManager.Help[1].section[0]).name_lang_id), GameFixture.Text("HelpContent/DebuffTitle"));
            Assert.Contains(DbcManager.GetGlobalText(DbcManager.GetHelpContent(DbcManager.Help[1].section[1]).name_lang_id), GameFixture.Text("HelpContent/BuffTitle"));
            Assert.Equal(DbcManager.GetGlobalText(DbcManager.GetBuff(commdef.BUFF_TYPE.BUFF_ATTACK).name_lang_id), GameFixture.Text("BuffParent/BuffHelpBar(Clone)/Name#0"));
            Host.Tap("PanelSetting(Clone)/m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn");

            // the other language, confirmed: saved, back to the title
            Host.Tap("SelectLanguageBtn");
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelSelectLanguage(Clone)/OkBtn/OkBtnName")));
            Host.Tap("LanguageToggleParent/LanguageToggle(Clone)/m_UncheckBtn#0");
            Host.Tap("PanelSelectLanguage(Clone)/OkBtn");
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelChangeLanguageConfirm(Clone)/OkBtn/OkBtnName")));
            Host.Tap("PanelChangeLanguageConfirm(Clone)/OkBtn");
            GameFixture.RunUntil(() => GameFixture.Active("TitleUI") != null);
            Assert.NotEqual(language, GamePrefs.GetLanguage());
            // the title and the city in that language
            GameFixture.RunUntil(() => GameFixture.Text("LoginBtnName") == "Login");

            // the other server, confirmed: saved, back to the title
            OpenSettings();
            Host.Tap("SelectServerBtn");
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelSelectServer(Clone)/OkBtn/OkBtnName")));
            Host.Tap("ServerToggleParent/ServerToggle(Clone)/m_UncheckBtn");
            Host.Tap("PanelSelectServer(Clone)/OkBtn");
            GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelSelectServerConfirm(Clone)/OkBtn/OkBtnName")));
            Host.Tap("PanelSelectServerConfirm(Clone)/OkBtn");
            GameFixture.RunUntil(() => GameFixture.Active("TitleUI") != null);
            Assert.NotEqual(server, common.Logic.GetCurrentServerId());

            // log out: the title, the develop account kept for the next log-in
            OpenSettings();
            Host.Tap("QuitLoginBtn");
            GameFixture.RunUntil(() => GameFixture.Active("TitleUI") != null && GameFixture.Active("AccountInput") != null);
            Assert.Equal("dev", Host.Find("AccountInput").GetComponent<UnityEngine.UI.InputField>().text);
        }
        finally
        {
            GamePrefs.SaveLanguage(language);
            GamePrefs.SaveServerId(server);
            GamePrefs.SaveSeSetting(1f, GamePrefs.GetSeSetting().BgmVolume);
            SaveRemoteConfigUrlSetting(saved);
        }
    }

    /// <summary>The server pushes USER_S_UPDATE with the dev player's values, as it does after any change.</summary>
    static void PushUser()
    {
        GameServer.Player dev = GameFixture.Server.World.Accounts["dev"];
        lock (GameFixture.Server.World)
            typeof(GameServer.Handlers).GetMethod("PushUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { dev.Game });
    }

    [Fact]
    public void StatusFollowsTheServersUserUpdates()
    {
        GameFixture.EnterCity();
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        int level = dev.level, energy = dev.energy, ticket = dev.ticket, gold = dev.gold;
        pb.common.DoubleExpTime doubleExp = dev.double_exp;
        try
        {
            // spent energy and tickets regenerate: the city counts down to the next one
            lock (GameFixture.Server.World)
            {
                dev.gold += 321;
                dev.energy = dev.max_energy - 1;
                dev.next_energy_utc = GameServer.World.UtcNow() + 300;
                dev.ticket = dev.max_ticket - 1;
                dev.next_ticket_utc = GameServer.World.UtcNow() + 600;
                dev.level += 1;
                dev.double_exp = new pb.common.DoubleExpTime { expired_utc = GameServer.World.UtcNow() + 3600 };
            }
            PushUser();
            GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/Gold") == dev.gold.ToString("N0"));
            Assert.Equal(dev.energy + "/" + dev.max_energy, GameFixture.Text("CityUI/Container/Energy"));
            Assert.Equal(dev.ticket + "/" + dev.max_ticket, GameFixture.Text("CityUI/Container/ArenaTicket"));
            Assert.Equal(dev.level.ToString(), GameFixture.Text("CityUI/Container/PlayerLevel"));
            // double exp shows while it lasts, with the time left
            Assert.NotNull(GameFixture.Active("CityUI/Container/DoubleExp"));
            GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/DoubleExp/Countdown") == Utility.LongTimeFormat((int)(Data.PlayerDataMgr.User.DoubleExpExpiredUtc - Data.PlayerDataMgr.GetUtcNow())));

            // the level gained shows its popup at the next reward check
            common.Logic.CheckUserLevelUp();
            GameFixture.RunUntil(() => GameFixture.Active("PanelUserLevelUp(Clone)") != null);

            // energy full again: no countdown
            lock (GameFixture.Server.World) dev.energy = dev.max_energy;
            PushUser();
            GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/Energy") == dev.max_energy + "/" + dev.max_energy);
        }
        finally
        {
            lock (GameFixture.Server.World)
            {
                dev.level = level;
                dev.energy = energy;
                dev.ticket = ticket;
                dev.gold = gold;
                dev.double_exp = doubleExp;
            }
            SceneLoader.Load(SceneType.title);
        }
    }

    [Fact]
    public void NoticesOfMaintenanceAndOffsiteLogInAndReconnectAfterADrop()
    {
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameUI.Empty());
        GameServer.Player dev = GameFixture.Server.World.Accounts["dev"];

        // the GM takes the server down for maintenance: the backend says so, and the chat shows the notice it sent
        Host.Tap("MapBtn/AnimBtn");
        try
        {
            GameFixture.Gm(".maintain 600");
            GameFixture.RunUntil(() => GameServer.Backend.MaintainRemainingSecond == 600);
            // its notice stays for its animation, then goes
            GameFixture.RunUntil(() => GameFixture.Active("PanelServerMaintainNotify(Clone)") != null);
            Host.Wait(0.5f);
            Assert.NotNull(GameFixture.Active("PanelServerMaintainNotify(Clone)"));
            GameFixture.RunUntil(() => GameFixture.Active("PanelServerMaintainNotify(Clone)") == null);
            GameFixture.TapWhen("PanelMap(Clone)/MiniChat/ChatBtn");
            string notice = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_2), 10));
            GameFixture.RunUntil(() => GameFixture.Text("TableChatGeneral(Clone)/ServerNotice") == notice);
            Host.Tap("PanelChat(Clone)/CloseBtn");
            GameFixture.Gm(".maintain 0");
            GameFixture.RunUntil(() => GameServer.Backend.MaintainRemainingSecond == 0);
        }
        finally { GameServer.Backend.MaintainRemainingSecond = 0; }
        Host.Tap("PanelMap(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameUI.Empty());

        // back in through the title, the game socket drops; the next request (the inbox's mail list) gets no reply: the
        // Reconnecter signs in again, resumes and sends that one again, none of the session before (the GM's commands)
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameUI.Empty());
        GameServer.Client dropped = dev.Game;
        dropped.Close();
        Host.Tap("CityUI/Container/MailBtn/MainBtn");
        GameFixture.RunUntil(() => dev.Game != null && dev.Game != dropped && dev.Game.Player == dev, 30f);
        GameFixture.RunUntil(() => dev.RecvNumber > 0);
        GameFixture.Frames();
        Assert.Equal(1, dev.RecvNumber);
        Assert.Equal(0, GameServer.Backend.MaintainRemainingSecond);
        Host.Tap("PanelInbox(Clone)/CloseBtn");
        int gold = dev.Data.gold;
        lock (GameFixture.Server.World) dev.Data.gold += 7;
        PushUser();
        GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/Gold") == (gold + 7).ToString("N0"));
        lock (GameFixture.Server.World) dev.Data.gold = gold;


        // the account logged in elsewhere: the notice, then the title
        lock (GameFixture.Server.World)
            dev.Game.Send(pb.OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, new pb.login.S_OFFSITE_LOGIN_NOTIFY());
        string expired = DbcManager.GetUIText(garravex.UIText.alert_login_expired);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == expired);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TitleUI") != null);
    }

    /// <summary>Types a line into the open chat panel and sends it, once the chat's least interval has passed.</summary>
    static void Chat(string text)
    {
        System.Diagnostics.Stopwatch wait = System.Diagnostics.Stopwatch.StartNew();
        GameFixture.RunUntil(() => wait.ElapsedMilliseconds > DbcManager.GetConfig().chat_interval_min_ms);
        Host.Type("ChatClickInputField", text);
        Host.Tap("ClickSendBtn");
    }

    /// <summary>The last line of the general chat.</summary>
    static ChatMessage LastGeneral()
    {
        List<ChatMessage> list = Data.PlayerDataMgr.Chat.GeneralMessageList;
        return list.Count == 0 ? null : list[list.Count - 1];
    }

    [Fact]
    public void GmPlayersChatDotCommandsRunLocallyOrOnTheServer()
    {
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameUI.Empty() && Data.PlayerDataMgr.Chat.IsChatServerConnected);
        // the chat's notice shows in the city's mini chat for its clip
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CityUI/MiniChat/Content1")));
        Host.Wait(0.5f);
        Assert.False(string.IsNullOrEmpty(GameFixture.Text("CityUI/MiniChat/Content1")));
        Assert.True(GameFixture.PlayerData().is_gm);
        Host.Tap("CityUI/MiniChat/ChatBtn");
        GameFixture.RunUntil(() => GameFixture.Active("ClickSendBtn") != null);

        // a local command: the hosts in effect, as a GM line
        Chat(".info");
        GameFixture.RunUntil(() => LastGeneral() != null && LastGeneral().Type == ChatMessageType.gm && LastGeneral().Text.Contains("Game Server: [" + GameConfig.RemoteCfg.GameServerIpOrDns));

        // a server command sent too soon after: the chat says so, and it goes again later: the gold is set
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        int gold = dev.gold;
        Host.Type("ChatClickInputField", ".gold " + (gold + 5));
        Host.Tap("ClickSendBtn");
        string often = DbcManager.GetUIText(garravex.UIText.alert_chat_too_often);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == often);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        Chat(".gold " + (gold + 5));
        GameFixture.RunUntil(() => GameFixture.PlayerData().gold == gold + 5 && Data.PlayerDataMgr.User.BaseAttr.Gold == gold + 5);

        // a command the server does not know: it says it failed, nothing changes
        int lines = Data.PlayerDataMgr.Chat.GeneralMessageList.Count;
        Chat(".nothing 1");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.Chat.GeneralMessageList.Count > lines && LastGeneral().Type == ChatMessageType.gm);
        Assert.Equal(gold + 5, GameFixture.PlayerData().gold);

        lock (GameFixture.Server.World) dev.gold = gold;
        SceneLoader.Load(SceneType.title);
    }

    [Fact]
    public void GmConsoleSendsItsCommandsInTheCityOnly()
    {
        bool logging = Debugger.logEnabled;
        Debugger.logEnabled = true;   // the console shows while the log is on (the BackQuote key)
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        int diamond = dev.diamond;
        try
        {
            // at the title the console sends nothing
            ReloadTitle();
            Host.GuiType(".diamond " + (diamond + 3));
            Host.GuiTap("Send");
            Host.Wait(0.5f);
            Assert.Equal(diamond, GameFixture.PlayerData().diamond);

            GameFixture.EnterCity();
            Host.GuiType(".diamond " + (diamond + 3));
            Host.GuiTap("Send");
            GameFixture.RunUntil(() => Data.PlayerDataMgr.User.BaseAttr.Diamond == diamond + 3);
            Assert.Equal(diamond + 3, GameFixture.PlayerData().diamond);
            GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/Diamond") == (diamond + 3).ToString("N0"));
        }
        finally
        {
            Debugger.logEnabled = logging;
            lock (GameFixture.Server.World) dev.diamond = diamond;
            SceneLoader.Load(SceneType.title);
        }
    }

    [Fact]
    public void SpentEnergyComesBackAfterItsCountdown()
    {
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        lock (GameFixture.Server.World)
        {
            dev.energy = dev.max_energy - 2;
            dev.next_energy_utc = 0;
        }
        GameFixture.EnterCity();
        // the log-in starts the next point's countdown, and the city shows it
        Assert.InRange(dev.next_energy_utc, GameServer.World.UtcNow() + 1, GameServer.World.UtcNow() + 3600);
        Assert.Equal(dev.energy + "/" + dev.max_energy, GameFixture.Text("CityUI/Container/Energy"));
        Assert.NotNull(GameFixture.Active("CityUI/Container/EnergyCountdownText"));
        GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/EnergyCountdownText") == Utility.TimeFormat((int)(Data.PlayerDataMgr.User.BaseAttr.NextEnergyUtc - Data.PlayerDataMgr.GetUtcNow())));

        // the interval over (the server's clock moved on): the next log-in finds one point back
        long next;
        lock (GameFixture.Server.World) next = dev.next_energy_utc = GameServer.World.UtcNow() - 1;
        GameFixture.EnterCity();
        Assert.Equal(dev.max_energy - 1, dev.energy);
        Assert.True(dev.next_energy_utc > next);
        Assert.Equal(dev.energy + "/" + dev.max_energy, GameFixture.Text("CityUI/Container/Energy"));
        SceneLoader.Load(SceneType.title);
    }
}
