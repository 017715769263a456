/*
 * Rune detail view. Refresh shows a rune's data through the base class's Refresh and adds a
 * set-effect description. The close button calls a callback that the owner sets through
 * CloseCallback.
 */
using UnityEngine;
using garravex;
using common;
using pb;
using UnityEngine.UI;

public class PlayerEngravedRuneDetail : RuneDetail
{
    public Text RuneSetEffectDesc;

    public Button CloseBtn;

    private Callback mCloseCallback;

    void Start()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    public void Refresh(pb.common.Rune pbRune)
    {
        Refresh(pbRune.data);
        RuneSetEffectDesc.text = Logic.GetRuneDescWithColon(pbRune.data.type);
    }

    /// <summary>
    /// Write-only; the owner supplies what closing does.
    /// </summary>
    public Callback CloseCallback
    {
        set
        {
            mCloseCallback = value;
        }
    }

    void OnCloseClick()
    {
        mCloseCallback();
    }
}
