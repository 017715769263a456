/*
 * Finishes a login step at once, inside Start, from the LoginInfo it was given. OnStart copies the
 * login type, account and password into PlayerDataMgr and stamps the current UTC time. It then
 * stores a signature built from those values and fires the completion callback, so OnUpdate never
 * has work to do.
 */
using UnityEngine;
using garravex;
using System;
using static Data;

public class LoginTaskAuthDevelop : LoginTask
{
    LoginInfo mLoginInfo;
    public LoginTaskAuthDevelop(TitleController controller, LoginInfo loginInfo, Callback<object> onCompleted)
        : base(controller, onCompleted)
    {
        mLoginInfo = loginInfo;
    }

    protected override void OnStart()
    {
        PlayerDataMgr.LoginType = mLoginInfo.LoginType;
        PlayerDataMgr.Account = mLoginInfo.Account;
        PlayerDataMgr.Password = mLoginInfo.Password;

        // DateTime ticks count 100-nanosecond intervals, not Unix seconds. This value must be
        // stored before MakeAuthSessionSig runs, because the signature reads it back from
        // PlayerDataMgr.
        PlayerDataMgr.AuthSessionUtc = DateTime.UtcNow.Ticks;
        //auth_sess_sig = md5(str_account + '.' + str(zone_id) + '.' + auth_sess_utc + '.' + MD5_SECRET_KEY)
        PlayerDataMgr.AuthSessionSig = MakeAuthSessionSig();
        
        CallComleteRoutine();
    }

    protected override void OnUpdate()
    {
    }

    string MakeAuthSessionSig()
    {
        string source = PlayerDataMgr.Account + "." + GameConfig.DevelopCfg.ZoneId + "." + PlayerDataMgr.AuthSessionUtc
            + "." + GameConfig.DevelopCfg.SecretKey;
        // The source string joins account, zone id, tick stamp and key with dots, in that order.
        // The MD5 hex is lower-cased, so the signature text does not depend on the digest's
        // casing.
        string md5 = Utility.MakeMD5(source);
        return md5.ToLower();
    }
}
