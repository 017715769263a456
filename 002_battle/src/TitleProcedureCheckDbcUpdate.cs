/*
 * Asks the backend whether the locally stored dbc patch is out of date, and picks the next title
 * procedure from the answer. When the check is disabled, OnStart skips straight to
 * TitleProcedureGetServerState. Otherwise it makes sure the patch folder exists and calls
 * CheckNetwork. The request URL carries the saved patch's platform, hash and byte count. The
 * reply's error_code leads to TitleProcedureGetServerState, to TitleProcedureDownloadDbc with the
 * server's URL, hash and size, or to an alert. Network failures show an alert whose OK reveals the
 * panel button, and clicking that button runs CheckNetwork again.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using garravex;
using Debug = UnityEngine.Debugger;

public class TitleProcedureCheckDbcUpdate : TitleProcedure
{
    /// <summary>
    /// Serialized with JsonConvert, so these field names are the JSON keys the backend receives;
    /// renaming one changes the request.
    /// </summary>
    class DbcPatchInfo
    {
        public string platform;
        public string dbc_hash;  //同步到本地的Dbc，对应的Hash
        public long dbc_bytes;   //同步到本地的Dbc，对应的字节数
    }

    /// <summary>
    /// dbc_hash and dbc_bytes become the PatchInfo that TitleProcedureDownloadDbc writes beside the
    /// downloaded file; url_dbc_update is passed on as given.
    /// </summary>
    class DbcUpdateInfo
    {
        //该结构重新定义的时候记得同步更新PHP后台
        public enum ErrorCode
        {
            no_update = 0,  //没有更新
            need_update,    //有更新
            /// <summary>
            /// Codes 2 and 3, like any value other than the first two, fall into the default branch
            /// of OnGetDbcUpdateInfo, which offers only a reload of the title scene.
            /// </summary>
            could_not_read_client_version_info_json = 2,
            could_not_read_server_config_json = 3,
        }

        public ErrorCode error_code;
        public string dbc_hash;  //线上服务器Dbc文件的Hash
        public long dbc_bytes;   //线上服务器Dbc文件对应的字节数
        public string url_dbc_update;
    }

    public TitleProcedureCheckDbcUpdate(TitleController controller) : base(controller) { }

    protected override void OnStart()
    {
        if (!GameConfig.LocalCfg.CheckDbcUpdate)
        {
            mController.SwitchProcedure(new TitleProcedureGetServerState(mController));
            return;
        }

        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(UITextTitle.text_verifying_upgrade);
        // The panel button is shared through TitleUI, so earlier listeners are cleared first; a
        // click then only runs this procedure's retry.
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

        // The dbc file and its info file live under PatchPath; if the folder can't be created, the
        // alert offers only a reload of the title scene.
        if (FileUtility.CreateDirectory(GameConfig.PatchCfg.PatchPath, false))
        {
            CheckNetwork();
        }
        else
        {
            ShowAlert("创建补丁目录失败，请重新启动游戏。", OnReenterGameClick);
            Debug.LogError("创建补丁目录失败" + GameConfig.PatchCfg.PatchPath);
        }
    }

    protected override void OnEnd()
    {

    }

    protected override void OnUpdate()
    {

    }

    private void GetDbcUpdateInfo()
    {
        string url = GetCheckDbcUpdateUrl();
        WWWUtility.HttpGet(mController, url, OnGetDbcUpdateInfo, 1, GameConfig.NetworkCfg.ConnectRetryIntervalms);
    }

    private void CheckNetwork()
    {
        // Offline: the alert's OK shows the panel button, and its click (OnPanelClick) comes back
        // here, so each retry is started by the player.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            GetDbcUpdateInfo();
        }
    }

    /// <summary>
    /// Returns null when no dbc file is stored, even if an info file exists, so the server sees a
    /// client with no patch. Otherwise it returns whatever TryFromJsonFile leaves in patchInfo.
    /// </summary>
    private PatchInfo GetSavedDbcPatchInfo()
    {
        string dbcPath = GetDbcPatchFilePath("dbc");
        if (File.Exists(dbcPath) == false)
        {
            //说明补丁文件夹中为空，直接返回
            return null;
        }

        string infoPath = GetDbcPatchFilePath(GameConfig.PatchCfg.DbcPatchInfoFileName);
        PatchInfo patchInfo;
        FileUtility.TryFromJsonFile(infoPath, out patchInfo);
        return patchInfo;
    }

    private string GetDbcPatchFilePath(string fileName)
    {
        return FileUtility.PathCombine(GameConfig.PatchCfg.PatchPath, fileName);
    }

    private void ShowAlert(string content, Callback call)
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(PanelId.alert, content, call);
    }

    private string GetCheckDbcUpdateUrl()
    {
        PatchInfo dbcPatchInfo = GetSavedDbcPatchInfo();
        // With no saved patch, dbc_hash is null and dbc_bytes is 0. The JSON goes through
        // Utility.Bin2Hex before it enters the query string, giving base?dbc_patch_info=<encoded
        // json>&time=<utc now>.
        string dbcPatchInfoStr = JsonConvert.SerializeObject(new DbcPatchInfo
        {
            platform = Utility.GetPlatformName(),
            dbc_hash = dbcPatchInfo == null ? null : dbcPatchInfo.hash,
            dbc_bytes = dbcPatchInfo == null ? 0 : dbcPatchInfo.bytes
        });

        string urlPatchUpdate = GameConfig.GetUrl(GameConfig.PHPCfg.UrlCheckDbcUpdate);
        Debug.Log("TitleProcedureCheckDbcUpdate::GetCheckDbcUpdateUrl, url=" + urlPatchUpdate);
        urlPatchUpdate = string.Format("{0}?dbc_patch_info={1}&time={2}", urlPatchUpdate, Utility.Bin2Hex(dbcPatchInfoStr), Utility.GetUtcNow());

        return urlPatchUpdate;
    }

    private void OnGetDbcUpdateInfo(WWW www)
    {
        // A transport error can be retried with the panel button. An unreadable or unexpected
        // reply below leads to reloading the title scene instead.
        if (string.IsNullOrEmpty(www.error) == false)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
            Debug.LogErrorFormat("从服务器获取Dbc更新信息失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        string json = www.text;
        DbcUpdateInfo update_info;
        if (!Utility.TryFromJson(json, out update_info))
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_read_remote_config_failed), OnReenterGameClick);
            Debug.LogError("DbcUpdateInfo解析失败，updateInfo为null：" + json);
            return;
        }

        Debug.Log("dbc更新校验错误码：" + update_info.error_code);
        Debug.Print(Color.cyan, "dbc更新校验错误码：" + update_info.error_code);
        switch (update_info.error_code)
        {
            case DbcUpdateInfo.ErrorCode.no_update:
                mController.SwitchProcedure(new TitleProcedureGetServerState(mController));
                break;

            case DbcUpdateInfo.ErrorCode.need_update:
                // The server's hash and size are the expected PatchInfo; TitleProcedureDownloadDbc
                // saves them as the new info file once the download arrives.
                mController.SwitchProcedure(new TitleProcedureDownloadDbc(mController, update_info.url_dbc_update, new PatchInfo() { hash = update_info.dbc_hash, bytes = update_info.dbc_bytes }));
                break;

            default:
                ShowAlert(DbcManager.GetUIText(UITextTitle.alert_read_remote_config_failed), OnReenterGameClick);
                Debug.LogError("DbcUpdateInfo解析失败，错误码：" + update_info.error_code);
                break;
        }
    }

    private void OnReenterGameClick()
    {
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    private void OnAlertOkClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    private void OnPanelClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }
}
