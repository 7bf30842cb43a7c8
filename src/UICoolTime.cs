using UnityEngine;
using UnityEngine.UI;

public class UICoolTime : MonoBehaviour
{
	#region System function
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
        // Counts the fill down by elapsed seconds each frame, so a fill of 1 empties after one
        // second; at zero or below the overlay hides itself.
        SetCoolTimeValue( getCoolTimeValue - Time.deltaTime );
	}
    #endregion

    #region Public function

    public Image imgCooltime;

    /// <summary>
    /// False when no image is assigned; otherwise follows the image object's own active flag.
    /// </summary>
    public bool isCooltimeActive
    {
        get
        {
            if( null == imgCooltime )
            {
                return false;
            }

            return imgCooltime.gameObject.activeSelf;
        }
    }
    
    public void SetCoolTimeActive( bool isActive )
    {
        if (null == imgCooltime)
        {
            return;
        }

        if (imgCooltime.gameObject.activeSelf != isActive)
        {
            imgCooltime.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Values at or below zero hide the overlay and empty the fill, so the countdown stays ended.
    /// </summary>
    public void SetCoolTimeValue(float fValue)
    {
        if (null == imgCooltime)
        {
            return;
        }

        if (0 >= fValue)
        {
            imgCooltime.fillAmount = 0;
            SetCoolTimeActive(false);
            return;
        }

        SetCoolTimeActive(true);

        imgCooltime.fillAmount = fValue;
    }

    /// <summary>
    /// Reads back the image fill, so Update counts down from whatever was last set; 0 when no image
    /// is assigned.
    /// </summary>
    public float getCoolTimeValue
    {
        get
        {
            if (null == imgCooltime)
            {
                return 0.0f;
            }

            return imgCooltime.fillAmount;
        }
    }

    #endregion
}
