/*
 * Singleton pool of ObjectBase instances keyed by resource name. GetObject first reuses a dead
 * instance (isLife false) by moving and reviving it. Failing that, it creates one through ResUtil
 * under a shared "parent" GameObject, adds ObjectBase if the prefab lacks it, and records it in
 * the key's list. Objects go back to the pool by calling Death on them; IsExistToDie tells whether
 * a reusable one is waiting.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : XcSingleton<ObjectManager>
{
    private GameObject									m_parent;
    private SortedDictionary<string, List<ObjectBase>>	m_objectList	= new SortedDictionary<string, List<ObjectBase>>();

    public ObjectManager()
	{

	}

    public bool IsExistToDie(string _key)
    {
        if (m_objectList.ContainsKey(_key))
        {
            // Null entries, including Unity objects that were destroyed, are passed over.
            ObjectBase obj = m_objectList[_key].Find((_searchObject) => { return _searchObject != null && !_searchObject.isLife; });
            if (null != obj)
                return true;
        }

		return false;
    }

    public ObjectBase GetObject( string _key, Vector3 _pos  )
    {
        // The parent is created lazily on the first request and shared by every created object.
        if (null == m_parent)
            m_parent = new GameObject("parent");

        if (m_objectList.ContainsKey(_key))
		{
			ObjectBase obj = m_objectList[_key].Find( (_searchObject) => { return _searchObject != null  && !_searchObject.isLife; } );
			if ( null != obj )
			{
				obj.transform.position = _pos;

				obj.Revive();

				return obj;
			}
		}
		else
		{
			// The list is added before creation is tried, so the key exists even if ResUtil then
			// returns null.
			m_objectList.Add( _key, new List<ObjectBase>() );
		}

        GameObject createdGO = ResUtil.CreateGameObject(_key, m_parent.transform);
        if (null == createdGO)
			return null;
		
		ObjectBase createdObj = createdGO.GetComponent<ObjectBase>();
		if ( null == createdObj )
		    createdObj = createdGO.AddComponent<ObjectBase>();

		// Revive sets the life flag, so the new object is not handed out again until Death is
		// called.
		createdObj.Revive();

		createdObj.transform.position = _pos;

		m_objectList[_key].Add( createdObj );		

		return createdObj;
    }
}
