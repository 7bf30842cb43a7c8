/*
 * Holds the builder slots, found by slotIdx rather than by list position, and saves them as a flat
 * string dictionary with keys suffixed by list index. Update ticks every slot each call. GetItem
 * creates a slot on demand. SetData merges loaded entries through SetItem, so a slot with a
 * matching slotIdx is replaced and the rest stay in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuilderManagement : InfoManagement
{
	private List<BuilderData> m_dataList = new List<BuilderData>();


	public BuilderManagement() : base( "builderData" )
	{

	}
	/// <summary>
	/// Counts only slots that have a type and are still in the start state; complete and reward
	/// slots are not counted.
	/// </summary>
	public int GetWorkerCount()
	{
		int count = 0 ;
		for( int i = 0 ; i < m_dataList.Count ; ++ i )
		{
			if( m_dataList[i].type == eBUILDER_TYPE.none )
			{
				continue;
			}
			if( m_dataList[i].state != eBUILDER_STATE.start )
			{
				continue;
			}
			count += 1 ;
		}
		return count;
	}

	public override void Init ()
	{
	}

	public void Update()
	{
		for( int i = 0 ; i < m_dataList.Count ; ++ i )
		{
			m_dataList[i].Update() ;
		}
	}

	public override Dictionary<string, object> GetData ()
	{
		m_jsonData.Clear() ;

		m_jsonData.Add( "version", version ) ;
		// count tells SetData how many index suffixes to read back; every value, enum names
		// included, is stored as a string.
		m_jsonData.Add( "count", m_dataList.Count.ToString() ) ;

		for( int i = 0 ; i < m_dataList.Count ; ++ i )
		{
			m_jsonData.Add( string.Format( "inven_slot_{0}", i ), m_dataList[i].slotIdx.ToString()) ;
			m_jsonData.Add( string.Format( "inven_type_{0}", i ), m_dataList[i].type.ToString()) ;
			m_jsonData.Add( string.Format( "inven_state_{0}", i ), m_dataList[i].state.ToString()) ;
			m_jsonData.Add( string.Format( "inven_level_{0}", i ), m_dataList[i].level.ToString()) ;
			m_jsonData.Add( string.Format( "inven_starttime_{0}", i ), m_dataList[i].startTime.ToString()) ;
		}
		return m_jsonData ;
	}

	public override void SetData (Dictionary<string, object> _data)
	{
		if( _data == null )
		{
			return ;
		}

		// A missing count gives 0 and nothing is loaded; the list is not cleared first, so loaded
		// slots are merged into whatever is already there.
		int count = Converter.Get<int>( _data, "count", 0 ) ;
		for( int i = 0 ; i < count ; ++ i )
		{
			BuilderData data = new BuilderData( i ) ;
			data.slotIdx = Converter.Get<int>( _data, string.Format( "inven_slot_{0}", i ), i ) ;
			data.type = Converter.Get<eBUILDER_TYPE>( _data, string.Format( "inven_type_{0}", i ), eBUILDER_TYPE.none ) ;
			data.state = Converter.Get<eBUILDER_STATE>( _data, string.Format( "inven_state_{0}", i ), eBUILDER_STATE.start ) ;
			// A missing level falls back to 0 here, while a freshly constructed BuilderData starts
			// at 1.
			data.level = Converter.Get<int>( _data, string.Format( "inven_level_{0}", i ), 0 ) ;
			data.startTime = Converter.Get<long>( _data, string.Format( "inven_starttime_{0}", i ), 0 ) ;

			SetItem( data );
		}
	}

	/// <summary>
	/// Replaces the entry with the same slotIdx in place, otherwise appends, so list order is
	/// insertion order, not slot order.
	/// </summary>
	public void SetItem( BuilderData _data )
	{
		for( int i = 0 ; i < m_dataList.Count ; ++ i )
		{
			if( m_dataList[i].slotIdx == _data.slotIdx )
			{
				m_dataList[ i ] = _data;
				return ;
			}
		}
		m_dataList.Add( _data );
	}

	/// <summary>
	/// Never returns null: an unknown index gets a new slot of type none that is added to the list
	/// and will therefore be saved too.
	/// </summary>
	public BuilderData GetItem( int _index )
	{
		for( int i = 0 ; i < m_dataList.Count ; ++ i )
		{
			if( m_dataList[i].slotIdx == _index )
			{
				return m_dataList[i];
			}
		}
		BuilderData newdata = new BuilderData(_index) ;
		m_dataList.Add( newdata );
		return newdata;
	}




	protected override void Read(ES2Reader reader)
	{
		base.Read(reader) ;
		
		// The whole slot set is one JSON string stored under "data", read after whatever the base
		// class reads.
		string data = reader.Read<string>("data") ;
		SetData( MiniJSON.Json.Deserialize(data) as Dictionary<string, object>) ;
	}
	
	protected override void Write(ES2Writer writer)
	{
		base.Write(writer) ;
		writer.Write<string>(MiniJSON.Json.Serialize(GetData()), "data" );
	}

}
