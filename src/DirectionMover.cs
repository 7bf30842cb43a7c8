/*
 * Moves a point each frame along a stored direction at move speed; SetTarget aims it at a point,
 * while SetDirection keeps the given vector unnormalized.
 */
using UnityEngine;

public class DirectionMover : Mover
{
    protected Vector3 m_direction;

    public override void SetTarget(Vector3 pos)
    {
        m_direction = (pos - getPos).normalized;
    }

    public void SetDirection(Vector3 dir)
    {
        m_direction = dir;
    }

    public override void Update()
    {
        if (isStop)
            return;

        m_delta = m_direction * getMoveSpeed * Time.deltaTime;
        SetPos(getPos + m_delta);
    }
}
