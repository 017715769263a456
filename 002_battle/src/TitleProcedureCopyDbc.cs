/*
 * Seeds the patch folder with the dbc file and its info file shipped in StreamingAssets for the
 * current platform, then hands over to TitleProcedureCheckDbcUpdate. It switches on at once in
 * three cases: the check is disabled, both files are already in the patch folder, or the folder
 * can't be created. Otherwise two coroutines on the controller copy the files independently, and
 * each sets its own flag. OnUpdate switches once both flags are true.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using garravex;
using Debug = UnityEngine.Debugger;

public class TitleProcedureCopyDbc : TitleProcedure
{
    /// <summary>
    /// Set by the copy coroutines and polled each frame in OnUpdate; the procedure moves on only
    /// when both are true.
    /// </summary>
    private bool mDbcPatchCopyFinished;
    private bool mDbcPatchInfoCopyFinished;

    public TitleProcedureCopyDbc(TitleController controller) : base(controller) { }

    protected override void OnStart()
    {
        if (!GameConfig.LocalCfg.CheckDbcUpdate)
        {
            mController.SwitchProcedure(new TitleProcedureCheckDbcUpdate(mController));
            return;
        }

        mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(UITextTitle.text_verifying_upgrade);

        // A dbc file without an info file, or the reverse, counts as absent; both are then copied
        // again, overwriting the one that was there.
        if (IsDbcPatchExist())
        {
            mController.SwitchProcedure(new TitleProcedureCheckDbcUpdate(mController));
        }
        else
        {
            if (FileUtility.CreateDirectory(GameConfig.PatchCfg.PatchPath, false))
            {
                mController.StartCoroutine(CopyDbcPatchFile());
                mController.StartCoroutine(CopyDbcPatchInfoFile());
            }
            else
            {
                // Moving on without copying still leads somewhere: TitleProcedureCheckDbcUpdate
                // tries to create the folder again and shows an alert if that fails.
                mController.SwitchProcedure(new TitleProcedureCheckDbcUpdate(mController));
                Debug.LogErrorFormat("创建补丁目录{0}失败", GameConfig.PatchCfg.PatchPath);
            }
        }
    }

    protected override void OnEnd()
    {

    }

    protected override void OnUpdate()
    {
        if (mDbcPatchCopyFinished && mDbcPatchInfoCopyFinished)
        {
            Debug.Log("dbc拷贝完成");
            Debug.Print(Color.cyan, "dbc拷贝完成");
            mController.SwitchProcedure(new TitleProcedureCheckDbcUpdate(mController));
        }
    }

    private bool IsDbcPatchExist()
    {
        string dbcInfoPath = GetDbcPatchFilePath(GameConfig.PatchCfg.DbcPatchInfoFileName);
        if (File.Exists(dbcInfoPath) == false)
        {
            return false;
        }

        string dbcPath = GetDbcPatchFilePath("dbc");
        if (File.Exists(dbcPath) == false)
        {
            return false;
        }

        return true;
    }

    private string GetDbcPatchFilePath(string fileName)
    {
        return FileUtility.PathCombine(GameConfig.PatchCfg.PatchPath, fileName);
    }

    private string GetPatchSourcePath(string fileName)
    {
        // The source is StreamingAssets/<platform name>/<fileName>, using the same platform name
        // that the update check sends to the backend.
        return FileUtility.PathCombine(Application.streamingAssetsPath, Utility.GetPlatformName(), fileName);
    }

    private void SaveDbcPatchFile(byte[] bytes)
    {
        string path = GetDbcPatchFilePath("dbc");
        // Write errors are logged and swallowed, so the copy coroutines set their finished flags
        // even when saving fails.
        try
        {
            File.WriteAllBytes(path, bytes);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void SaveDbcPatchInfoFile(string content)
    {
        string infoPath = GetDbcPatchFilePath(GameConfig.PatchCfg.DbcPatchInfoFileName);
        try
        {
            File.WriteAllText(infoPath, content);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private IEnumerator CopyDbcPatchFile()
    {
        string dbcPatchInfoPathSrc = GetPatchSourcePath("dbc");
        // A path containing "://" is a URL, as StreamingAssets is on some platforms, so it is read
        // through WWW and the coroutine waits for it. A plain path is read synchronously, and the
        // coroutine ends without yielding.
        if (dbcPatchInfoPathSrc.Contains("://"))
        {
            WWW www = new WWW(dbcPatchInfoPathSrc);
            yield return www;
            byte[] bytes = www.bytes;
            SaveDbcPatchFile(bytes);
            mDbcPatchCopyFinished = true;
        }
        else
        {
            byte[] bytes = File.ReadAllBytes(dbcPatchInfoPathSrc);
            SaveDbcPatchFile(bytes);
            mDbcPatchCopyFinished = true;
        }
    }

    private IEnumerator CopyDbcPatchInfoFile()
    {
        string dbcPatchInfoPathSrc = GetPatchSourcePath(GameConfig.PatchCfg.DbcPatchInfoFileName);
        if (dbcPatchInfoPathSrc.Contains("://"))
        {
            WWW www = new WWW(dbcPatchInfoPathSrc);
            yield return www;
            string content = www.text;
            SaveDbcPatchInfoFile(content);
            mDbcPatchInfoCopyFinished = true;
        }
        else
        {
            string content = File.ReadAllText(dbcPatchInfoPathSrc);
            SaveDbcPatchInfoFile(content);
            mDbcPatchInfoCopyFinished = true;
        }
    }
}
