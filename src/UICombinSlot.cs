using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds only references to an icon and a count label; no behaviour of its own.
/// </summary>
public class UICombinSlot : MonoBehaviour
{
    public Image icon = null;
    public Text textCount;
    // Use this for initialization
    void Start ()
    {
	
	}

    // Update is called once per frame
    void Update()
    {

    }
}
