/*
 * A scroll list row showing one help entry's title; a click passes that entry to the callback set
 * through ClickCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class HelpBar : ScrollCell
{
    public Text Title;
    public Button BarBtn;

    private Callback<Help> mClickCallback;
    private Help mDbcHelp;

    public Callback<Help> ClickCallback { set { mClickCallback = value; } }

    void Start()
    {
        BarBtn.onClick.AddListener(OnBarClick);
    }

    public void Refresh(Help dbcHelp)
    {
        mDbcHelp = dbcHelp;
        Title.text = DbcManager.GetGlobalText(mDbcHelp.name_lang_id);
    }

    private void OnBarClick()
    {
        // If Refresh hasn't run before a click, the callback receives null.
        if (mClickCallback != null) mClickCallback(mDbcHelp);
    }
}
