/*
 * Combine panel holding a result slot, input slots and a gold-cost label; Open and Close only
 * toggle its active state, and Awake binds the make button to OnClick_Make.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICombineDlg : MonoBehaviour 
{
	public	UICombinSlot			result;
	public	UICombinSlot[]			slotList;
	
	public 	UnityEngine.UI.Text		textNeedGold;
	
	public	UnityEngine.UI.Button	btnMake;
	
	public void Open()
	{
		this.gameObject.SetActive(true);			
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);	
	}
	
	void OnClick_Make()
	{
	}
	
	void Awake()
	{
		if( null != btnMake)
		{
			btnMake.onClick.AddListener( OnClick_Make );
		}
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
