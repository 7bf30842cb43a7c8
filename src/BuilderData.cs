/*
 * Tracks one builder slot's timed job. Elapsed seconds since startTime are subtracted from a
 * duration that depends on the type. Update moves the state from start to complete, and for house
 * only, on to reward after a second full duration.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class BuilderData
{
	public ObscuredInt slotIdx;
	public eBUILDER_TYPE type;
	public ObscuredInt level = 1;
	public eBUILDER_STATE state = eBUILDER_STATE.start;
	public ObscuredLong startTime = 0;

	public BuilderData( int _slotIdx )
	{
		slotIdx = _slotIdx ;
	}

	public long GetReaminTime()
	{
		// Ticks are 100 ns units, so dividing by TicksPerSecond gives whole elapsed seconds; a
		// wood job started 600 s ago has 1800 - 600 = 1200 s left.
		return getMaxCompleteTime - (int)((System.DateTime.Now.Ticks - startTime)/System.TimeSpan.TicksPerSecond);
	}

	public long getMaxCompleteTime
	{
		get
		{
			switch( type )
			{
			case eBUILDER_TYPE.house:
				return 10800;
			case eBUILDER_TYPE.stone:
			case eBUILDER_TYPE.wood:
				return 1800;
			}
			return 0;
		}
	}

	public void Update()
	{
		if( type == eBUILDER_TYPE.none )
		{
			return ;
		}

		if( state == eBUILDER_STATE.start )
		{
			long remainTime = GetReaminTime() ;
			if( remainTime <= 0 )
			{
				if( type == eBUILDER_TYPE.house )
				{
					// Restarting the clock makes a house wait another 10800 s in complete before
					// it reaches reward.
					startTime = System.DateTime.Now.Ticks ;
				}
				state = eBUILDER_STATE.complete;
			}
			return ;
		}
		
		if( state == eBUILDER_STATE.complete )
		{
			if( type == eBUILDER_TYPE.house )
			{
				long remainTime = GetReaminTime() ;
				if( remainTime <= 0 )
				{
					state = eBUILDER_STATE.reward ;
				}
			}
		}
	}
}
