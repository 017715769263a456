/*
 * Fills the free tower activity panel on start with fixed names, the instruction, an optional
 * open-time range, and the daily hour windows of the valid sub-activities. Each FreeEnterTime
 * label takes the sub-activity at the same index. Spare labels are hidden, and a shortage of
 * labels is logged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using garravex;

public class TableActivityTowerFree : PanelTable {

    public Text ActivityName1;
    public Text ActivityName2;
    public Text ActivityInstruction;
    public GameObject OpenTimeContainer;
    public Text OpenTime;
    public Text FreeEnterTimeText;
    public Text[] FreeEnterTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.tower_free);
        GameActivityInfo actInfo;
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName1.text = DbcManager.GetUIText(UIText.text_tower);
        // The second name line reuses the free-dungeon activity name text.
        ActivityName2.text = DbcManager.GetUIText(UIText.text_free_dungeon_activity_name);
        ActivityInstruction.text = DbcManager.GetUIText(UIText.text_activity_tower_free_instruction);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // Epoch seconds are converted to local time, with the end duration_hours*3600 seconds
            // later.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
        // The heading reuses the dungeon-free time text.
        FreeEnterTimeText.text = DbcManager.GetUIText(UIText.text_activity_dungeon_free_time);
        List<GameSubactivity.Info> subActLst = common.Logic.GetGameSubactivityValidInfo(activity.subactivity_id);
        for(int i=0;i<FreeEnterTime.Length;++i){
            if(i < subActLst.Count){
                FreeEnterTime[i].gameObject.SetActive(true);
                // Hours are padded with D2: open_clock 8 with duration_hours 4 gives
                // "08:00-12:00".
                FreeEnterTime[i].text = string.Format("{0}:00-{1}:00",subActLst[i].open_clock.ToString("D2"),(subActLst[i].open_clock+subActLst[i].duration_hours).ToString("D2"));
            }else{
                FreeEnterTime[i].gameObject.SetActive(false);
            }
        }
        // Sub-activities beyond the label count are not displayed; only this log records them.
        if(FreeEnterTime.Length < subActLst.Count) Debugger.LogError("试炼塔免费活动预留的子活动时间条目数量不足，数量："+subActLst.Count);
    }
}
