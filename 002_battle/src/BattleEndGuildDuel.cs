/*
 * Shows both guild and player names after a guild duel and one result bar per round. It forwards
 * Begin, Stop and IsStop to the two bars so its owner can drive them together.
 */
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndGuildDuel : MonoBehaviour
{
	public Text UserGuildName;
	public Text UserName;
	public Text RivalGuildName;
	public Text RivalName;
	public GuildDuelResultRoundBar GuildDuelResultRoundBarRound1;
	public GuildDuelResultRoundBar GuildDuelResultRoundBarRound2;

    void Start()
    {
        GuildDuelResult guildDuelResult = BattleDataMgr.Settlement.GuildDuelResult;

        UserGuildName.text = PlayerDataMgr.User.GuildInfo.Name;
        UserName.text = PlayerDataMgr.User.Name;
        RivalGuildName.text = guildDuelResult.OpponentGuildName;
        RivalName.text = guildDuelResult.RivalName;
        GuildDuelResultRoundBarRound1.Refresh(guildDuelResult.Round1Result);
        GuildDuelResultRoundBarRound2.Refresh(guildDuelResult.Round2Result);
    }

    public bool IsStop()
    {
		// Reports done only when both round bars have stopped.
		return GuildDuelResultRoundBarRound1.IsStop() && GuildDuelResultRoundBarRound2.IsStop();
    }

    public void Stop()
    {
        GuildDuelResultRoundBarRound1.Stop();
        GuildDuelResultRoundBarRound2.Stop();
    }

    /// <summary>
    /// Both bars start together; Start has already filled them with their round results.
    /// </summary>
    public void Begin()
    {
        GuildDuelResultRoundBarRound1.Begin();
        GuildDuelResultRoundBarRound2.Begin();
    }
}
