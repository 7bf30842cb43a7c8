/*
 * Panel that keeps a world position and, each frame after UpdateLogic, projects it through the
 * main camera onto the UI camera to place itself; subclasses set that position through
 * SetPosition.
 */
using UnityEngine;

//단방향에서 판넬
public class UIPanelBase : UIDlgActiveBase {
	public enum eTYPE
	{
        BUBBLE,
        GAUGE,
        DAMAGE,
	}
	Vector3 m_position = new Vector3(-20000, 0, 0);
	
	public void SetPosition(Vector3 _pos)
	{
		m_position = _pos;
	}
	public override void Open()
	{
        base.Open();
		transform.position = new Vector3(-2000, 0, 0);
	}
	public override void Close()
	{
		base.Close();
	}

    public override void UpdateLogic()
    {
        base.UpdateLogic();
    }

	virtual protected void UpdatePosition()
	{
        // Without a main camera, the panel keeps its last position.
        if (null == Camera.main)
        {
            return;
        }
        transform.position = MathUtil.GetWorldToUIPoint(Camera.main, UIPanelMgr.Instance.uiCamera, m_position, Vector3.zero);
	}

    void Awake()
    {
    }

    void Start()
	{
        transform.position = m_position;
    }

	void Update()
	{
        UpdateLogic();
        UpdatePosition();
	}
}
