/*
 * Data holder for a server id, remote config URLs per channel name for an app version, a language
 * defaulting to Language.nil, stored login credentials and sound volumes. The nested setting
 * objects stay null until assigned; the volume defaults of 1 apply only once a SeSetting is
 * created.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSave
{
    /// ServerID
    public ServerId serverId;

    /// 远程配置URL设置
    public RemoteConfigUrlSetting remoteCfgUrlSetting;

    /// 语言
    public Language lang = Language.nil;

    /// 账号设置
    public AccountSetting accountSetting;

    public class RemoteConfigUrlSetting {
        public string AppVersion;
        public Dictionary<string, string> ChannelName2RemoteConfigUrl;
    }

    public class AccountSetting
    {
        /// 账号类型
        public LoginType LoginType;

        /// 账号
        public string Account;

        /// 密码
        public string Password;

        /// AccessToken
        public string AccessToken;
    }

    public SeSetting seSetting;
    public class SeSetting
    {
        public float EffectVolume = 1f;
        public float BgmVolume = 1f;
    }
}
