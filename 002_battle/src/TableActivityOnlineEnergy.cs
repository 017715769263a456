/*
 * Shows the online energy gift activity on start with fixed names, the instruction text, an
 * optional open-time range, and the daily hour windows of its valid sub-activities. The same loop
 * that fills the time labels also picks the energy amount. That amount is then drawn by the
 * Digital widget with a sprite set from Prefab/Icon/Common.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityOnlineEnergy : PanelTable {

    public Text ActivityName1;
    public Text ActivityName2;
    public Digital PresentEnergy;
    public Text ActivityInstruction;
    public GameObject OpenTimeContainer;
    public Text OpenTime;
    public Text OnlineEnergyTimeText;
    public Text[] OnlineEnergyTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.online_present_energy);
        GameActivityInfo actInfo;
        // Only the timed branch reads actInfo, through OpenUtc.
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        ActivityName1.text = DbcManager.GetUIText(UIText.text_activity_online_name_1);
        ActivityName2.text = DbcManager.GetUIText(UIText.text_activity_online_name_2);
        
        ActivityInstruction.text = DbcManager.GetUIText(UIText.text_activity_online_instruction);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // Epoch seconds are shown in local time, and the end is duration_hours*3600 seconds
            // after the start.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
        OnlineEnergyTimeText.text = DbcManager.GetUIText(UIText.text_activity_online_energy_pay_time);
        // Stays 0 if no displayed sub-activity has a non-zero param, and Refresh then receives 0.
        int param = 0;
        List<GameSubactivity.Info> subActLst = common.Logic.GetGameSubactivityValidInfo(activity.subactivity_id);
        for(int i=0;i<OnlineEnergyTime.Length;++i){
            if(i < subActLst.Count){
                // Takes the first non-zero param among the displayed entries; params 0, 30, 50
                // give 30. Entries past the last label are never scanned.
                if(param==0) param = subActLst[i].param;
                OnlineEnergyTime[i].gameObject.SetActive(true);
                // open_clock 20 with duration_hours 2 gives "20:00-22:00".
                OnlineEnergyTime[i].text = string.Format("{0}:00-{1}:00",subActLst[i].open_clock.ToString("D2"),(subActLst[i].open_clock+subActLst[i].duration_hours).ToString("D2"));
            }else{
                OnlineEnergyTime[i].gameObject.SetActive(false);
            }
        }
        PresentEnergy.Refresh("Prefab/Icon/Common","card_level_digital",param);
        // Sub-activities past the label count get no time label and are not scanned for param.
        if(OnlineEnergyTime.Length < subActLst.Count) Debugger.LogError("在线送能量活动预留的子活动时间条目数量不足，数量："+subActLst.Count);
    }
}
