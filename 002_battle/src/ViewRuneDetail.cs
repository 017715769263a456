/*
 * Rune detail view that fills the base detail from the rune's data and adds the set-effect text
 * for the rune's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewRuneDetail : RuneDetail
{
    public Text RuneSetEffectDesc;

    public Button CloseBtn;

    public void Refresh(RuneInfo rune)
    {
        Refresh(rune.Data);

        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(rune.Data.Type);
    }
}
