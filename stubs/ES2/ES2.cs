// Stand-in replacement for Easy Save 2 (ES2, ES2Writer, ES2Reader), written from this project's
// calls. A save file is a JSON object of tag -> value. A path may carry
// "?encrypt=true&password=...": the file is then AES-encrypted with a key derived from the password
// (PBKDF2), stored as salt, IV and cipher text. Relative paths lie under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	public static bool Exists( string _path )
	{
		return File.Exists( ES2File.Parse( _path ).path );
	}
}

/// <summary>
/// The file part of an ES2 path and its encryption settings.
/// </summary>
class ES2File
{
	const int SALT_SIZE = 16;
	const int IV_SIZE = 16;
	const int ITERATIONS = 10000;

	public string path;
	public string password;	// null: not encrypted

	public static ES2File Parse( string _path )
	{
		ES2File file = new ES2File();
		int query = _path.IndexOf( '?' );
		file.path = Path.Combine( Application.persistentDataPath, query < 0 ? _path : _path.Substring( 0, query ));
		if( query < 0 )
			return file;

		bool encrypt = false;
		string password = "";
		foreach( string pair in _path.Substring( query + 1 ).Split( '&' ))
		{
			int eq = pair.IndexOf( '=' );
			string key = eq < 0 ? pair : pair.Substring( 0, eq );
			string value = eq < 0 ? "" : Uri.UnescapeDataString( pair.Substring( eq + 1 ));
			if( key == "encrypt" )
				encrypt = value == "true";
			else if( key == "password" )
				password = value;
		}
		file.password = encrypt ? password : null;
		return file;
	}

	static byte[] DeriveKey( string _password, byte[] _salt )
	{
		return Rfc2898DeriveBytes.Pbkdf2( _password, _salt, ITERATIONS, HashAlgorithmName.SHA256, 32 );
	}

	/// <summary>
	/// Throws when the file is damaged or the password is wrong.
	/// </summary>
	public JsonObject Load()
	{
		byte[] bytes = File.ReadAllBytes( path );
		if( null != password )
		{
			byte[] salt = bytes[..SALT_SIZE];
			using Aes aes = Aes.Create();
			aes.Key = DeriveKey( password, salt );
			bytes = aes.DecryptCbc( bytes.AsSpan( SALT_SIZE + IV_SIZE ), bytes.AsSpan( SALT_SIZE, IV_SIZE ));
		}
		return JsonNode.Parse( bytes ).AsObject();
	}

	public void Store( JsonObject _data )
	{
		byte[] bytes = Encoding.UTF8.GetBytes( _data.ToJsonString());
		if( null != password )
		{
			byte[] salt = RandomNumberGenerator.GetBytes( SALT_SIZE );
			using Aes aes = Aes.Create();
			aes.Key = DeriveKey( password, salt );
			aes.GenerateIV();
			bytes = [.. salt, .. aes.IV, .. aes.EncryptCbc( bytes, aes.IV )];
		}
		Directory.CreateDirectory( Path.GetDirectoryName( Path.GetFullPath( path )));
		File.WriteAllBytes( path, bytes );
	}
}

/// <summary>
/// Collects tagged values; Save writes them as the whole file, replacing what was there.
/// </summary>
public class ES2Writer : IDisposable
{
	ES2File m_file;
	JsonObject m_data = new JsonObject();

	public static ES2Writer Create( string _path )
	{
		return new ES2Writer { m_file = ES2File.Parse( _path ) };
	}

	public void Write<T>( T _value, string _tag )
	{
		m_data[_tag] = JsonSerializer.SerializeToNode( _value );
	}

	/// <summary>
	/// The flag is accepted for the callers' sake and changes nothing here.
	/// </summary>
	public void Save( bool _checkForOverwrite )
	{
		m_file.Store( m_data );
	}

	public void Dispose()
	{
	}
}

/// <summary>
/// Reads the whole file on Create, so a wrong password or damaged file throws there.
/// </summary>
public class ES2Reader : IDisposable
{
	JsonObject m_data;

	public static ES2Reader Create( string _path )
	{
		return new ES2Reader { m_data = ES2File.Parse( _path ).Load() };
	}

	/// <summary>
	/// A missing tag throws KeyNotFoundException.
	/// </summary>
	public T Read<T>( string _tag )
	{
		if( !m_data.TryGetPropertyValue( _tag, out JsonNode node ))
			throw new KeyNotFoundException( "ES2: no tag " + _tag );
		return node.Deserialize<T>();
	}

	public void Dispose()
	{
	}
}
