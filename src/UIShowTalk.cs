/*
 * Slides a talk bubble with a TargetMover and tracks it in m_state. Opening moves it from start to
 * end for the user or from start_1 to end_1 for the monster, and closing moves it back to the
 * start of whichever side opened last. When an opened bubble stops, isEndActionClose chooses
 * between closing after max_delay_close seconds and playing endActionEffect after 0.3 seconds.
 * Both paths end in state none, which callers such as UIRandomPlayDlg poll.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowTalk : MonoBehaviour {
    public enum eSTATE {
        open,
        close,
        none
    }
    
    public Text textText;

    public Transform start;
    public Transform end;

    public Transform start_1;
    public Transform end_1;

    public GameObject attachParent;

    public bool isEndActionClose;

    public GameObject endActionEffect;

    private float m_time;

    public float max_delay_close = 1.6f;

    public float speed = 20.0f;

    /// <summary>
    /// none means idle; it is public so other dialogs can tell when the bubble has finished.
    /// </summary>
    public eSTATE m_state = eSTATE.none;

    private TargetMover m_mover = new TargetMover();

    private bool m_isUser = true;

    public void Open_user(string _text, Color _color) {

        m_state = eSTATE.open;

        if (null != textText) {
            textText.text = _text;
            textText.color = _color;
        }

        // The side is remembered so Close returns the bubble to the matching start point.
        m_isUser = true;

        attachParent.transform.position = start.position;

        m_mover.SetTarget(end.position);
        m_mover.SetOrgMoveSpeed(speed);
        m_mover.Start();

        m_time = 0;

        if (null != endActionEffect) {
            endActionEffect.SetActive(false);
        }
    }

    public void Open_monster(string _text, Color _color) {

        m_isUser = false;

        m_state = eSTATE.open;
        
        if (null != textText) {
            textText.text = _text;
            textText.color = _color;
        }

        attachParent.transform.position = start_1.position;

        m_mover.SetTarget(end_1.position);
        m_mover.SetOrgMoveSpeed(speed);
        m_mover.Start();
        
        m_time = 0;
    }

    public void Close() {
        m_state = eSTATE.close;

        if (m_isUser) {
            m_mover.SetTarget(start.position);            
        }
        else {
            m_mover.SetTarget(start_1.position);            
        }


        // Closing uses a fixed speed of 10 instead of the speed field.
        m_mover.SetOrgMoveSpeed(10);
        m_mover.Start();
    }

	// Use this for initialization
	void Awake () {
        if (null != endActionEffect) {
            endActionEffect.SetActive(false);
        }
    }
	
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        if (m_state == eSTATE.open) {
            if (m_mover.isStop) {

                if (isEndActionClose) {
                    m_time += Time.deltaTime;

                    if (m_time > max_delay_close) {
                        Close();
                    }
                }
                else {
                    m_time += Time.deltaTime;
                    if (m_time > 0.3f) {
                        if (null != endActionEffect) {
                            // Turning the effect off and on again makes it replay even when it is
                            // already active.
                            endActionEffect.SetActive(false);
                            endActionEffect.SetActive(true);
                        }

                        m_state = eSTATE.none;
                    }
                }                
            }
            else {
                // The mover is given the current position before it steps and its result is
                // written back, so the transform and the mover stay in sync each frame.
                m_mover.SetPos(attachParent.transform.position);

                m_mover.Update();

                attachParent.transform.position = m_mover.getPos;
            }
        }
        else if(m_state == eSTATE.close) {
            
            // Once the return slide stops, the bubble becomes idle and Update does nothing until
            // it is opened again.
            if (m_mover.isStop) {
                m_state = eSTATE.none;
            }
            else {
                m_mover.SetPos(attachParent.transform.position);
                m_mover.Update();
                attachParent.transform.position = m_mover.getPos;
            }
        }
	}
}
