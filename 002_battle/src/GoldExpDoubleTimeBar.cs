/*
 * Shows the time window of a double-experience or double-gold sub-activity, with only the label
 * and time text that match the activity type visible. Start fills both caption texts from UI text.
 * Set is called with one sub-activity entry; it formats the hours and toggles the four Text
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

// Gold/Exp双倍时间条
public class GoldExpDoubleTimeBar : MonoBehaviour {
    public Text ExpDoubleTime;
    public Text GoldDoubleTime;

    public Text ExpDoubleText;
    public Text GoldDoubleText;

    void Start() {
        ExpDoubleText.text = DbcManager.GetUIText(garravex.UIText.text_activity_double_exp);
        GoldDoubleText.text = DbcManager.GetUIText(garravex.UIText.text_activity_double_gold_gain);
    }

    public void Set(garravex.GameSubactivity.Info dbcSubactivityInfo) {
        // Hours are padded to two digits, and the end hour is open_clock plus duration_hours. For
        // open_clock 8 and duration_hours 4 this gives "08:00-12:00".
        string strTime = string.Format("{0}:00-{1}:00", dbcSubactivityInfo.open_clock.ToString("D2"), (dbcSubactivityInfo.open_clock + dbcSubactivityInfo.duration_hours).ToString("D2"));

        switch (dbcSubactivityInfo.type) {
            case commdef.GAME_ACTIVITY_TYPE.GAT_DOUBLE_EXP:
                ExpDoubleTime.gameObject.SetActive(true);
                GoldDoubleTime.gameObject.SetActive(false);
                ExpDoubleText.gameObject.SetActive(true);
                GoldDoubleText.gameObject.SetActive(false);

                ExpDoubleTime.text = strTime;
                break;

            case commdef.GAME_ACTIVITY_TYPE.GAT_DOUBLE_GOLD:
                ExpDoubleTime.gameObject.SetActive(false);
                GoldDoubleTime.gameObject.SetActive(true);
                ExpDoubleText.gameObject.SetActive(false);
                GoldDoubleText.gameObject.SetActive(true);

                GoldDoubleTime.text = strTime;
                break;

            // Any other activity type hides all four texts and logs the unhandled type, so the bar
            // shows nothing.
            default:
                ExpDoubleTime.gameObject.SetActive(false);
                GoldDoubleTime.gameObject.SetActive(false);
                ExpDoubleText.gameObject.SetActive(false);
                GoldDoubleText.gameObject.SetActive(false);

                Debugger.LogError(string.Format("子活动类型未处理：{0}", dbcSubactivityInfo.type));
                break;
        }
    }
}
