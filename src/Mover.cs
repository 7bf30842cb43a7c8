/*
 * Base for movers that hold a position, a target and the last step taken (m_delta), and that move
 * at a base speed plus a bonus. A mover starts stopped, so Start must be called before its Update
 * moves anything. Subclasses override SetTarget and Update and write the new position through
 * SetPos. Two static helpers turn a direction into a rotation about the Y axis only.
 */
using UnityEngine;

public abstract class Mover
{
    protected float m_fAddMoveSpeed = 0f;
    protected float m_fOrgMoveSpeed = 1.0f;
    protected float m_fRotSpeed = 10.0f;

    protected bool m_isStop = true;

    protected Vector3 m_curPos;
    protected Vector3 m_target;
    protected Vector3 m_delta = Vector3.zero;
    public float getRotSpeed { get { return m_fRotSpeed; } }
    public float getOrgMoveSpeed { get { return m_fOrgMoveSpeed; } }
    public void SetOrgMoveSpeed(float _fspeed) { m_fOrgMoveSpeed = _fspeed; }
    public float getAddMoveSpeed { get { return m_fAddMoveSpeed; } }
    public void SetAddMoveSpeed(float _fspeed) { m_fAddMoveSpeed = _fspeed; }
    /// <summary>
    /// The sum is clamped at zero, e.g. base 1 and bonus -1.5 give 0 rather than moving backward.
    /// </summary>
    public float getMoveSpeed { get { return (m_fOrgMoveSpeed + m_fAddMoveSpeed) < 0 ? 0 : (m_fOrgMoveSpeed + m_fAddMoveSpeed); } }

    public void SetPos(Vector3 _curPos) { m_curPos = _curPos; }
    public Vector3 getPos { get { return m_curPos; } }
    public Vector3 getDelta { get { return m_delta; } }

    /// <summary>
    /// Resets to a downward unit vector (0, -1, 0), not to zero.
    /// </summary>
    public void ResetDelta()
    {
        m_delta.x = 0;
        m_delta.y = -1;
        m_delta.z = 0;
    }

    public void Stop() { m_isStop = true; }
    public void Start() { m_isStop = false; }
    public bool isStop { get { return m_isStop; } }
    public Vector3 getTarget { get { return m_target; } }
    public virtual void SetTarget(Vector3 pos) { m_target = pos; }
    public virtual void Update() { }

    #region Public Methods
    public static Quaternion GetRotateY(Quaternion curRot, Vector3 dir, float rotSpeed)
    {
        if (dir == Vector3.zero)
            return curRot;
        // rotSpeed is used as the Slerp fraction, which Slerp clamps to 0 to 1; 1 turns fully
        // toward dir in one call.
        Quaternion rot = Quaternion.Slerp(curRot, Quaternion.LookRotation(dir), rotSpeed);
        Vector3 euler = rot.eulerAngles;

        // Pitch and roll are dropped so only the heading remains.
        euler.x = 0;
        euler.z = 0;

        return Quaternion.Euler(euler);
	}

	public static Quaternion GetLookRotateY(Vector3 curPos, Vector3 targetPos)
	{
        Quaternion rot = Quaternion.LookRotation((targetPos - curPos).normalized);
		Vector3 euler = rot.eulerAngles;
		
		euler.x = 0;
		euler.z = 0;
		
		return Quaternion.Euler(euler);
	}
	#endregion
}
