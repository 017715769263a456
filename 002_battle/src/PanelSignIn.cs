/*
 * Daily sign-in popup. It shows the title and the days until reset, marks the player as signed in,
 * and lays out one SignInSlot per sign-in table entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using pb;

public class PanelSignIn : PanelPopupLarge
{
    public Text PanelName;
    public Text ResetInstruction;
    public RectTransform SignInSlotParent;
    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        // Divides the seconds until reset by 86400 and truncates the result; 200000 seconds left
        // gives 2 days.
        int remainDay = (int)(Data.PlayerDataMgr.User.SignIn.ResetUtc - Data.PlayerDataMgr.GetUtcNow()) / 86400;
        ResetInstruction.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_reset_after_some_day), remainDay);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The old flag is kept before it is set to true, so the slots are drawn with the state
        // from before this opening.
        bool signedIn = Data.PlayerDataMgr.User.SignIn.SignedIn;
        Data.PlayerDataMgr.User.SignIn.SignedIn = true;

        Vector3 localScale = Vector3.one;
        UnityEngine.Object prefab = ResourceManager.Load("Prefab/City/SignIn", "SignInSlot");
        for (int i = 0; i < DbcManager.SignIn.Count; ++i)
        {
            GameObject signInSlotObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            signInSlotObj.transform.SetParent(SignInSlotParent);
            signInSlotObj.transform.localScale = localScale;
            signInSlotObj.GetComponent<SignInSlot>().Refresh(signedIn, DbcManager.SignIn[i]);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
