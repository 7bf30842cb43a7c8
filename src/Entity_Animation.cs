/*
 * Plays animator states for an entity and tells its state machine once a played clip begins to
 * transition out.
 */
using UnityEngine;

public class Entity_Animation {
	public Animator	m_animator = null;
	public Entity	m_entity = null;

	private string	m_name;
	private bool	m_isEndAni = true;

	
	public Entity_Animation(Animator _ani, Entity _entity)
	{
		m_animator = _ani;
		m_entity = _entity;
	}

	public void Play( string _ani_name, float _speed )
	{
		if( null == m_animator )
		{
			return ;
		}
		
		// 애니 재생
		m_animator.CrossFade(_ani_name, 0.0f);

		// 재생 끝남 설정
		m_isEndAni = false;	
		m_name = _ani_name;
	}

	public void Update()
	{
		if( null == m_animator )
		{
			return ;
		}
		
		// 재생 끝남
		if( m_isEndAni)
		{
			return ;
		}
		
		// Any transition on layer 0 counts as the end. The flag then stops further messages, so
		// each Play sends the stop message once.
		if( m_animator.IsInTransition(0) == true )
		{
			m_isEndAni = true;

			m_entity.m_fsmMgr.SetMsg( Msg_Animation_stop_result.instance);
		}
	}
}
