/*
 * Plays an NPC conversation one line at a time. OnOpen loads the dialog rows for an id, and each
 * Next click pops the front row. The row's speaker name and avatar prefab are shown on the left or
 * right side, the avatar's face is set for the row's emotion, and the line's text is shown. When
 * the queue is empty, the next click closes the panel. Only one avatar exists at a time, because
 * the previous one is destroyed before the next is built.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using System.Collections.Generic;

public class PanelNpcDialog : PanelNormal
{
    public RectTransform LeftAvatarParent;

    public RectTransform RightAvatarParent;

    public Text LeftName;

    public Text RightName;

    public Text Content;

    public Button NextBtn;

    /// <summary>
    /// Avatar of the current speaker; it is destroyed and replaced on each line.
    /// </summary>
    private GameObject mNpcAvatar;

    /// <summary>
    /// Lines still to show, consumed from the front.
    /// </summary>
    private List<NpcDialog> mList;

    protected override void OnStart ()
    {
        NextBtn.onClick.AddListener(OnNextClick);
        InvokeArgs<int>(OnOpen);
	}

    private void OnOpen(int dialogId)
    {
        NpcDialog[] array = DbcManager.GetNpcDialog(dialogId);
        mList = new List<NpcDialog>(array);
        // The first row returned for the dialog id is dropped and never shown, so 4 rows display 3
        // lines; at least one row is expected.
        mList.RemoveAt(0);
        // Shows the first remaining line right away, or closes the panel if none remain.
        OnNextClick();
    }

    private GameObject BuildLeftAvatar(string prefabName)
    {
        Object originPrefab = ResourceManager.Load("Prefab/Npc", prefabName);
        GameObject go = Instantiate(originPrefab) as GameObject;
        RectTransform rt = go.transform as RectTransform;
        rt.SetParent(LeftAvatarParent);
        rt.localScale = Vector3.one;
        // Anchors, pivot and offset all sit at (0,0), so the avatar's bottom-left corner lands on
        // the parent's bottom-left corner.
        rt.anchoredPosition = rt.pivot = rt.anchorMin = rt.anchorMax = Vector2.zero;
        return go;
    }

    private GameObject BuildRightAvatar(string prefabName)
    {
        Object originPrefab = ResourceManager.Load("Prefab/Npc", prefabName);
        GameObject go = Instantiate(originPrefab) as GameObject;
        RectTransform rt = go.transform as RectTransform;
        rt.SetParent(RightAvatarParent);
        rt.localScale = Vector3.one;
        rt.anchoredPosition = rt.pivot = rt.anchorMin = rt.anchorMax = Vector2.zero;
        return go;
    }

    /// <summary>
    /// Linear search of the NPC's face list for the first entry with the requested emotion; if none
    /// matches, string.Empty is passed on to the avatar.
    /// </summary>
    private string GetFace(DialogNpc dbcDialogNpc, DialogEmotionType type)
    {
        for (int i = 0; i < dbcDialogNpc.face.Length; i++)
        {
            if (type == dbcDialogNpc.face[i].emotion)
            {
                return dbcDialogNpc.face[i].face_icon;
            }
        }
        return string.Empty;
    }

	private void ShowNext() 
	{
        if (null != mNpcAvatar)
        {
            Destroy(mNpcAvatar);
            mNpcAvatar = null;
        }

        // Takes the front row; the list must not be empty, which OnNextClick checks before
        // calling.
        NpcDialog dbcNpcDialog = mList[0];
        mList.RemoveAt(0);
        DialogNpc dbcDialogNpc = DbcManager.GetDialogNpc(dbcNpcDialog.npc_id);
        if (dbcNpcDialog.is_left)
        {
            // Only the speaking side's name plate, the Text's parent, stays visible.
            LeftName.transform.parent.gameObject.SetActive(true);
            RightName.transform.parent.gameObject.SetActive(false);
            LeftName.text = DbcManager.GetGlobalText(dbcDialogNpc.name_lang_id);
            mNpcAvatar = BuildLeftAvatar(dbcDialogNpc.image);
        }
        else
        {
            LeftName.transform.parent.gameObject.SetActive(false);
            RightName.transform.parent.gameObject.SetActive(true);
            RightName.text = DbcManager.GetGlobalText(dbcDialogNpc.name_lang_id);
            mNpcAvatar = BuildRightAvatar(dbcDialogNpc.image);
        }

        mNpcAvatar.GetComponent<NpcAvatar>().Set(GetFace(dbcDialogNpc, dbcNpcDialog.emotion));
        Content.text = DbcManager.GetGlobalText(dbcNpcDialog.content_lang_id);
    }

    private void OnNextClick()
    {
        if (mList.Count > 0)
        {
            ShowNext();
        }
        else
        {
            GameUI.Close(DbcPanel.id);
        }
    }
}
