/*
 * Fills the free rune-removal activity panel on start with its localized name, the free label and
 * the instruction. The open-time row is hidden for always-open activities and otherwise shows the
 * local begin~end range.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityRuneRemoveFree : PanelTable {

    public Text ActivityName;
    public Text FreeText;
    public Text ActivityInstruction;
    public GameObject OpenTimeContainer;
    public Text OpenTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.rune_remove_free);
        GameActivityInfo actInfo;
        // actInfo is read only in the timed branch, for OpenUtc.
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
        FreeText.text = DbcManager.GetUIText(UIText.text_activity_free);
        ActivityInstruction.text = DbcManager.GetUIText(UIText.text_activity_rune_remove_free_instruction);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // OpenUtc is seconds since the Unix epoch, shown in local time; duration_hours 72 puts
            // the end 259200 seconds after the start.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
    }
}
