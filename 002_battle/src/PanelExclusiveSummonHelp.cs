/*
 * Help popup that lists every period in the user's StoneSummonList as an ExclusiveSummonBar. Each
 * bar holds that period's cards, flagged forbidden under the scroll type passed when the panel
 * opened. OnStart registers the stone list update handler, loads the bar prefab, creates the
 * optimizer and only then reads the opening argument into OnOpen. OnOpen stores the type and
 * builds the rows. The update handler rebuilds with the stored type and resets the cell count, and
 * each bar also receives the previous period's expiry for its countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using pb;
using dbc = garravex;
using System.Collections.Generic;
using System.Linq;
using System;

public class PanelExclusiveSummonHelp : PanelPopupLarge
{
    public Text PanelName;
    public Text SummonInstruction;

    public ScrollRect ExclusiveScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public Button CloseBtn;
    
    private commdef.SCROLL_TYPE mScrollType;
    private UnityEngine.Object mCellPrefab;
    private List<ExclusiveSummonTemp> mExclusiveSummonTemps = new List<ExclusiveSummonTemp>();
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        SummonInstruction.text = DbcManager.GetUIText(garravex.UIText.text_will_summon_one_from_one_group_below);
    }

    protected override void OnStart()
    {
        // The handler ignores the message body. It rebuilds from
        // Data.PlayerDataMgr.User.StoneSummonList with the scroll type stored by OnOpen.
        this.RegisterProtocolEvent<pb.summon.S_STONE_LIST_UPDATE>(OPCODE.SUMMON_S_STONE_LIST_UPDATE, OnExclusiveSummonRefresh);

        CloseBtn.onClick.AddListener(OnCloseClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/Summon", "ExclusiveSummonBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;

        // This must come after the optimizer is created, because OnOpen calls SetMaxCell and
        // UpdateCell on it.
        this.InvokeArgs<commdef.SCROLL_TYPE>(OnOpen);
    }

    private void OnOpen(commdef.SCROLL_TYPE scrollType)
    {
        mScrollType = scrollType;
        BuildExclusiveSummonTemps(scrollType);
        mScrollOptimizer.SetMaxCell(mExclusiveSummonTemps.Count);
        mScrollOptimizer.UpdateCell();
    }

    private void OnExclusiveSummonRefresh(pb.summon.S_STONE_LIST_UPDATE msg)
    {
        BuildExclusiveSummonTemps(mScrollType);
        mScrollOptimizer.SetMaxCell(mExclusiveSummonTemps.Count);
        mScrollOptimizer.UpdateCell();
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mExclusiveSummonTemps.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mExclusiveSummonTemps.Count)
        {
            ExclusiveSummonBar bar = cell as ExclusiveSummonBar;
            // Bar 0 gets 0, and it hides its countdown anyway. Bar i gets entry i-1's ExpiredUtc,
            // so bar 2 counts down to the end of period 1.
            bar.Refresh(index, mExclusiveSummonTemps[index].ExclusiveSummonInfos, index > 0 ? mExclusiveSummonTemps[index - 1].ExpiredUtc : 0);
        }
    }

    private void BuildExclusiveSummonTemps(commdef.SCROLL_TYPE scrollType)
    {
        // Clearing first stops a rebuild after a server update from appending duplicate rows.
        mExclusiveSummonTemps.Clear();

		for (int i = 0; i < Data.PlayerDataMgr.User.StoneSummonList.Count; i++)
		{
            StoneSummonInfo ssItem = Data.PlayerDataMgr.User.StoneSummonList[i];
            List<int> gotCardTemplateIdList = ssItem.CardTemplateIdList;
            List<ExclusiveSummonInfo> exclusiveSummonInfos = new List<ExclusiveSummonInfo>();
            // The same filter as ExclusiveSummon: stone allows every card, legend allows born_star
            // 4 or 5, and breakthrough allows only 5. The rest are added with IsForbidden set.
            switch (scrollType)
            {
                case commdef.SCROLL_TYPE.SCROLL_STONE:
                {
                    for (int j = 0; j < gotCardTemplateIdList.Count; j++)
                    {
                         exclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[j] }); 
                    }
                    break;
                }
                case commdef.SCROLL_TYPE.SCROLL_STONE_LEGEND:
                {
                    for (int j = 0; j < gotCardTemplateIdList.Count; j++)
                    {
                        dbc.Card dbCard = DbcManager.GetCard(gotCardTemplateIdList[j]);
                        if (dbCard.born_star == 5 || dbCard.born_star == 4)
                        {
                            exclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[j] });
                        }
                        else
                        {
                            exclusiveSummonInfos.Add(new ExclusiveSummonInfo { IsForbidden = true, CardTemplateId = gotCardTemplateIdList[j] });
                        }
                    }
                    break;
                }
                case commdef.SCROLL_TYPE.SCROLL_STONE_BREAKTHROUGH:
                {
                    for (int j = 0; j < gotCardTemplateIdList.Count; j++)
                    {
                        dbc.Card dbCard = DbcManager.GetCard(gotCardTemplateIdList[j]);
                        if (dbCard.born_star == 5)
                        {
                            exclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[j] });
                        }
                        else
                        {
                            exclusiveSummonInfos.Add(new ExclusiveSummonInfo { IsForbidden = true, CardTemplateId = gotCardTemplateIdList[j] });
                        }
                    }
                    break;
                }
                // For any other scroll type the period still gets a row, but with an empty card
                // list.
                default:
                    break;
            }

            // Exactly one row is added per period, in list order, so a row's index matches its
            // index in StoneSummonList.
            mExclusiveSummonTemps.Add(new ExclusiveSummonTemp { ExpiredUtc = ssItem.ExpiredUtc, ExclusiveSummonInfos = exclusiveSummonInfos });
		}
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    /// <summary>
    /// Row data for one period: its expiry time and its filtered card entries.
    /// </summary>
    private class ExclusiveSummonTemp
    {
        public long ExpiredUtc;
        public List<ExclusiveSummonInfo> ExclusiveSummonInfos;
    }
}
