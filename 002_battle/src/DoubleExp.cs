/*
 * Keeps a countdown set to the user's double-experience expiry, refreshing it on every enable and
 * on each user update message.
 */
using pb.user;

public class DoubleExp : MonoBehaviourEx
{
	public Countdown Countdown;

	#region MonoBehavior functions

	private void Start()
	{
		RegisterProtocolEvent<S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);
	}
	
	protected override void OnEnabled()
	{
		OnUserUpdate(null);
	}

	#endregion

	#region private functions

	private void OnUserUpdate(pb.user.S_UPDATE msg)
	{
		Countdown.ExpiredUtc = Data.PlayerDataMgr.User.DoubleExpExpiredUtc;
	}

	#endregion
}
