/*
 * Moves along an arc from the current position to the target through 10 waypoints sampled with
 * MathUtil.GetBezier3 at t = 0.1 to 1.0. Update walks to each waypoint in turn at move speed and
 * stops after the last one. The position must be set before SetTarget, because the curve starts at
 * getPos.
 */
using UnityEngine;

public class TargetCurveMover : Mover
{
    Vector3[] m_path;
    private int           m_iPathIndex = 0;

	public TargetCurveMover()
	{

	}
	public override void SetTarget(Vector3 _target)
	{
        m_target = _target;
        m_iPathIndex = 0;

        m_path = new Vector3[10];

        Vector3 controlPoint = (getPos + m_target) * 0.5f;

        // For a flat move from (0,0,0) to (10,0,0), vSide is (0,0,-1) and vTemp is (0,1,0), so the
        // control point is (5,2,0), two units above the midpoint; a purely vertical move gives
        // zero and no bend.
        Vector3 vSide = Vector3.Cross((m_target - getPos).normalized, Vector3.down);
        Vector3 vTemp = Vector3.Cross((m_target - getPos).normalized, vSide);
        vTemp *= 2.0f;
        controlPoint += vTemp;

        for (int i = 0; i < 10; ++i)
            m_path[i] = MathUtil.GetBezier3(getPos, controlPoint, m_target, (i+1) * 0.1f);

        // m_target now holds the current waypoint, not the final goal; the last waypoint, at t =
        // 1.0, is the goal.
        m_target = m_path[0];
    }

    public override void Update()
    {
        if (isStop)
            return;

	    float fMoveDist    = getMoveSpeed * Time.deltaTime;

        Vector3 vDist      = m_target - getPos;

		if ( fMoveDist < vDist.magnitude )
		{
			m_delta = vDist.normalized * fMoveDist;
            SetPos(getPos + m_delta);
        }
        else
        {
			// When this frame's step would reach or pass the waypoint, it snaps onto it instead of
			// overshooting.
			m_delta = vDist;
            SetPos(getPos + m_delta);
            ++m_iPathIndex;

            if (m_path.Length > m_iPathIndex)
                m_target = m_path[m_iPathIndex];
            else
                Stop();
        }
    }
}
