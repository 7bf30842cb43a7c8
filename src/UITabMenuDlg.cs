/*
 * Keeps a set of toggles mutually exclusive, selecting the second one at start.
 */
using UnityEngine;
using UnityEngine.UI;


public class UITabMenuDlg : MonoBehaviour
{
    public Toggle[] toggle_list;


    public void SetSelect(int _index)
    {
        for (int i = 0; i < toggle_list.Length; i++)
        {
            // An index outside the array turns every toggle off.
            toggle_list[i].isOn = i == _index ;
        }
    }
    

    #region UNITY_CALL
    void Start()
    {
        SetSelect(1);

    }


    void Update()
    {

    }
    #endregion
}
