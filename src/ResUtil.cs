/*
 * Wraps Unity's Resources loading and Transform handling in helpers that return null instead of
 * throwing when the path is null or empty or the asset is missing or of another type.
 * CreateGameObject loads a prefab with LoadGameObject, instantiates a copy and can parent it
 * through SetAttach. The other helpers search, toggle or destroy children and turn an editor asset
 * path into a Resources-relative one.
 */
using UnityEngine;

public class ResUtil
{

    /// <summary>
    /// The parent is checked before anything is loaded, so a null parent returns null without
    /// instantiating.
    /// </summary>
    public static GameObject CreateGameObject(string strPath, Transform parent)
    {
        if (null == parent)
        {
            return null;
        }

        GameObject go = CreateGameObject(strPath);

        if (null == go)
        {
            return null;
        }
        SetAttach(go.transform, parent);
        return go;
    }
    public static GameObject CreateGameObject(string strPath)
    {
        GameObject goSource = LoadGameObject(strPath);
        if (null == goSource)
        {
            return null;
        }
        return GameObject.Instantiate(goSource);
    }
    public static GameObject LoadGameObject(string strPath)
    {
        if (strPath == null || strPath.Length == 0)
        {
            return null;
        }

        // Resources.Load takes a path relative to a Resources folder, without extension; the as
        // cast turns an asset of another type into null.
        GameObject go = Resources.Load(strPath) as GameObject;
        if (null == go)
        {
            return null;
        }
        return go;
    }
    public static Texture Loadtexture(string strPath)
    {
        if (strPath == null || strPath.Length == 0)
        {
            
            return null;
        }

        Texture texture = Resources.Load(strPath) as Texture;
        if (null == texture)
        {
            
            return null;
        }
        return texture;
    }
    public static AudioClip LoadAudioClip(string strPath)
    {
        if (strPath == null || strPath.Length == 0)
        {
            
            return null;
        }

        AudioClip audioClip = Resources.Load(strPath) as AudioClip;
        if (null == audioClip)
        {
            
            return null;
        }
        return audioClip;
    }
    public static TextAsset LoadTextAsset(string strPath)
    {
        if (strPath == null || strPath.Length == 0)
        {

            return null;
        }

        TextAsset data = Resources.Load(strPath) as TextAsset;
        if (null == data)
        {

            return null;
        }
        return data;
    }


    /// <summary>
    /// SetParent is followed by a reset of the local transform, so the child sits at the parent's
    /// origin with identity rotation and unit scale.
    /// </summary>
    public static void SetAttach(Transform tChild, Transform tParent)
    {
        if (null == tChild)
        {
            return;
        }
        tChild.SetParent(tParent);
        tChild.localPosition = Vector3.zero;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale = Vector3.one;
    }
    public static Sprite LoadSprite(string strPath)
    {
        if (strPath == null || strPath.Length == 0)
        {

            return null;
        }

        Sprite sprite = Resources.Load<Sprite>(strPath);
        if (null == sprite)
        {

            return null;
        }
        return sprite;
    }

    /// <summary>
    /// LoadAll returns every Sprite in the asset, such as the slices of a sprite sheet; index 3 of
    /// a three-slice sheet returns null.
    /// </summary>
    public static Sprite LoadSprite(string strPath, int _index)
    {
        if (strPath == null || strPath.Length == 0)
        {

            return null;
        }

        Sprite[] sprites = Resources.LoadAll<Sprite>(strPath);
        if (null == sprites)
        {
            return null;
        }

        if(sprites.Length <= _index)
        {
            return null;
        }

        return sprites[_index];
    }


    /// <summary>
    /// The previous local scale is kept only to invert it: a child at (2, 4, 1) ends at (0.5, 0.25,
    /// 1) under the new parent.
    /// </summary>
    public static void SetAttach_Scale(Transform tChild, Transform tParent)
    {
        if (null == tChild)
        {
            return;
        }
        Vector3 tempLocalScaleVec=tChild.localScale;
        tChild.parent = tParent;
        tChild.localPosition = Vector3.zero;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale =new Vector3(1/tempLocalScaleVec.x,1/tempLocalScaleVec.y,1/tempLocalScaleVec.z);
    }


    /// <summary>
    /// Lowercases the source path, keeps the segments after the first "resources" segment, each
    /// with a slash, then appends strName unchanged; "Assets/Resources/UI/Icons" with "btn" gives
    /// "ui/icons/btn", and a path without a resources segment gives just "btn".
    /// </summary>
    public static string GetEditSelectResPath(string sourcePath, string strName)
    {
        string str = string.Empty;
        sourcePath = sourcePath.ToLower();

       string[] strArr= sourcePath.Split('/');
       bool isAfterResources = false;
       foreach (string  i in strArr)
       {
           // Tested before the compare, so the resources segment itself is not copied.
           if (isAfterResources)
           {
               
               str += i+"/";
           }
           
           if (i.CompareTo("resources")==0)
           {
               isAfterResources = true;
           }

       }
        str += strName;
        return str;
    }
    public static bool IsActive(GameObject _obj)
    {
        if (null == _obj)
        {
            return false;
        }
        return _obj.activeSelf;
    }

    public static void SetActive(GameObject _obj, bool _isActive)
    {
        if(null == _obj)
        {
            return;
        }
        _obj.SetActive(_isActive);
    }

    /// <summary>
    /// Depth-first, testing a node before its children, so a repeated name resolves to the first
    /// one reached in child order.
    /// </summary>
    public static Transform FindTransformByName(Transform _trn, string _name)
    {
        if (_trn.name == _name)
        {
            return _trn;
        }

        for(int i=0;i<_trn.childCount;i++)
        {
            Transform child = FindTransformByName(_trn.GetChild(i),_name);
            if(child != null)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Only direct children change; grandchildren keep their own activeSelf.
    /// </summary>
    public static void SetChildActive(Transform _trn, bool _isActive)
    {
        if(null == _trn)
        {
            return;
        }
        for(int i=0;i<_trn.childCount;i++)
        {
            Transform child = _trn.GetChild(i);
            if(null == child)
            {
                continue;
            }
            SetActive(child.gameObject, _isActive);
        }
    }

    public static void  DestoryChild(Transform _trn)
    {
        if (null == _trn)
        {
            return;
        }
        // Unity defers Destroy until after the current update, so childCount and the indices stay
        // stable during this loop.
        for (int i = 0; i < _trn.childCount; i++)
        {
            Transform child = _trn.GetChild(i);
            if (null == child)
            {
                continue;
            }
            GameObject.Destroy(child.gameObject);
        }
    }
}
