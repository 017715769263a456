/*
 * Lets the player choose the order in which two focus targets, the boss and the soul restrict, are
 * attacked, and shows each number beside its button. On enable it copies the saved setting from
 * GamePrefs into a local instance, refreshes the labels and replays the panel animation. On
 * disable it writes the local instance back, so changes are saved when the component is disabled.
 * Clicking an unnumbered target gives it the next number after the highest in use. Clicking a
 * numbered target clears it and any target numbered after it, so the numbers stay a run starting
 * at 1 with no gaps.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class DeathBossSetting : MonoBehaviour
{
    public Text Title;
    public Animator AnimatorCtrl;
    public Text BossSn;
    public Button BossSettingBtn;
    public Text BossSettingBtnName;
    public Text SoulRestrictSn;
    public Button SoulRestrictBtn;
    public Text SoulRestrictBtnName;

    /// <summary>
    /// Working copy of the order numbers, where 0 means the target has no number. OnEnable fills it
    /// field by field from the saved setting.
    /// </summary>
    private UserSave.DungeonDeathBossSetting mBossSetting = new UserSave.DungeonDeathBossSetting();

    private void Start()
    {
        Title.text = DbcManager.GetUIText(UIText.text_focus_target_order);
        BossSettingBtnName.text = "BOSS";
        SoulRestrictBtnName.text = DbcManager.GetUIText(UIText.btn_soul_restrict);

        BossSettingBtn.onClick.AddListener(OnBossSettingClick);
        SoulRestrictBtn.onClick.AddListener(OnSoulRestrictSettingClick);
    }

    private void OnEnable()
    {
        // If nothing is saved, mBossSetting keeps its current values, which are zeros on the first
        // enable.
        UserSave.DungeonDeathBossSetting bossSetting = GamePrefs.GetDeathBossSetting();
        if (null != bossSetting)
        {
            mBossSetting.BossSn = bossSetting.BossSn;
            mBossSetting.SoulRestrictSn = bossSetting.SoulRestrictSn;
        }

        SettingSnUpdate();
        AnimatorCtrl.Play("battle_setting", 0, 0f);
    }

    private void OnDisable()
    {
        GamePrefs.SaveDeathBossSetting(mBossSetting);
    }

    /// <summary>
    /// Returns the highest number in use plus one. With the boss at 1 and soul restrict unset it
    /// returns 2, and with both unset it returns 1.
    /// </summary>
    private int GetSn()
    {
        int maxSn = 0;

        if (mBossSetting.BossSn > maxSn)
            maxSn = mBossSetting.BossSn;

        if (mBossSetting.SoulRestrictSn > maxSn)
            maxSn = mBossSetting.SoulRestrictSn;

        return ++maxSn;
    }

    /// <summary>
    /// A number of 0 hides its label instead of showing "0".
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

        if (mBossSetting.SoulRestrictSn != 0)
        {
            SoulRestrictSn.gameObject.SetActive(true);
            SoulRestrictSn.text = mBossSetting.SoulRestrictSn.ToString();
        }
        else
        {
            SoulRestrictSn.gameObject.SetActive(false);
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
            // Later-numbered targets are cleared too. With the boss at 1 and soul restrict at 2,
            // clicking the boss leaves both at 0; with the boss at 2 and soul restrict at 1, soul
            // restrict keeps its 1.
            int bossFocusSn = mBossSetting.BossSn;
            mBossSetting.BossSn = 0;

            if (mBossSetting.SoulRestrictSn > bossFocusSn)
                mBossSetting.SoulRestrictSn = 0;
        }

        SettingSnUpdate();
    }

    private void OnSoulRestrictSettingClick()
    {
        if (0 == mBossSetting.SoulRestrictSn)
        {
            mBossSetting.SoulRestrictSn = GetSn();
        }
        else
        {
            int soulRestrictSn = mBossSetting.SoulRestrictSn;
            mBossSetting.SoulRestrictSn = 0;

            if (mBossSetting.BossSn > soulRestrictSn)
                mBossSetting.BossSn = 0;
        }

        SettingSnUpdate();
    }
}
