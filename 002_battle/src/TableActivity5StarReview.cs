/*
 * Lets an iOS player pick a five-star review screenshot from the photo album, upload it as a JPEG,
 * and see the server's verdict in an alert. Control runs from OnBrowseClick to
 * AlbumManager.OpenAlbums and then OnOpenPhotosAlbumCall, which stores the Base64 image and calls
 * CheckNetwork. CheckNetwork starts the activity indicator and calls UploadReviewScreenshot, whose
 * reply arrives in OnUploadReviewScreenshot, which ends the indicator. Network failures raise an
 * alert whose callback, OnAlertOkClick, runs CheckNetwork again with the same stored image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using garravex;

/// <summary>
/// 5星评论活动
/// </summary>
public class TableActivity5StarReview : PanelTable
{
    public Text ActivityName;
    public Text ActivityInstruction1;
    public Text ActivityInstruction2;
    public Button BrowseBtn;
    public Text BrowseBtnName;

    /// <summary>
    /// Base64 image from the last successful album pick; it is kept so that a retry through
    /// OnAlertOkClick resends the same screenshot without reopening the album.
    /// </summary>
    private string mReviewScreenshotBase64;
    
    protected override void OnStart()
    {
        // The album button is shown only on a mobile platform running as the iPhone player;
        // elsewhere the upload path has no entry point.
        BrowseBtn.gameObject.SetActive(Application.isMobilePlatform && RuntimePlatform.IPhonePlayer == Application.platform);
        BrowseBtnName.text = DbcManager.GetUIText(UIText.btn_album);
        BrowseBtn.onClick.AddListener(OnBrowseClick);
        ActivityInstruction1.text = DbcManager.GetUIText(UIText.text_activity_five_star_instruction_1);
        ActivityInstruction2.text = DbcManager.GetUIText(UIText.text_activity_five_star_instruction_2);
        
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.five_star_review);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
    }
    
    void CheckNetwork()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
        }
        else
        {
            // The indicator starts only when an upload is really sent, which pairs it with the End
            // call at the top of OnUploadReviewScreenshot.
            ActivityIndicator.Begin();
            UploadReviewScreenshot();
        }
    }

    /// <summary>
    /// 上传5星评论截图
    /// </summary>
    void UploadReviewScreenshot()
    {
        string url = GameConfig.GetUrl(GameConfig.PHPCfg.UrlUploadReviewScreenshot);
        Debugger.Log("TableActivity5StarReview::UploadReviewScreenshot, url=" + url);
        // This is reached only after OnOpenPhotosAlbumCall found the string non-empty;
        // Convert.FromBase64String throws FormatException on text that is not valid Base64.
        Byte[] data = Convert.FromBase64String(mReviewScreenshotBase64);
        string account = Data.PlayerDataMgr.Account;
        // The file is named after the account, so account "abc" uploads "abc.jpg". The account is
        // also sent as a hex-encoded "account" field, and 3 and the configured retry interval are
        // passed on to HttpPost.
        WWWUtility.HttpPost(this, url, "post", data, account + ".jpg", "image/jpeg", OnUploadReviewScreenshot, 
                            3, GameConfig.NetworkCfg.ConnectRetryIntervalms, 
                            "account", Utility.Bin2Hex(account));
    }

    void ShowAlert(string content, Callback call)
    {
        GameUI.Open(PanelId.alert, content, call);
    }
    
    void OnUploadReviewScreenshot(WWW www)
    {
        // The indicator is ended before any branch, so it closes whatever the outcome.
        ActivityIndicator.End();
        if(!string.IsNullOrEmpty(www.error))
        {
            // Only transport errors get the retry callback; JSON and server-code failures below
            // open a plain alert and are not resent.
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_connect_network_timeout), OnAlertOkClick);    
            Debugger.LogErrorFormat("上传5星评论截图失败，error={0}, url={1}", www.error, www.url);
        }
        else
        {
            String response = www.text;
            UploadResponse uploadResponse;
            if(!Utility.TryFromJson(response, out uploadResponse))
            {
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_upload_five_star_screenshot_failed));
                Debugger.LogErrorFormat("UploadReponse解析失败，response为null，content={0}, url={1}", response, www.url);
            }
            else
            {
                // received_reward_already has its own message; every other non-zero code gets the
                // generic failure text and is logged.
                switch(uploadResponse.error_code)
                {
                    case UploadResponse.ErrorCode.ok:
                        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_upload_five_star_screenshot_succeeded));
                        break;
                    case UploadResponse.ErrorCode.received_reward_already:
                        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_upload_five_star_screenshot_invalid));
                        break;
                    default:
                        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_upload_five_star_screenshot_failed));
                        Debugger.LogError("上传5星评论截图失败，错误码：" + uploadResponse.error_code);
                        break;
                }
            }
        }
    }
    
    void OnOpenPhotosAlbumCall(ImagePickInfo pickInfo)
    {
        Debugger.Log("OnOpenPhotosAlbumCall, pickInfo.success: " + pickInfo.success);
        if(!pickInfo.success)
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_device_not_support_this));
        else
        {
            mReviewScreenshotBase64 = pickInfo.image_data_base64;
            // An empty image is only logged; no alert is shown and no upload starts.
            if(string.IsNullOrEmpty(mReviewScreenshotBase64))
                Debugger.LogError("OnOpenPhotosAlbumCall, 5星评论截图数据为空");
            else CheckNetwork();
        }
    }

    void OnBrowseClick()
    {
        AlbumManager.OpenAlbums(OnOpenPhotosAlbumCall);
    }

    void OnAlertOkClick()
    {
        CheckNetwork();
    }

    class UploadResponse
    {
        public ErrorCode error_code;
        
        /// <summary>
        /// Explicit values tie each name to the number parsed into error_code from the JSON reply.
        /// </summary>
        public enum ErrorCode
        {
            ok = 0,
            wrong_params = 1,
            open_game_db_failed = 2,
            open_houtai_db_failed = 3,
            account_not_exists = 4,
            received_reward_already = 5,
            mkdir_save_path_failed = 6,
            move_uploaded_file_failed = 7
        }
    }
}
