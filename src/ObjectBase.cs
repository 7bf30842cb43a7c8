/*
 * Base component for pooled objects; the life flag is switched together with the GameObject's
 * active state, and ObjectManager reuses objects whose flag is off.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour
{
	protected bool m_isLife = true;

	#region Get/Set
	public bool			isLife			{get {return m_isLife;}}
	#endregion

	public virtual void Death()
	{
		m_isLife = false;

		gameObject.SetActive( false );
	}

	public virtual void Revive()
	{
		m_isLife = true;

		gameObject.SetActive( true );
	}


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
