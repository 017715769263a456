/*
 * Shows the body of one help entry. Plain entries render all their sections as text. Buff entries
 * render all but the last two sections as text and use those last two section ids for the debuff
 * and buff headings. Buff entries also fill two lists with one BuffHelpBar row for each debuff and
 * buff type. The collapse button only invokes the callback set through ReturnCallback.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using commdef;

public class HelpContent : MonoBehaviour
{
    public Text Title;
    public ScrollRect ContentScroll;
    public Text Content;
    public Text DebuffTitle;
    public RectTransform DebuffParent;
    public Text BuffTitle;
    public RectTransform BuffParent;
    public Button CollapseBtn;
    public Text CollapseBtnName;

    private Callback mReturnCallback;

    public Callback ReturnCallback { set { mReturnCallback = value; } }

    void Start()
    {
        CollapseBtnName.text = DbcManager.GetUIText(UIText.btn_return);
        CollapseBtn.onClick.AddListener(OnCollapseClick);
    }

    public void Refresh(Help dbcHelp)
    {
        Title.text = DbcManager.GetGlobalText(dbcHelp.name_lang_id);
        // Buff entries need at least two section ids, since the last two are indexed directly;
        // with fewer, the index goes out of range.
        if (dbcHelp.is_buff)
        {
            DebuffTitle.gameObject.SetActive(true);
            BuffTitle.gameObject.SetActive(true);
            DebuffParent.gameObject.SetActive(true);
            BuffParent.gameObject.SetActive(true);
            // The count passed is Length - 2, versus the full Length for plain entries; the last
            // two ids are read below for the headings.
            StringBuilder sb = common.Logic.BuildHelpContent(dbcHelp.section, dbcHelp.section.Length - 2);
            if (sb.Length > 0)
            {
                Content.gameObject.SetActive(true);
                Content.text = sb.ToString();
            }
            else
            {
                Content.gameObject.SetActive(false);
            }
            NameDescription dbcNameDesc2 = DbcManager.GetHelpContent(dbcHelp.section[dbcHelp.section.Length - 2]);
            string debuffContent;
            // The debuff heading gets a leading newline only when text comes before it.
            if (sb.Length > 0)
                debuffContent = "\n" + UIUtility.EncodeColor(118, 160, 184, "<size=26>" + DbcManager.GetGlobalText(dbcNameDesc2.name_lang_id) + "</size>");
            else
                debuffContent = UIUtility.EncodeColor(118, 160, 184, "<size=26>" + DbcManager.GetGlobalText(dbcNameDesc2.name_lang_id) + "</size>");
            string debuff_desc = DbcManager.GetGlobalText(dbcNameDesc2.desc_lang_id);
            if (!string.IsNullOrEmpty(debuff_desc))
                debuffContent += UIUtility.EncodeColor(140, 156, 172, "<size=24>" + debuff_desc + "</size>");
            DebuffTitle.text = debuffContent;
            NameDescription dbcNameDesc3 = DbcManager.GetHelpContent(dbcHelp.section[dbcHelp.section.Length - 1]);
            // The buff heading always starts with a newline, unlike the debuff heading.
            debuffContent = "\n" + UIUtility.EncodeColor(118, 160, 184, "<size=26>" + DbcManager.GetGlobalText(dbcNameDesc3.name_lang_id) + "</size>");
            // This description is the record's description field as stored, not looked up through
            // GetGlobalText as the debuff one is.
            if (!string.IsNullOrEmpty(dbcNameDesc3.description))
                debuffContent += UIUtility.EncodeColor(140, 156, 172, "<size=24>" + dbcNameDesc3.description + "</size>");
            BuffTitle.text = debuffContent;
            Vector3 one = Vector3.one;
            // One prefab is loaded here and instantiated for every row in both lists.
            Object objBuffHelpBar = ResourceManager.Load("Prefab/City/Setting", "BuffHelpBar");
            // Every type from the first value up to, but not including, the LAST marker becomes a
            // row, so new types only need to go before that marker. Rows from an earlier Refresh
            // are removed first.
            foreach (Transform child in DebuffParent) Object.Destroy(child.gameObject);
            foreach (Transform child in BuffParent) Object.Destroy(child.gameObject);
            for (BUFF_TYPE i = BUFF_TYPE.DEBUFF_ATTACK; i < BUFF_TYPE.DEBUFF_MAX; ++i)
            {
                GameObject barBuffHelpBar = Object.Instantiate(objBuffHelpBar) as GameObject;
                barBuffHelpBar.transform.SetParent(DebuffParent);
                // Scale is reset to one after parenting, so the row keeps its prefab size under
                // the list's transform.
                barBuffHelpBar.transform.localScale = one;
                barBuffHelpBar.GetComponent<BuffHelpBar>().Refresh(i);
            }
            for (BUFF_TYPE i = BUFF_TYPE.BUFF_ATTACK; i < BUFF_TYPE.BUFF_MAX; ++i)
            {
                GameObject barBuffHelpBar = Object.Instantiate(objBuffHelpBar) as GameObject;
                barBuffHelpBar.transform.SetParent(BuffParent);
                barBuffHelpBar.transform.localScale = one;
                barBuffHelpBar.GetComponent<BuffHelpBar>().Refresh(i);
            }
        }
        else
        {
            // Plain entries turn Content back on, since an earlier buff entry may have hidden it,
            // and hide the buff widgets.
            Content.gameObject.SetActive(true);
            DebuffTitle.gameObject.SetActive(false);
            BuffTitle.gameObject.SetActive(false);
            DebuffParent.gameObject.SetActive(false);
            BuffParent.gameObject.SetActive(false);
            StringBuilder sb = common.Logic.BuildHelpContent(dbcHelp.section, dbcHelp.section.Length);
            Content.text = sb.ToString();
        }
    }

    private void OnCollapseClick()
    {
        if (mReturnCallback != null) mReturnCallback();
    }
}
