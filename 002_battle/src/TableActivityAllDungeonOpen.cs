/*
 * Fills the all-dungeon activity panel once on start, using the activity table and the player's
 * per-activity info. The instruction line appends the five element names inside an outer color,
 * each name in its own color. The open-time row is hidden for always-open activities and otherwise
 * filled with a local begin~end range.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityAllDungeonOpen : PanelTable {

    public Text ActivityName;
    public Text ActivityInstruction;
    public Text OpenText;
    public GameObject OpenTimeContainer;
    public Text OpenTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.all_dungeon);
        GameActivityInfo actInfo;
        // actInfo is read only in the timed branch below; an open_always activity never uses it.
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
        string fire = UIUtility.EncodeColor(246,36,37,DbcManager.GetUIText(UIText.text_fire));
        string water = UIUtility.EncodeColor(108,192,238,DbcManager.GetUIText(UIText.text_water));
        string wood = UIUtility.EncodeColor(69,192,42,DbcManager.GetUIText(UIText.text_wood));
        string light = UIUtility.EncodeColor(223,216,86,DbcManager.GetUIText(UIText.text_light));
        string dark = UIUtility.EncodeColor(202,86,235,DbcManager.GetUIText(UIText.text_dark));
        string instruction = DbcManager.GetUIText(UIText.text_activity_all_dungeon_instruction);
        // Each element name keeps its inner color inside the outer instruction color, giving a
        // line of the form "instruction【fire/water/wood/light/dark】".
        ActivityInstruction.text = UIUtility.EncodeColor(156,210,212,instruction + string.Format("【{0}/{1}/{2}/{3}/{4}】",fire,water,wood,light,dark));
        OpenText.text = DbcManager.GetUIText(UIText.text_activity_open);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // OpenUtc counts seconds from the Unix epoch. DateTime.Parse returns an unspecified
            // kind, which ToLocalTime treats as UTC. The end time adds duration_hours*3600, so 48
            // hours puts the end 172800 seconds after the start; both print as MM/dd HH:mm.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
    }
}
