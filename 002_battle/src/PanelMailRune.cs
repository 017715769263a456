/*
 * Shows received runes one per popup. Each opening displays and removes the first rune of the
 * passed list, and OK closes the panel and reopens it with whatever remains, e.g. three runes give
 * three popups in turn.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelMailRune : PanelPopupLarge
{
    public RuneDetail RuneDetail;

    public Text RuneSetEffectDesc;

    public Button OkBtn;

    public Text OkBtnName;

    private List<pb.common.RuneData> mRuneDataList;

    protected override void OnPreStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        InvokeArgs<List<pb.common.RuneData>>(OnOpen);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
    }

    /// <summary>
    /// The list must hold at least one rune. It is changed in place, so the caller's list shrinks
    /// as well.
    /// </summary>
    private void OnOpen(List<pb.common.RuneData> list)
    {
        mRuneDataList = list;
        pb.common.RuneData runeData = mRuneDataList[0];
        mRuneDataList.RemoveAt(0);
        RuneDetail.Refresh(runeData);
        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(runeData.type);
    }

    private void OnOkClick()
    {
        GameUI.Close(base.DbcPanel.id);
        if (mRuneDataList.Count > 0)
        {
            GameUI.Open(garravex.PanelId.mail_rune, mRuneDataList);
        }
    }
}
