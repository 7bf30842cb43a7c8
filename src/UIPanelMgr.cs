/*
 * Queues requests for floating damage numbers and releases them one at a time, at most one every
 * 0.3 seconds, spawning a UIDamagePanel under this object and tinting its text by damage type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelData
{
    public Transform _entity;
    public string    damage;
    public eDAMAGE_TYPE   _type;
}

public class UIPanelMgr : MonoSingletonBase<UIPanelMgr>
{
	public Camera   uiCamera;
    public GameObject damage;
    List<PanelData> m_list = new List<PanelData>(); 
    /// <summary>
    /// Starts at 100 and stops counting there, so after an idle stretch the next queued panel
    /// appears on the first Update; for example, three hits queued together show at about 0, 0.3
    /// and 0.6 seconds.
    /// </summary>
    float           m_time = 100f;

    void Update()
    {
        if( m_time < 100f )
        {
            m_time += Time.deltaTime;
        }
        if( 0 >= m_list.Count )
        {
            return;
        }

        if( m_time > 0.3f )
        {
            m_time = 0;
            StartCoroutine( Show( m_list[0]._entity, m_list[0].damage, m_list[0]._type ) );
            m_list.RemoveAt(0);
        }
    }

    public void CreateDamagePanel( Transform _entity, string damage, eDAMAGE_TYPE _type)
    {
        PanelData pData = new PanelData();
        pData._entity = _entity;
        pData.damage = damage;
        pData._type = _type;
        m_list.Add( pData );
    }

    IEnumerator Show(Transform _entity, string _damagestr, eDAMAGE_TYPE _type)
    {
        // Waits one frame before spawning; if the entity is destroyed in the meantime, SetEntity
        // closes the new panel.
        yield return null;
        GameObject goIns = Instantiate(damage);
        UIDamagePanel _damage = goIns.GetComponent<UIDamagePanel>();
        ResUtil.SetAttach(goIns.transform, this.transform);
        _damage.SetEntity(_entity);
        
        // Heals are green, misses are cyan, and every other type is red.
        if(eDAMAGE_TYPE.hp_heal == _type)
        {
            _damage.SetText(_damagestr, Color.green);
        }
        else if (eDAMAGE_TYPE.miss == _type)
        {
            _damage.SetText(_damagestr, Color.cyan);
        }
        else
        {
            _damage.SetText(_damagestr, Color.red);
        }
    }
}
