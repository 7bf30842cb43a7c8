/*
 * Keeps the player's currencies, score, experience and stat points in obscured fields and saves
 * them as one JSON string. Level is not stored. SetExp rebuilds level, progress and the next
 * threshold from total exp, so Init and SetData both go through it. Setters clamp negatives to
 * zero, and the Add methods route through them. Free stat points are level + 3 minus the three
 * spent stats.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameDataManagement : InfoManagement
{
	ObscuredLong m_gold;
	ObscuredLong m_cash;
	ObscuredLong m_score;
	ObscuredLong m_bestscore;
	ObscuredLong m_exp;

	public ObscuredLong stat_attack;
	public ObscuredLong stat_defence;
	public ObscuredLong stat_hp;
	public ObscuredInt randomhp;

	public GameDataManagement() : base( "gamedata" )
	{

	}

	public int getRandomHp
	{
		get
		{
			// Zero or negative randomhp is reported as 1, so callers get at least 1.
			if( randomhp <= 0 )
			{
				return 1;
			}
			return randomhp;
		}
	}

	public int getNeedRandomHp
	{
		get
		{
			// Reads the raw field rather than getRandomHp, so randomhp 3 gives 300 and 0 gives 0.
			return randomhp * 100;
		}
	}

	public bool IsRandomHpEnable()
	{
		// Compares the clamped value with the level; randomhp 2 at level 5 returns true.
		return getRandomHp < getLevel;
	}

	public override Dictionary<string, object> GetData ()
	{
		m_jsonData.Clear() ;

		m_jsonData.Add( "version", version ) ;
		m_jsonData.Add( "gold", getGold.ToString() ) ;
		m_jsonData.Add( "cash", getCash.ToString() ) ;
		m_jsonData.Add( "score", getScore.ToString() ) ;
		m_jsonData.Add( "bestscore", m_bestscore.ToString() ) ;
		m_jsonData.Add( "exp", m_exp.ToString() ) ;
		m_jsonData.Add( "stat_attack", stat_attack.ToString() ) ;
		m_jsonData.Add( "stat_defence", stat_defence.ToString() ) ;
		m_jsonData.Add( "stat_hp", stat_hp.ToString() ) ;
		m_jsonData.Add( "randomhp", randomhp.ToString() ) ;

		return m_jsonData ;
	}

	public override void SetData (Dictionary<string, object> _data)
	{
		if( _data == null )
		{
			return ;
		}

		// Missing keys fall back to the same starting values Init uses: 100 gold, 5 cash, zero
		// score and exp, and 1 for each stat.
		SetGold( Converter.Get<long>( _data, "gold", 100 )) ;
		SetCash( Converter.Get<long>( _data, "cash", 5 )) ;
		SetScore( Converter.Get<long>( _data, "score", 0 )) ;
		SetBestScore( Converter.Get<long>( _data, "bestscore", 0 )) ;
		// Exp goes through SetExp so that level, current exp and max exp are recomputed from it.
		SetExp( Converter.Get<long>( _data, "exp", 0 )) ;
		stat_attack = Converter.Get<long>( _data, "stat_attack", 1 ) ;
		stat_defence = Converter.Get<long>( _data, "stat_defence", 1 ) ;
		stat_hp = Converter.Get<long>( _data, "stat_hp", 1 ) ;
		randomhp = Converter.Get<int>( _data, "randomhp", 1 ) ;
	}

	
	protected override void Read(ES2Reader reader)
	{
		base.Read(reader) ;
		string data = reader.Read<string>("data") ;
		SetData( MiniJSON.Json.Deserialize(data) as Dictionary<string, object>) ;
	}
	
	protected override void Write(ES2Writer writer)
	{
		base.Write(writer) ;
		writer.Write<string>(MiniJSON.Json.Serialize(GetData()), "data" );
	}

	public override void Init ()
	{
		// SetExp(0) below leaves level 1 with maxExp 10.
		base.Init() ;

		SetGold(100 );
		SetCash( 5 );
		SetScore( 0 );
		SetBestScore( 0 );
		SetExp( 0 );
		stat_attack = 1;
		stat_defence = 1;
		stat_hp = 1;
		randomhp = 1;
	}

	public long GetHaveStat()
	{
		// With the starting stats 1, 1 and 1 at level 1, the total is 4 and 4 - 3 = 1 point
		// remains.
		long usedStat = getAttack + getDefence + getHp ;
		return getTotalStat - usedStat ;
	}

	public long getTotalStat
	{
		get
		{
			return getLevel + 3;
		}
	}

	public long getAttack
	{
		get
		{
			return stat_attack;
		}
	}

	public long getDefence
	{
		get
		{
			return stat_defence;
		}
	}

	public long getHp
	{
		get
		{
			return stat_hp;
		}
	}

	#region EXP
	ObscuredLong m_curExp;
	ObscuredLong m_maxExp;
	ObscuredInt m_level;

	/// <summary>
	/// Level n needs n * 10 exp, consumed level by level. For 35: level 1 takes 10, leaving 25 and
	/// level 2; level 2 takes 20, leaving 5 and level 3; 5 &lt; 30 stops, giving level 3, curExp 5,
	/// maxExp 30.
	/// </summary>
	public void SetExp( long _exp )
	{
		m_exp = _exp;

		m_level = 1 ;
		m_curExp = m_exp ;
		m_maxExp = m_level * 10 ;
		while( m_curExp > 0 )
		{
			m_maxExp = m_level * 10;
			if( m_curExp < m_maxExp )
			{
				break;
			}
			m_level += 1;
			m_curExp -= m_maxExp;
		}

	}

	public long getExp
	{
		get
		{
			return m_exp;
		}
	}


	public long getCurExp
	{
		get
		{
			return m_curExp;
		}
	}

	public long getMaxExp
	{
		get
		{
			// Before SetExp runs, m_maxExp is 0; returning 1 then keeps the value usable as a
			// divisor.
			if( m_maxExp <= 0 )
			{
				return 1;
			}
			return m_maxExp;
		}
	}

	public int getLevel
	{
		get
		{
			return m_level;
		}
	}
	#endregion

	public long getGold
	{
		get
		{
			return m_gold;
		}
	}

	public void SetGold( long _gold )
	{
		// Negative results clamp to 0, so AddGold with a large negative amount bottoms out at
		// zero.
		m_gold = _gold ;
		if( m_gold < 0 )
		{
			m_gold = 0 ;
		}
	}
	public void AddGold( long _gold )
	{
		SetGold( m_gold + _gold );
	}

	public long getScore
	{
		get
		{
			return m_score;
		}
	}

	public void SetScore( long _value )
	{
		m_score = _value ;
		if( m_score < 0 )
		{
			m_score = 0 ;
		}
	}
	public void AddScore( long _value )
	{
		SetScore( m_score + _value );
	}


	public long getBestScore
	{
		get
		{
			return m_bestscore;
		}
	}

	public void SetBestScore( long _value )
	{
		m_bestscore = _value ;
		if( m_bestscore < 0 )
		{
			m_bestscore = 0 ;
		}
	}


	public long getCash
	{
		get
		{
			return m_cash;
		}
	}

	public void SetCash( long _value )
	{
		m_cash = _value ;
		if( m_cash < 0 )
		{
			m_cash = 0 ;
		}
	}
	public void AddCash( long _value )
	{
		SetCash( m_cash + _value );
	}
}
