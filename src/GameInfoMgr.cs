/*
 * Singleton that owns the three data managers, registered in a fixed order in the constructor, and
 * sends Load and Save to each one. GetData nests each manager's dictionary under its file name,
 * serializes the result to JSON, AES-encrypts it with a fixed key and Base64-encodes it. SetData
 * reverses those steps. CheckLoad loads only while isLoad is false.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameInfoMgr : XcSingleton<GameInfoMgr>
{
	public bool isLoad = false ;

	#region Member Variable

	/// <summary>
	/// Its UTF-8 bytes become the AES key, so the string must encode to 16, 24 or 32 bytes.
	/// </summary>
	private ObscuredString aesKey = "YOUR_AES_KEY_16B" ;
	
	private List<InfoManagement> m_infoList = new List<InfoManagement>() ;

	public int rank = -1 ;

	public GameDataManagement gameData = new GameDataManagement() ;
	public InvenManagement invenData = new InvenManagement() ;
	public BuilderManagement builderData = new BuilderManagement() ;

	#endregion Member Variable

	#region Constructor 

	public GameInfoMgr()
	{
		m_infoList.Add( gameData ) ;
		m_infoList.Add( invenData ) ;
		m_infoList.Add( builderData ) ;
	}
	#endregion Constructor 


	public void CheckLoad()
	{
		if( isLoad )
		{
			return ;
		}
		Load() ;
	}

	public void Load()
	{
		for( int i = 0 ; i < m_infoList.Count ; ++ i )
		{
			m_infoList[i].Load() ;
		}
		// Set after every manager has loaded, so later CheckLoad calls do nothing.
		isLoad = true ;
	}

	public void Save()
	{
		for( int i = 0 ; i < m_infoList.Count ; ++ i )
		{
			m_infoList[i].Save() ;
		}
	}

	public string GetData()
	{
		Dictionary<string, object> data = new Dictionary<string, object>() ;
		for( int i = 0 ; i < m_infoList.Count ; ++ i )
		{
			// Keys are the managers' file names, such as "builderData"; two managers with the same
			// name would make Add throw.
			data.Add( m_infoList[i].getFileName, m_infoList[i].GetData()) ;
		}

		return Encrypt(MiniJSON.Json.Serialize(data), aesKey) ;
	}

	public void SetData( string _data )
	{
		string dec_data = Decrypt(_data, aesKey) ;
		
		Dictionary<string, object> data = MiniJSON.Json.Deserialize( dec_data ) as Dictionary<string, object> ;
		// Text that decrypts but is not a JSON object changes nothing; a manager whose name is
		// absent also keeps its current data.
		if( data == null )
		{
			return ;
		}
		
		for( int i = 0 ; i < m_infoList.Count ; ++ i )
		{
			InfoManagement entity = m_infoList[i] ;
			if( data.ContainsKey( entity.getFileName ))
			{
				entity.SetData( data[ entity.getFileName ] as Dictionary<string,object> ) ;
			}
		}
	}

	string Encrypt(string toEncrypt, string key)
	{
		byte[] keyArray = Encoding.UTF8.GetBytes(key);
		byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		// ECB takes no IV, so Decrypt needs only the same key, mode and padding to reverse this.
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,
		                                                    toEncryptArray.Length);
		
		return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	string Decrypt(string toDecrypt, string key)
	{
		byte[] keyArray = Encoding.UTF8.GetBytes(key);
		// FromBase64String throws on malformed text, and TransformFinalBlock throws on a wrong key
		// or bad padding; neither is caught here.
		byte[] toDecryptArray = System.Convert.FromBase64String(toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0,
		                                                    toDecryptArray.Length);
		
		return Encoding.UTF8.GetString(resultArray);
	}
}
