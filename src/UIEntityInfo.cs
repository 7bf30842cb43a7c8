/*
 * Each frame, draws the HP of the entity given to SetEntity as an image fill and as current/max
 * text, doing nothing until an entity is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEntityInfo : MonoBehaviour
{
    public Image hp;
    public Image mp;

    public Text texthp;
    public Text textMp;
    
    public Entity       entity;

    public void SetEntity( Entity _entity )
    {
        entity = _entity;
    }

	// Use this for initialization
	void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
        if( null == entity )
        {
            return;
        }

        if (null != hp)
        {
            // Both operands are cast to float, so 250 of 1000 gives a fill of 0.25 rather than a
            // truncated quotient.
            hp.fillAmount = (float)entity.getHp / (float)entity.getMaxHp;
        }

        if( null != texthp )
        {
            texthp.text = string.Format( "{0}/{1}", MathUtil.GetlongGoldString( entity.getHp ), MathUtil.GetlongGoldString( entity.getMaxHp ) );
        }
    }
}
