// Stand-in replacement for MiniJSON (Json.Serialize / Json.Deserialize), written from this
// project's calls; the parsing and writing are handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long,
		/// other numbers double. Text that is not JSON gives null.
		/// </summary>
		public static object Deserialize( string _json )
		{
			if( null == _json )
				return null;
			try
			{
				using JsonDocument doc = JsonDocument.Parse( _json );
				return ToObject( doc.RootElement );
			}
			catch( JsonException )
			{
				return null;
			}
		}

		static object ToObject( JsonElement _e )
		{
			switch( _e.ValueKind )
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach( JsonProperty p in _e.EnumerateObject())
					dict[p.Name] = ToObject( p.Value );
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach( JsonElement item in _e.EnumerateArray())
					list.Add( ToObject( item ));
				return list;
			case JsonValueKind.Number:
				return _e.TryGetInt64( out long l ) ? (object)l : _e.GetDouble();
			case JsonValueKind.String:
				return _e.GetString();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		/// <summary>
		/// Dictionaries, lists, strings, bools and numbers are written as such; anything else
		/// (enums, obscured values) as the string of its ToString().
		/// </summary>
		public static string Serialize( object _obj )
		{
			using MemoryStream stream = new MemoryStream();
			using( Utf8JsonWriter writer = new Utf8JsonWriter( stream ))
			{
				Write( writer, _obj );
			}
			return Encoding.UTF8.GetString( stream.ToArray());
		}

		static void Write( Utf8JsonWriter _w, object _obj )
		{
			switch( _obj )
			{
			case null:
				_w.WriteNullValue();
				break;
			case string s:
				_w.WriteStringValue( s );
				break;
			case bool b:
				_w.WriteBooleanValue( b );
				break;
			case sbyte or byte or short or ushort or int or uint or long:
				_w.WriteNumberValue( Convert.ToInt64( _obj ));
				break;
			case ulong u:
				_w.WriteNumberValue( u );
				break;
			case float or double or decimal:
				_w.WriteNumberValue( Convert.ToDouble( _obj ));
				break;
			case IDictionary dict:
				_w.WriteStartObject();
				foreach( DictionaryEntry entry in dict )
				{
					_w.WritePropertyName( entry.Key.ToString());
					Write( _w, entry.Value );
				}
				_w.WriteEndObject();
				break;
			case IEnumerable list:
				_w.WriteStartArray();
				foreach( object item in list )
					Write( _w, item );
				_w.WriteEndArray();
				break;
			default:
				_w.WriteStringValue( _obj.ToString());
				break;
			}
		}
	}
}
