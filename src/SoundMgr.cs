using UnityEngine;

/// <summary>
/// Plays clips from Resources on the AudioSources of one kept object, made on first need. A missing
/// clip plays nothing.
/// </summary>
public class SoundMgr : XcSingleton<SoundMgr>
{
	private const string btnSoundPath = "Sound/btn";

	private GameObject	m_root;
	private AudioSource	m_effect;
	private AudioSource	m_bgm;

	private AudioSource GetSource( bool _isBgm )
	{
		if( null == m_root )
		{
			m_root = new GameObject( "SoundMgr" );
			GameObject.DontDestroyOnLoad( m_root );
			m_effect = m_root.AddComponent<AudioSource>();
			m_bgm = m_root.AddComponent<AudioSource>();
		}

		return _isBgm ? m_bgm : m_effect;
	}

	public void PlayBtnSound()
	{
		PlaySound( btnSoundPath );
	}

	public void PlaySound( string _path )
	{
		AudioClip clip = ResUtil.LoadAudioClip( _path );
		if( null == clip )
		{
			return;
		}

		GetSource( false ).PlayOneShot( clip );
	}

	/// <summary>
	/// Once plays the clip a single time at _pos; Loop plays it on the looping source until StopBGM.
	/// </summary>
	public void PlaySound( string _path, Vector3 _pos, WrapMode _mode )
	{
		AudioClip clip = ResUtil.LoadAudioClip( _path );
		if( null == clip )
		{
			return;
		}

		if( WrapMode.Loop == _mode )
		{
			AudioSource source = GetSource( true );
			source.clip = clip;
			source.loop = true;
			source.Play();
		}
		else
		{
			GetSource( false ).PlayOneShot( clip );
		}

		m_root.transform.position = _pos;
	}

	public void StopBGM()
	{
		GetSource( true ).Stop();
	}
}
