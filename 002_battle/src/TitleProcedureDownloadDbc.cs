/*
 * Downloads the dbc file from the URL the update check returned, and stores it in the patch folder
 * with its expected hash and size. OnStart prepares the title UI, clears
 * DbcManager.IsRunDbcInitialized and calls CheckNetwork, which issues the GET. A successful
 * response writes the dbc file, then the info file, then switches to TitleProcedureGetServerState.
 * A network error shows an alert whose OK reveals the panel button, and clicking that button
 * repeats the download.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using garravex;
using Debug = UnityEngine.Debugger;

//通过PHP后台返回的URL，直接下载Dbc文件
public class TitleProcedureDownloadDbc : TitleProcedure
{
    private string mDbcUpdateUrl;
    /// <summary>
    /// Hash and byte count as reported by the backend, not computed from the downloaded bytes. They
    /// are saved as JSON, so the next update check sends them back.
    /// </summary>
    private PatchInfo mDbcPatchInfo;

    public TitleProcedureDownloadDbc(TitleController controller, string dbcUpdateUrl, PatchInfo dbcPatchInfo) : base(controller)
    {
        mDbcUpdateUrl = dbcUpdateUrl;
        mDbcPatchInfo = dbcPatchInfo;
    }

    protected override void OnStart()
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(UITextTitle.text_downloading_dbc);
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

        // Cleared before the stored dbc file is replaced.
        DbcManager.IsRunDbcInitialized = false;

        CheckNetwork();
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
    }

    private void GetDbcUpdateInfo()
    {
        string url = GetDbcDownloadUrl(mDbcUpdateUrl);
        WWWUtility.HttpGet(mController, url, OnDbcDownload, 1, GameConfig.NetworkCfg.ConnectRetryIntervalms);
    }

    private void CheckNetwork()
    {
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

    private string GetDbcPatchFilePath(string fileName)
    {
        return FileUtility.PathCombine(GameConfig.PatchCfg.PatchPath, fileName);
    }

    private void SaveDbcPatchFile(byte[] bytes)
    {
        //AssetBundle格式的Dbc文件名
        string dbcPath = GetDbcPatchFilePath("dbc");
        // The old file is deleted first; a failed delete is only logged, and the write below is
        // still attempted.
        if (File.Exists(dbcPath))
        {
            try
            {
                File.Delete(dbcPath);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        try
        {
            File.WriteAllBytes(dbcPath, bytes);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void SaveDbcPatchInfoFile()
    {
        string dbcInfoPath = GetDbcPatchFilePath(GameConfig.PatchCfg.DbcPatchInfoFileName);
        if (File.Exists(dbcInfoPath))
        {
            try
            {
                File.Delete(dbcInfoPath);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        try
        {
            // Serializes the PatchInfo given to the constructor; TitleProcedureCheckDbcUpdate
            // reads this file back with FileUtility.TryFromJsonFile.
            string json = JsonConvert.SerializeObject(mDbcPatchInfo);
            File.WriteAllText(dbcInfoPath, json);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void ShowAlert(string content, Callback call)
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(PanelId.alert, content, call);
    }

    private string GetDbcDownloadUrl(string urlRelative)
    {
        // mDbcUpdateUrl is relative and is joined onto GameConfig.RemoteCfg.UrlBackend with
        // PathCombine.
        string url = FileUtility.PathCombine(GameConfig.RemoteCfg.UrlBackend, urlRelative);
        Debug.Log("TitleProcedureDownloadDbc::GetDbcDownloadUrl, url=" + url);
        return url;
    }

    private void OnDbcDownload(WWW www)
    {
        if (string.IsNullOrEmpty(www.error) == false)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
            Debug.LogErrorFormat("从服务器下载Dbc失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        // Both saves log their errors instead of throwing, so the switch below happens even if
        // writing failed.
        SaveDbcPatchFile(www.bytes);
        SaveDbcPatchInfoFile();

        Debug.Log("dbc下载完成");
        Debug.Print(Color.cyan, "dbc下载完成");
        mController.SwitchProcedure(new TitleProcedureGetServerState(mController));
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
