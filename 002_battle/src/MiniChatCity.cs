/*
 * City variant of the mini chat; it adds no start-up behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniChatCity : MiniChat
{
    protected override void OnStart()
    {}
}
