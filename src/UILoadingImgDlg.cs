using UnityEngine;

/// <summary>
/// Spins the object about Z at 100 degrees per second.
/// </summary>
public class UILoadingImgDlg : MonoBehaviour
{
    #region system function

    // Use this for initialization
    void Start()
    {

    }

    float m_fRot = 0;

    // Update is called once per frame
    void Update()
    {
        m_fRot += Time.deltaTime * 100;

        transform.rotation = Quaternion.AngleAxis(m_fRot, new Vector3(0,0,1));

        // Keeps the angle bounded so the float does not grow and lose precision over a long wait.
        if(360 < m_fRot)
        {
            m_fRot -= 360;
        }
    }

    #endregion

}
