/*
 * Procedure that asks the server to reroll the prefix of a loose bag rune, identified only by its
 * rune id. A successful reply moves the manager to the transform animation with the server's old
 * and new prefixes. A failure shows an alert for missing gold, missing stone or an unknown error,
 * then switches the manager to no procedure.
 */
using UnityEngine;
using static Data;
using pb;

public class RunePrefixProcedureBagRuneWaitTransform : RunePrefixProcedure
{
    readonly MixedRuneInfo mRuneInfo;

    public RunePrefixProcedureBagRuneWaitTransform(TableRunePrefixTransform manager, MixedRuneInfo runeInfo)
        : base(manager)
    {
        mRuneInfo = runeInfo;
    }

    protected override void OnStart()
    {
        // The handler is registered before sending, so a reply that arrives quickly is still
        // handled.
        RegisterProtocolEvent<rune.S_TRANSFORM_PREFIX>(OPCODE.RUNE_S_TRANSFORM_PREFIX, OnBagRunePrefixTransform);

        Session.SendMessage(OPCODE.RUNE_C_TRANSFORM_PREFIX, new rune.C_TRANSFORM_PREFIX{ rune_id = mRuneInfo.RuneId});
    }

    protected override void OnUpdate()
    {
    }

	protected override void OnEnd()
    {
    }

    void OnBagRunePrefixTransform(rune.S_TRANSFORM_PREFIX msg)
    {
        if (msg.error_code == rune.S_TRANSFORM_PREFIX.ERROR_CODE.OK)
        {
            mManager.SwitchProcedure(new RunePrefixProcedureTransform(mManager, msg.old_prefix.prefix, msg.new_prefix.prefix));
        }
        else
        {
            // Any code other than the two shortage codes falls through to the generic alert and is
            // logged with its value.
            switch (msg.error_code)
            {
                case rune.S_TRANSFORM_PREFIX.ERROR_CODE.NOT_ENOUGH_GOLD:
                    {
                        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    } break;
                case rune.S_TRANSFORM_PREFIX.ERROR_CODE.NO_STONE:
                    {
                        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_prefix_stone_not_enough));
                    } break;
                default:
                    {
                        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                        Debugger.LogError("背包符文前缀洗炼失败，错误码：" + msg.error_code);
                    } break;
            }
            // After the error alert the manager drops this procedure by switching to null.
            mManager.SwitchProcedure(null);
        }
    }
}
