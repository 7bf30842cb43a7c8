/*
 * Follows a list of waypoints in order at move speed, snapping onto each one and stopping after
 * the last. m_path must hold at least one point before SetTarget, which indexes m_path[0]. After
 * SetTarget, m_target and getTarget give the current waypoint rather than the goal that was passed
 * in.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetNavPathMover : Mover
{
    protected List<Vector3> m_path;
    private int m_iPathIndex = 0;

    public TargetNavPathMover()
    {

    }
    public override void SetTarget(Vector3 _target)
    {
        base.SetTarget(_target);
        m_iPathIndex = 0;
        // This overwrites the goal that base.SetTarget just stored.
        m_target = m_path[0];
    }

    public override void Update()
    {
        if (isStop)
            return;

        float fMoveDist = getMoveSpeed * Time.deltaTime;

        Vector3 vDist = m_target - getPos;
        if (fMoveDist < vDist.magnitude)
        {
            m_delta = vDist.normalized * fMoveDist;
            SetPos(getPos + m_delta);
        }
        else
        {
            m_delta = vDist;
            SetPos(getPos + vDist);
            // The index only advances when a waypoint is reached exactly, so a fast mover covers
            // at most one waypoint per frame.
            ++m_iPathIndex;

            if (m_path.Count > m_iPathIndex)
                m_target = m_path[m_iPathIndex];
            else
                Stop();
        }
    }

    /// <summary>
    /// Draws a yellow sphere of radius 1 at each waypoint when called.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (null != m_path)
        {
            foreach (Vector3 pos in m_path)
            {                
                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere(pos, 1.0f);
            }
        }
    }
}
