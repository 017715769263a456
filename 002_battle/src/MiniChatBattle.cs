/*
 * Gives the battle mini chat its own Canvas, sorted from the start order configured for the
 * battle_mini_chat layer, and a GraphicRaycaster so it receives pointer events on that canvas.
 */
using UnityEngine;

public class MiniChatBattle : MiniChat
{
    protected override void OnStart()
    {
        int order;
        // If the layer has no entry, TryGetValue leaves order at 0.
        GameConfig.SortingLayer2OrderStart.TryGetValue(SortingLayer.battle_mini_chat, out order);
        var canvas = gameObject.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = order;
        gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
    }
}
