/*
 * Lets the player choose the attack order for three focus targets: the boss, the upper crystal and
 * the lower crystal. Each number is shown beside its button. The numbers are loaded from GamePrefs
 * on enable and saved on disable, keyed by the dungeon type of the current battle, so each dungeon
 * type keeps its own order. Clicking an unnumbered target gives it the highest number in use plus
 * one. Clicking a numbered target clears it and every target numbered after it, so the numbers
 * stay a run from 1 with no gaps.
 */
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class DungeonBossSetting : MonoBehaviour
{
    public Text Title;
    public Animator AnimatorCtrl;

    public Text BossSn;
    public Button BossSettingBtn;
    public Text BossSettingBtnName;

    public Text UpperCrystalSn;
    public Button UpperCrystalSettingBtn;
    public Text UpperCrystalSettingBtnName;

    public Text LowerCrystalSn;
    public Button LowerCrystalSettingBtn;
    public Text LowerCrystalSettingBtnName;

    /// <summary>
    /// Working copy of the three order numbers, where 0 means unset. OnEnable copies it field by
    /// field from the saved setting.
    /// </summary>
    private UserSave.DungeonBossSetting mBossSetting = new UserSave.DungeonBossSetting();

    private void Start()
    {
        Title.text = DbcManager.GetUIText(UIText.text_focus_target_order);
        BossSettingBtnName.text = "BOSS";
        UpperCrystalSettingBtnName.text = DbcManager.GetUIText(UIText.btn_upper_crystal);
        LowerCrystalSettingBtnName.text = DbcManager.GetUIText(UIText.btn_lower_crystal);

        BossSettingBtn.onClick.AddListener(OnBossSettingClick);
        UpperCrystalSettingBtn.onClick.AddListener(OnUpperCrystalSettingClick);
        LowerCrystalSettingBtn.onClick.AddListener(OnLowerCrystalSettingClick);
    }

    private void OnEnable()
    {
        // The dungeon type is looked up from the current battle id both here and in OnDisable, so
        // loading and saving use the same key.
        DungeonBattle battle = DbcManager.GetDungeonBattle(BattleDataMgr.Data.BattleId);
        UserSave.DungeonBossSetting bossSetting = GamePrefs.GetDungeonBossSetting(battle.dungeon_type);
        // If nothing is saved for this dungeon type, mBossSetting keeps its current values.
        if (null != bossSetting)
        {
            mBossSetting.BossSn = bossSetting.BossSn;
            mBossSetting.UpperCrystalSn = bossSetting.UpperCrystalSn;
            mBossSetting.LowerCrystalSn = bossSetting.LowerCrystalSn;
        }

        SettingSnUpdate();
        AnimatorCtrl.Play("battle_setting", 0, 0f);
    }

    private void OnDisable()
    {
        DungeonBattle battle = DbcManager.GetDungeonBattle(BattleDataMgr.Data.BattleId);
        GamePrefs.SaveDungeonBossSetting(battle.dungeon_type, mBossSetting);
    }

    /// <summary>
    /// Highest number in use plus one. With the boss at 1, the upper crystal at 2 and the lower
    /// crystal unset it returns 3; with all three unset it returns 1.
    /// </summary>
    private int GetSn()
    {
        int maxSn = 0;

        if (mBossSetting.BossSn > maxSn)
            maxSn = mBossSetting.BossSn;

        if (mBossSetting.UpperCrystalSn > maxSn)
            maxSn = mBossSetting.UpperCrystalSn;

        if (mBossSetting.LowerCrystalSn > maxSn)
            maxSn = mBossSetting.LowerCrystalSn;

        return ++maxSn;
    }

    /// <summary>
    /// Each label is hidden while its number is 0 and shows the number otherwise.
    /// </summary>
    private void SettingSnUpdate()
    {
        if (mBossSetting.BossSn != 0)
        {
            BossSn.gameObject.SetActive(true);
            BossSn.text = mBossSetting.BossSn.ToString();
        }
        else
        {
            BossSn.gameObject.SetActive(false);
        }

        if (mBossSetting.UpperCrystalSn != 0)
        {
            UpperCrystalSn.gameObject.SetActive(true);
            UpperCrystalSn.text = mBossSetting.UpperCrystalSn.ToString();
        }
        else
        {
            UpperCrystalSn.gameObject.SetActive(false);
        }

        if (mBossSetting.LowerCrystalSn != 0)
        {
            LowerCrystalSn.gameObject.SetActive(true);
            LowerCrystalSn.text = mBossSetting.LowerCrystalSn.ToString();
        }
        else
        {
            LowerCrystalSn.gameObject.SetActive(false);
        }
    }

    private void OnBossSettingClick()
    {
        if (0 == mBossSetting.BossSn)
        {
            mBossSetting.BossSn = GetSn();
        }
        else
        {
            // Clearing the boss also clears any crystal numbered after it. With the boss at 1, the
            // upper crystal at 2 and the lower crystal at 3, every number ends at 0.
            int bossFocusSn = mBossSetting.BossSn;
            mBossSetting.BossSn = 0;

            if (mBossSetting.UpperCrystalSn > bossFocusSn)
                mBossSetting.UpperCrystalSn = 0;
            if (mBossSetting.LowerCrystalSn > bossFocusSn)
                mBossSetting.LowerCrystalSn = 0;
        }

        SettingSnUpdate();
    }

    private void OnUpperCrystalSettingClick()
    {
        if (0 == mBossSetting.UpperCrystalSn)
        {
            mBossSetting.UpperCrystalSn = GetSn();
        }
        else
        {
            // With the boss at 1, the upper crystal at 2 and the lower crystal at 3, a click here
            // leaves the boss at 1 and clears both crystals.
            int upperCrystalSn = mBossSetting.UpperCrystalSn;
            mBossSetting.UpperCrystalSn = 0;

            if (mBossSetting.BossSn > upperCrystalSn)
                mBossSetting.BossSn = 0;
            if (mBossSetting.LowerCrystalSn > upperCrystalSn)
                mBossSetting.LowerCrystalSn = 0;
        }

        SettingSnUpdate();
    }

    private void OnLowerCrystalSettingClick()
    {
        if (0 == mBossSetting.LowerCrystalSn)
        {
            mBossSetting.LowerCrystalSn = GetSn();
        }
        else
        {
            // The lower crystal is cleared, and so is any target numbered after it. If the lower
            // crystal had the highest number, the others stay as they are.
            int lowerCrystalSn = mBossSetting.LowerCrystalSn;
            mBossSetting.LowerCrystalSn = 0;

            if (mBossSetting.BossSn > lowerCrystalSn)
                mBossSetting.BossSn = 0;
            if (mBossSetting.UpperCrystalSn > lowerCrystalSn)
                mBossSetting.UpperCrystalSn = 0;
        }

        SettingSnUpdate();
    }
}
