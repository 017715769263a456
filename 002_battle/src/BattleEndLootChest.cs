/*
 * Plays the loot chest effects: ShowChest turns the show effect on and plays a sound. OpenChest
 * turns the open effect on and removes the show effect a frame later.
 */
using garravex;
using System.Collections;
using UnityEngine;
using static Data;

public class BattleEndLootChest : MonoBehaviour
{
    public GameObject ChestShowEffect;
    public GameObject ChestOpenEffect;

    /// <summary>
    /// Waiting until the end of the frame keeps the show effect visible for the frame in which the
    /// open effect appears.
    /// </summary>
    private IEnumerator HideShowEffect()
    {
        yield return new WaitForEndOfFrame();
        ChestShowEffect.SetActive(false);
    }

    public void ShowChest()
    {
        ChestShowEffect.SetActive(true);
        ChestOpenEffect.SetActive(false);

        SeManager.Play(BattleDataMgr.Config.SeResultChestShow);  // 通关奖励弹出音效
    }

    public void OpenChest()
    {
        ChestOpenEffect.SetActive(true);
        StartCoroutine(HideShowEffect());
    }
}
