/*
 * Fills the free-dungeon activity panel on start with fixed UI-text names, an optional open-time
 * range, and the daily hour windows of the valid sub-activities. Each label in FreeEnterTime takes
 * the sub-activity at its index. Labels beyond the sub-activity count are hidden, and a shortage
 * of labels is logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityDungeonFree : PanelTable {

    public Text ActivityName1;
    public Text ActivityName2;
    public GameObject OpenTimeContainer;
    public Text OpenTime;
    public Text FreeEnterTimeText;
    public Text[] FreeEnterTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.dungeon_free);
        GameActivityInfo actInfo;
        // actInfo is read only when the activity is not open_always.
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName1.text = DbcManager.GetUIText(UIText.text_dungeon);
        ActivityName2.text = DbcManager.GetUIText(UIText.text_free_dungeon_activity_name);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // OpenUtc is seconds since the Unix epoch, shown in local time; duration_hours 24 puts
            // the end 86400 seconds after the start.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
        FreeEnterTimeText.text = DbcManager.GetUIText(UIText.text_activity_dungeon_free_time);
        List<GameSubactivity.Info> subActLst = common.Logic.GetGameSubactivityValidInfo(activity.subactivity_id);
        for(int i=0;i<FreeEnterTime.Length;++i){
            if(i < subActLst.Count){
                FreeEnterTime[i].gameObject.SetActive(true);
                // The window is in whole hours: open_clock 9 with duration_hours 3 gives
                // "09:00-12:00". D2 pads single digits to two.
                FreeEnterTime[i].text = string.Format("{0}:00-{1}:00",subActLst[i].open_clock.ToString("D2"),(subActLst[i].open_clock+subActLst[i].duration_hours).ToString("D2"));
            }else{
                FreeEnterTime[i].gameObject.SetActive(false);
            }
        }
        // Sub-activities past the last label stay hidden, so this log is the only sign of them.
        if(FreeEnterTime.Length < subActLst.Count) Debugger.LogError("地下城免费活动预留的子活动时间条目数量不足，数量："+subActLst.Count);
    }
}
