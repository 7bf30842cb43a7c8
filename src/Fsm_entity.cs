/*
 * Base for entity states, storing the owning entity along with the state type.
 */
using UnityEngine;

public class Fsm_entity : BaseFsm<eFSM_STATE> {

	protected Entity m_entity;

	public Fsm_entity( Entity _entity, eFSM_STATE _state ) : base(_state)
	{
		m_entity = _entity;
	}

	public Entity getEntity
	{
		get { return m_entity; }
	}
}
