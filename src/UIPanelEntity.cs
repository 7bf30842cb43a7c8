/*
 * Panel that follows a target Transform, copying its position each frame and closing once the
 * target is gone.
 */
using UnityEngine;

public class UIPanelEntity : UIPanelBase {
	public Transform m_entityBase;
    public virtual void SetEntity(Transform _entity)
    {
        m_entityBase = _entity;
    }

    public override void UpdateLogic()
	{
        base.UpdateLogic();
		if(null == m_entityBase)
		{
			Close();
            return;
		}
		SetPosition (m_entityBase.position );
	}
}
