// Stand-in replacement for MiniJSON (Json.Serialize / Json.Deserialize), written from this
// project's calls; the parsing and writing are handed on to System.Text.Json.
using System.Collections.Generic;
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

		public static string Serialize( object _obj )
		{
			return JsonSerializer.Serialize( _obj );
		}
	}
}
