/*
 * Shows the card won by a summon: its school background, its art and its card details, plus a
 * perfect-summon banner with a row of stars when that flag is set. SummonProcedureEnd opens it
 * with the template id, the awakened flag and the perfect-summon flag; OnStart reads these through
 * InvokeArgs and passes them to OnOpen. Closing it with OK lets that stage finish.
 */
using commdef;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelSummonResult : PanelNormal
{
    public Image AvatarBackground;
    public Image CardAvatar;
    public GameObject PerfectSummonBg;
    public Image[] PerfectSummonStarList;
    public Text PerfectSummonText;

    public BaseCardDetail BaseCardDetail;

    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

        OkBtn.onClick.AddListener(OnOkClick);

        InvokeArgs<int /*templateId*/, bool /*awakened*/, bool /*perfectSummon*/>(OnOpen);
    }

    void OnOpen(int templateId, bool awakened, bool perfectSummon)
    {
        var card = DbcManager.GetCard(templateId);

        AvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)card.school);
        AvatarBackground.SetNativeSize();
        CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", card.image);
        CardAvatar.SetNativeSize();

        // Awakening adds one star, e.g. an awakened 4-star card shows 5.
        var summonStarCount = awakened ? card.born_star + 1 : card.born_star;
        if (perfectSummon)
        {
            PerfectSummonText.gameObject.SetActive(true);
            PerfectSummonText.text = DbcManager.GetUIText(UIText.text_perfect_summon);
            PerfectSummonBg.SetActive(true);
            // Even counts start at slot 1 and odd counts at slot 0: 4 stars use slots 1 to 4, 3
            // stars use slots 0 to 2.
            var startPos = summonStarCount % 2 == 0 ? 1 : 0;
            for (int i = 0; i < PerfectSummonStarList.Length; ++i)
            {
                if (i >= startPos && i < startPos + summonStarCount)
                {
                    PerfectSummonStarList[i].sprite = common.Logic.LoadSprite("Prefab/Icon/Common", awakened ? "card_star_awakened" : "card_star_normal");
                    // The star's parent is toggled, so its frame shows and hides with it.
                    PerfectSummonStarList[i].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    PerfectSummonStarList[i].transform.parent.gameObject.SetActive(false);
                }
            }
            // Logs when the slots run out, e.g. 6 stars with 6 slots start at slot 1 and fit only
            // 5.
            if (PerfectSummonStarList.Length - startPos < summonStarCount)
            {
                Debugger.LogError("SummonResult预留的完美召唤星级数量不足，数量：" + summonStarCount);
            }
        }
        else
        {
            PerfectSummonText.gameObject.SetActive(false);
            PerfectSummonBg.SetActive(false);
        }

        BaseCardDetail.RefreshNormalCard(templateId, awakened, 0, true);
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
