/*
 * Shows the normal secret dungeon activity on start. The panel holds the featured card's school
 * background, its art and info line, the activity name and instruction, and the optional open-time
 * range. The card comes from the player's GameActivityInfo for secret_normal, and a CardTemplateId
 * of 0 ends the method before anything is set. The layout matches the hero panel except for the
 * difficulty and danger texts.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityDungeonSecret : PanelTable {

    public Image CardAvatarBackground;
    public Image CardAvatar;
    public Text CardPieceInfo;
    public Text CardPieceText;
    public Text ActivityName;
    public Text OpenText;
    public Text ActivityInstruction;
    public GameObject OpenTimeContainer;
    public Text OpenTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.secret_normal);
        GameActivityInfo actInfo;
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        common.Logic.CheckId(actInfo.CardTemplateId);
        // Returning here leaves every text, sprite and the open-time container as they are in the
        // prefab.
        if(actInfo.CardTemplateId==0)
            return;

        Card card = DbcManager.GetCard(actInfo.CardTemplateId);
        // The sprite name comes from the school's integer value, so school 3 loads
        // "card_school_bg_3"; SetNativeSize then fits the Image to the sprite.
        CardAvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image","card_school_bg_"+(int)card.school);
        CardAvatarBackground.SetNativeSize();
        CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card",card.image);
        CardAvatar.SetNativeSize();
        string school = "<size=26>"+common.Logic.GetSchoolName(card.school)+"</size>";
        string star = "<size=26>"+UIUtility.EncodeColor(229,222,134,"★"+string.Format(DbcManager.GetUIText(UIText.text_xxx_star_card),card.born_star))+"</size>";
        // The info line joins three rich-text parts: school at size 26, the ★ star count at 26,
        // and the 【name】 at 30.
        string name = "<size=30>"+UIUtility.EncodeColor(156,210,212,string.Format("【{0}】",DbcManager.GetGlobalText(card.name_lang_id)))+"</size>";
        CardPieceInfo.text = school + star + name;
        CardPieceText.text = DbcManager.GetUIText(UIText.text_card_piece);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
        OpenText.text = DbcManager.GetUIText(UIText.text_activity_open);
        // This panel reuses the hero instruction template, filled with the card's localized name.
        ActivityInstruction.text = string.Format(DbcManager.GetUIText(UIText.text_activity_hero_instruction),DbcManager.GetGlobalText(card.name_lang_id));

        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // OpenUtc is epoch seconds, converted to local time; the end adds duration_hours*3600.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
    }
}
