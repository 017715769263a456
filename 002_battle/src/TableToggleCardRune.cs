/*
 * Shows the rune tab's new mark every frame while any rune is flagged as new.
 */
using static Data;
using System;
using UnityEngine;

public class TableToggleCardRune : TableToggle
{
    public GameObject RuneNewMark;
    void Update()
    {
        RuneNewMark.SetActive(0 != PlayerDataMgr.User.RuneId2New.Count);
    }
}
