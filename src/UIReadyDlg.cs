/*
 * Shows a two-step countdown before combat. Each second, Update advances from no image to the
 * first image, then to the second, and on the next step sets the GameLogicMgr user as target,
 * switches to attack_ready and hides the panel. Open restarts the sequence at the first image.
 */
using UnityEngine;

public class UIReadyDlg : MonoBehaviour {
    public uTools.uTweenScale[] image;

    /// <summary>
    /// Seconds since the last step; it is zeroed at every step, so steps come about one second
    /// apart.
    /// </summary>
    float m_time;
    public void Open() {
        image[0].gameObject.SetActive(true);
        image[0].ResetPosition();
        
        image[1].gameObject.SetActive(false);
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        image[0].gameObject.SetActive(false);
        image[1].gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {

        m_time += Time.deltaTime;

        // The two activeSelf flags tell the step: both off shows image 0, only image 1 off swaps
        // to image 1, and both handled ends the countdown.
        if (m_time >= 1) {
            m_time = 0;
            
            if (!image[0].gameObject.activeSelf && !image[1].gameObject.activeSelf) {
                image[0].gameObject.SetActive(true);
                image[0].ResetPosition();
            }
            else if (!image[1].gameObject.activeSelf) {
                image[0].gameObject.SetActive(false);

                image[1].gameObject.SetActive(true);
                image[1].ResetPosition();
            }
            else {
                MonoSingletonBase<GameLogicMgr>.Instance.SetTarget(MonoSingletonBase<GameLogicMgr>.Instance.user);
                MonoSingletonBase<GameLogicMgr>.Instance.SetState(eGAME_STATE.attack_ready);

                Close();
            }
        }
    }
}
