/*
 * Shows the hero dungeon activity on start. The panel holds the featured card's school background,
 * its art, and a sized, colored info line, followed by localized instruction, difficulty and
 * danger texts and the optional open-time range. The card comes from the player's GameActivityInfo
 * for secret_hero. If its CardTemplateId is 0, the method returns before any field is set, so the
 * prefab's own contents stay.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class TableActivityDungeonHero : PanelTable {

    public Image CardAvatarBackground;
    public Image CardAvatar;
    public Text CardPieceInfo;
    public Text CardPieceText;
    public Text ActivityName;
    public Text OpenText;
    public Text ActivityInstruction;
    public Text DifficultyInstruction;
    public Text DangerText;
    public Text DifficultyText;
    public GameObject OpenTimeContainer;
    public Text OpenTime;

    protected override void OnStart()
    {
        GameActivity activity = DbcManager.GetGameActivity(MainActivityType.secret_hero);
        GameActivityInfo actInfo;
        Data.PlayerDataMgr.User.GameActivityId2Info.TryGetValue(activity.id, out actInfo);
        common.Logic.CheckId(actInfo.CardTemplateId);
        // This exit also skips the open-time row, so an activity with no card shows no dates
        // either.
        if(actInfo.CardTemplateId==0)
            return;

        Card card = DbcManager.GetCard(actInfo.CardTemplateId);
        // The background sprite name is built from the school's integer value, so school 2 gives
        // "card_school_bg_2" under Prefab/Image.
        CardAvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image","card_school_bg_"+(int)card.school);
        // SetNativeSize resizes each Image to its sprite's pixel size, so sprites of differing
        // size are shown unscaled.
        CardAvatarBackground.SetNativeSize();
        CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card",card.image);
        CardAvatar.SetNativeSize();
        string school = "<size=26>"+common.Logic.GetSchoolName(card.school)+"</size>";
        // The school and star segments are size 26 and the bracketed name is size 30. The star
        // text puts ★ before the localized template filled with born_star.
        string star = "<size=26>"+UIUtility.EncodeColor(229,222,134,"★"+string.Format(DbcManager.GetUIText(UIText.text_xxx_star_card),card.born_star))+"</size>";
        string name = "<size=30>"+UIUtility.EncodeColor(156,210,212,string.Format("【{0}】",DbcManager.GetGlobalText(card.name_lang_id)))+"</size>";
        CardPieceInfo.text = school + star + name;
        CardPieceText.text = DbcManager.GetUIText(UIText.text_card_piece);
        ActivityName.text = DbcManager.GetGlobalText(activity.name_lang_id);
        OpenText.text = DbcManager.GetUIText(UIText.text_activity_open);
        // The card's localized name fills the {0} slot of the hero instruction template.
        ActivityInstruction.text = string.Format(DbcManager.GetUIText(UIText.text_activity_hero_instruction),DbcManager.GetGlobalText(card.name_lang_id));
        DifficultyInstruction.text = DbcManager.GetUIText(UIText.text_activity_hero_difficulty_instruction);
        DangerText.text = DbcManager.GetUIText(UIText.text_activity_hero_danger);
        DifficultyText.text = DbcManager.GetUIText(UIText.text_activity_hero_difficulty);
        
        //开放时间
        if(activity.open_always){
            OpenTimeContainer.SetActive(false);
        }else{
            OpenTimeContainer.SetActive(true);
            // The end time is OpenUtc + duration_hours*3600 seconds, and both ends are converted
            // from epoch seconds to local time.
            System.DateTime begin = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc).ToLocalTime ();
            System.DateTime end = System.DateTime.Parse ("1970-01-01 00:00:00").AddSeconds (actInfo.OpenUtc+activity.duration_hours*3600).ToLocalTime ();
            string timestr_1 = UIUtility.EncodeColor(140,156,172,DbcManager.GetUIText(UIText.text_activity_time));
            string timestr_2 = UIUtility.EncodeColor(156,210,212,begin.ToString ("MM/dd") + " " + begin.ToString ("HH:mm"));
            string timestr_3 = UIUtility.EncodeColor(156,210,212, end.ToString ("MM/dd") + " " + end.ToString ("HH:mm"));
            OpenTime.text = timestr_1 + timestr_2 + UIUtility.EncodeColor(140,156,172,"~") + timestr_3;
        }
    }
}
