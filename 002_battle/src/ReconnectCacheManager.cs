/*
 * Keeps numbered copies of sent messages whose opcode is above a threshold, and counts received
 * messages above that same threshold.
 */
using System.Collections.Generic;
using pb;

public class ReconnectCacheManager
{
	public class CacheData
	{
		public int Number;

		public OPCODE Opcode;

		public byte[] Data;
	}

	private int mSendNumber;

	public int RecvNumber;

	private OPCODE mOpcodeRecordAfter;

	private List<ReconnectCacheManager.CacheData> mDataList = new List<ReconnectCacheManager.CacheData>();

	public ReconnectCacheManager(OPCODE opcodeRecordAfter)
	{
		this.mOpcodeRecordAfter = opcodeRecordAfter;
	}

	public void OnRecv(OPCODE opcode)
	{
		if (opcode <= this.mOpcodeRecordAfter)
		{
			return;
		}
		this.RecvNumber++;
	}

	public void Add(OPCODE opcode, byte[] data)
	{
		if (opcode <= this.mOpcodeRecordAfter)
		{
			return;
		}
		this.mSendNumber++;
		this.mDataList.Add(new ReconnectCacheManager.CacheData
		{
			Number = this.mSendNumber,
			Opcode = opcode,
			Data = data
		});
	}

	/// <summary>
	/// Drops the entries acknowledged up to recvNumber: with cached numbers 1 to 5, Remove(3)
	/// leaves 4 and 5.
	/// </summary>
	public void Remove(int recvNumber)
	{
		while (this.mDataList.Count > 0)
		{
			if (this.mDataList[0].Number > recvNumber)
			{
				break;
			}
			this.mDataList.RemoveAt(0);
		}
	}

	/// <summary>
	/// Renumbers the kept entries from 1 and zeroes the receive count, so in the example above,
	/// entries 4 and 5 become 1 and 2.
	/// </summary>
	public void ResetNumber()
	{
		this.mSendNumber = 0;
		this.RecvNumber = 0;
		for (int i = 0; i < this.mDataList.Count; i++)
		{
			this.mSendNumber++;
			this.mDataList[i].Number = this.mSendNumber;
		}
	}

	public List<ReconnectCacheManager.CacheData> GetDataList()
	{
		// Returns the live list, not a copy; Clear later swaps in a new list, which leaves this
		// reference on the old one.
		return this.mDataList;
	}

	public void Clear()
	{
		this.mSendNumber = 0;
		this.RecvNumber = 0;
		this.mDataList = new List<ReconnectCacheManager.CacheData>();
	}
}
