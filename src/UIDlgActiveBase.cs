/*
 * Dialog base that shows or hides its own GameObject together with a list of extra objects on Open
 * and Close.
 */
using UnityEngine;

//on, off 되는 ui들 
public class UIDlgActiveBase : UIDlgBase
{
    public GameObject[]     childUI;

    public override void Open()
    {
        base.Open();

        this.gameObject.SetActive(true);
        // Both the array and its entries may be null; missing entries are skipped rather than
        // stopping the loop.
        if (null != childUI)
        {
            foreach (GameObject i in childUI)
            {
                if( null == i )
                {
                    continue;
                }
                i.SetActive(true);
            }
        }
    }

    public override void Close()
    {
        base.Close();

        this.gameObject.SetActive(false);
        if (null != childUI)
        {
            foreach (GameObject i in childUI)
            {
                if (null == i)
                {
                    continue;
                }
                i.SetActive(false);
            }
        }
    }
}
