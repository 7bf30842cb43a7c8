/*
 * Slides a speech bubble in from one of two anchor pairs, holds it, then slides it back. Open_user
 * and Open_monster place attachParent at a start anchor and aim the mover at the matching end
 * anchor. Update steps the mover each frame and starts a three-second hold once it stops. It then
 * calls Close, which returns the bubble to the start anchor at a fixed speed of 10 and sets the
 * state to none when it arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITalkDlg : MonoSingletonBase<UITalkDlg>
{
    public Text textText = null;
    public Transform start;
    public Transform end;
    public Transform start_1;
    public Transform end_1;
    public GameObject attachParent = null;
    float m_time;
    public float speed = 20.0f;

    public enum eSTATE
    {
        open,
        close,
        none
    }
    eSTATE m_state = eSTATE.none;

    TargetMover m_mover = new TargetMover();

    /// <summary>
    /// Remembers which Open was called last, so Close sends the bubble back to the start anchor on
    /// the same side.
    /// </summary>
    bool m_isUser = true;
    public void Open_user(string _text)
    {
        m_state = eSTATE.open;
        if (null != textText)
        {
            textText.text = _text;
        }
        m_isUser = true;
        attachParent.transform.position = start.position;
        m_mover.SetTarget(end.position);
        m_mover.SetOrgMoveSpeed(speed);
        m_mover.Start();
        m_time = 0.0f;
    }
    public void Open_monster(string _text)
    {
        m_isUser = false;
        m_state = eSTATE.open;
        if (null != textText)
        {
            textText.text = _text;
        }
        attachParent.transform.position = start_1.position;
        m_mover.SetTarget(end_1.position);
        m_mover.SetOrgMoveSpeed(speed);
        m_mover.Start();
        m_time = 0.0f;
    }

	public void Close()
    {
        m_state = eSTATE.close;
        if (m_isUser)
        {
            m_mover.SetTarget(start.position);
        }
        else
        {
            m_mover.SetTarget(start_1.position);
        }
        m_mover.SetOrgMoveSpeed(10.0f);
        m_mover.Start();
    }

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (m_state == eSTATE.open)
        {            
            if (m_mover.isStop)
            {
                m_time += Time.deltaTime;
                // The hold counter only runs while the mover is stopped, so the three seconds
                // start after the bubble arrives; each Open resets it to zero.
                if( m_time > 3.0f )
                {
                    Close();
                }
            }
            else
            {
                // The mover is resynced from the transform before each step, so any outside change
                // to the position is picked up.
                m_mover.SetPos(attachParent.transform.position);
                m_mover.Update();
                attachParent.transform.position = m_mover.getPos;
            }
        }
        else if( m_state == eSTATE.close )
        {
            if (m_mover.isStop)
            {
                m_state = eSTATE.none;
            }
            else
            {
                m_mover.SetPos(attachParent.transform.position);
                m_mover.Update();
                attachParent.transform.position = m_mover.getPos;

            }
        }
	}
}
