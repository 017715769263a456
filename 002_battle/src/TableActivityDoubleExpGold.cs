/*
 * Shows the double gold/exp activity's name, an optional open-time range, and one time bar per
 * valid sub-activity on start. Sub-activities come from common.Logic.GetGameSubactivityValidInfo
 * and are handed to the bars in list order. Spare bars are hidden, and too few bars is logged as
 * an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityDoubleExpGold : PanelTable {

    public Text ActivityName;
    public GameObject OpenTimeContainer;
    public Text OpenTime;
    public Text DoubleScheduleText;
    public GoldExpDoubleTimeBar[] GoldExpDoubleTimeBarList;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.double_gold_exp);
        GameActivityInfo actInfo;
        // actInfo matters only when the activity is not open_always, because only the timed branch
        // reads OpenUtc.
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // The epoch-to-local conversion here is the same as in the other activity tables: the
            // end is OpenUtc + duration_hours*3600 seconds.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
        DoubleScheduleText.text = DbcManager.GetUIText(UIText.text_activity_double_time_schedule);
        List<GameSubactivity.Info> subActLst = common.Logic.GetGameSubactivityValidInfo(activity.subactivity_id);
        // Bar i shows entry i. With 4 bars and 2 entries, bars 0 and 1 are set and bars 2 and 3
        // are hidden.
        for(int i=0;i<GoldExpDoubleTimeBarList.Length;++i){
            if(i < subActLst.Count){
                GoldExpDoubleTimeBarList[i].gameObject.SetActive(true);
                GoldExpDoubleTimeBarList[i].Set(subActLst[i]);
            }else{
                GoldExpDoubleTimeBarList[i].gameObject.SetActive(false);
            }
        }
        // Entries beyond the bar count are not shown anywhere; only this log records them.
        if(GoldExpDoubleTimeBarList.Length < subActLst.Count) Debugger.LogError("双倍活动预留的子活动时间条目数量不足，数量："+subActLst.Count);
    }
}
