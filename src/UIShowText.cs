/*
 * Fills a Text with the string-table entry at tableIdx once, in Start. When textDest is unset it
 * uses the Text on its own GameObject. ResetText can be called again to refresh the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowText : MonoBehaviour
{
    public Text textDest;
    public int tableIdx;

    void Awake()
    {
        if( null == textDest )
        {
            textDest = gameObject.GetComponent< Text >();
        }
    }

    public void ResetText()
    {
        if (null == textDest)
        {
            return;
        }

        textDest.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(tableIdx);
    }
	
	// Use this for initialization
	void Start ()
    {
        ResetText();	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
