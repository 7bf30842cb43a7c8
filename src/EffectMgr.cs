using UnityEngine;
using System.Collections;

/// <summary>
/// Shows effects taken from ObjectManager's pool. A Once effect goes back to the pool after its time.
/// </summary>
public class EffectMgr : XcSingleton<EffectMgr>
{
	public void PlayEffect( Vector3 _pos, Quaternion _rot, string _path, float _time, WrapMode _mode )
	{
		ObjectBase effect = XcSingleton<ObjectManager>.Instance.GetObject( _path, _pos );
		if( null == effect )
		{
			return;
		}

		effect.transform.rotation = _rot;

		if( WrapMode.Once == _mode )
		{
			effect.StartCoroutine( DeathAfter( effect, _time ) );
		}
	}

	IEnumerator DeathAfter( ObjectBase _effect, float _time )
	{
		float time = 0f;
		while( time < _time )
		{
			time += Time.deltaTime;
			yield return null;
		}

		_effect.Death();
	}
}
