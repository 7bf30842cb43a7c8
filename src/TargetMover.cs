/*
 * Moves in a straight line toward the stored target at move speed and stops on arrival; like every
 * mover it starts stopped and needs Start.
 */
using UnityEngine;

public class TargetMover : Mover
{
    public TargetMover()
    {

    }
    public override void SetTarget(Vector3 _target)
    {
        base.SetTarget(_target);
    }

    public override void Update()
    {
        if (isStop)
            return;

        float speed = getMoveSpeed * Time.deltaTime;
        Vector3 curPos = getPos;
        Vector3 vDist = m_target - curPos;

        bool isEndFlag = false;

        // If the step would reach or pass the target, it snaps onto it and stops, so it never
        // overshoots.
        if (speed < vDist.magnitude)
        {
            m_delta = vDist.normalized * speed;

            SetPos(curPos + m_delta);
        }
        else
        {
            m_delta = vDist;

            SetPos(curPos + m_delta);

            isEndFlag = true;
        }

        if (isEndFlag)
            Stop();
    }
}
