// Stand-in replacement for the CodeStage Anti-Cheat Toolkit's obscured types, written from this
// project's calls: the value is kept XOR-mixed with a random per-instance key, so it never sits in
// memory as written. Each converts implicitly to and from one plain type only.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		int m_key;
		int m_hidden;

		public ObscuredInt( int _value )
		{
			m_key = Random.Shared.Next();
			m_hidden = _value ^ m_key;
		}

		int getValue { get { return m_hidden ^ m_key; } }

		public static implicit operator ObscuredInt( int _value ) { return new ObscuredInt( _value ); }
		public static implicit operator int( ObscuredInt _value ) { return _value.getValue; }
		public static ObscuredInt operator ++( ObscuredInt _value ) { return new ObscuredInt( _value.getValue + 1 ); }
		public static bool operator ==( ObscuredInt a, ObscuredInt b ) { return a.getValue == b.getValue; }
		public static bool operator !=( ObscuredInt a, ObscuredInt b ) { return a.getValue != b.getValue; }

		public override bool Equals( object _obj ) { return _obj is ObscuredInt other && getValue == other.getValue; }
		public override int GetHashCode() { return getValue.GetHashCode(); }
		public override string ToString() { return getValue.ToString(); }
	}

	[Serializable]
	public struct ObscuredLong
	{
		long m_key;
		long m_hidden;

		public ObscuredLong( long _value )
		{
			m_key = Random.Shared.NextInt64();
			m_hidden = _value ^ m_key;
		}

		long getValue { get { return m_hidden ^ m_key; } }

		public static implicit operator ObscuredLong( long _value ) { return new ObscuredLong( _value ); }
		public static implicit operator long( ObscuredLong _value ) { return _value.getValue; }
		public static ObscuredLong operator ++( ObscuredLong _value ) { return new ObscuredLong( _value.getValue + 1 ); }

		public override string ToString() { return getValue.ToString(); }
	}

	/// <summary>
	/// The default value stands for null.
	/// </summary>
	[Serializable]
	public struct ObscuredString
	{
		char m_key;
		char[] m_hidden;

		public ObscuredString( string _value )
		{
			m_key = (char)Random.Shared.Next( 1, char.MaxValue );
			m_hidden = null == _value ? null : Mix( _value.ToCharArray(), m_key );
		}

		static char[] Mix( char[] _chars, char _key )
		{
			for( int i = 0 ; i < _chars.Length ; ++ i )
			{
				_chars[i] ^= _key;
			}
			return _chars;
		}

		string getValue { get { return null == m_hidden ? null : new string( Mix( (char[])m_hidden.Clone(), m_key )); } }

		public static implicit operator ObscuredString( string _value ) { return new ObscuredString( _value ); }
		public static implicit operator string( ObscuredString _value ) { return _value.getValue; }
	}
}
