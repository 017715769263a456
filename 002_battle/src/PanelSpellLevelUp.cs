/*
 * Shows gained spell levels one at a time, each with a sound and the spell_level_up animation.
 * OnOpen takes the list and shows the first entry. Each later panel click shows the next entry, or
 * closes the panel once the list is empty. Update clears the playing flag after the clip length
 * has passed, and clicks during playback are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战技升级面板
/// </summary>
public class PanelSpellLevelUp : PanelNormal
{
    public Image SpellIcon;
    public Text SpellLevel;
    public Text SpellName;
    public Animator AnimatorCtrl;

    public Button PanelBtn;

    private List<SpellInfo> mSpellLevelUp;
    private float mAnimationLength;
    private float mEndTime;
    private bool mIsPlaying;

    void Update()
    {
        if (mIsPlaying && Time.time >= mEndTime)
            mIsPlaying = false;
    }

    protected override void OnStart()
    {
        PanelBtn.onClick.AddListener(OnPanelClick);
        mAnimationLength = common.Logic.GetAnimationLength(AnimatorCtrl, "spell_level_up");

        InvokeArgs<List<SpellInfo>>(OnOpen);
    }

    private void OnOpen(List<SpellInfo> list)
    {
        mSpellLevelUp = list;
        OnPanelClick();
    }

    private void ShowNext()
    {
        // Takes entries from the front of the list that was passed in, so that list is emptied as
        // entries are shown.
        SpellInfo spellInfo = mSpellLevelUp[0];
        mSpellLevelUp.RemoveAt(0);

        garravex.Spell dbcSpell = DbcManager.GetSpell(spellInfo.Id);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", dbcSpell.icon);
        SpellLevel.text = spellInfo.Level.ToString();
        SpellName.text = DbcManager.GetGlobalText(dbcSpell.name_lang_id);

        mIsPlaying = true;
        AnimatorCtrl.Play("spell_level_up", 0, 0f);
        mEndTime = Time.time + mAnimationLength;
    }

    private void OnPanelClick()
    {
        if (mIsPlaying)
            return;

        // An empty list closes the panel on the first call, including the call made from OnOpen.
        if (mSpellLevelUp.Count > 0)
        {
            SeManager.Play(Data.PlayerDataMgr.Config.SeUILevelUp);
            ShowNext();
        }
        else
            GameUI.Close(DbcPanel.id);
    }
}
