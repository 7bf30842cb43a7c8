/*
 * Reads XML text assets from Resources into the root element's child nodes, writes XML files under
 * the project's Resources folder, and converts child elements or attributes into typed fields. The
 * parse helpers never throw: a missing column or a value that fails to parse leaves the target at
 * its type's default.
 */
using UnityEngine;
using System.Xml;
using System.Text;
using System.IO;
using System;

public class XmlUtil
{
    public static XmlNodeList ReadXml(string _strPath)
    {
        XmlNodeList nodes = null;
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the document from fetching external entities or DTDs.
            xmlDoc.XmlResolver = null;
            TextAsset textAsset = ResUtil.LoadTextAsset(_strPath);
            if (null == textAsset)
            {
                return null;
            }
            Byte[] buffer = Encoding.UTF8.GetBytes(textAsset.text);

            MemoryStream ms = new MemoryStream(buffer);

            StreamReader gameIOReader = new StreamReader(ms);
            StringReader gameReader = new StringReader(gameIOReader.ReadToEnd());
            string s = gameReader.ReadToEnd();
            // Malformed text makes LoadXml throw XmlException, a SystemException, which the catch
            // below turns into a null result.
            xmlDoc.LoadXml(s);

            XmlElement xmlRoot = xmlDoc.DocumentElement;
            // Only the root's direct children are returned; attributes on the root element itself
            // are dropped.
            nodes = xmlRoot.ChildNodes;
        }
        catch (System.SystemException)
        {
            return null;
        }
        return nodes;
    }

    //写入会有问题，不能确定哪个是真实路径
    public static XmlWriter WriteXml(string _strPath)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;

        //Application.dataPath 根据不同的平台 返回的路径不同
        string strPath = Application.dataPath + "/Resources/" + _strPath + ".xml";
        // The file is Resources/<path>.xml under Application.dataPath, the file that the same
        // extension-less path would locate for ReadXml.
        return XmlWriter.Create(strPath, settings);
    }

    #region 转化方法
    /// <summary>
    /// 转换XmlNode对应的column项,_target类型只支持如下："string, int, float, bool, int, Enum"
    /// </summary>
    public static void ParserXmlData<T>(ref T _target, XmlNode _node, string _column)
    {
        // The XmlNode indexer picks the first child element with that name, so later elements with
        // the same name are ignored.
        if (null == _node[_column])
        {
            _target = default(T);
            return;
        }

        // A type outside the branches below leaves _target as it was, while a parse failure resets
        // it, so <hp>abc</hp> read as int gives 0.
        try
        {
            //如果是枚举类型
            if (typeof(T).IsEnum)
            {
                // Enum names match case-insensitively, so "Wood" and "wood" give the same member.
                _target = (T)Enum.Parse(typeof(T), _node[_column].InnerText, true);
            }
            else if (typeof(int) == typeof(T))
            {
                _target = (T)(object)int.Parse(_node[_column].InnerText);
            }
            else if (typeof(float) == typeof(T))
            {
                // Read with the invariant culture, so "1.5" means the same in every locale.
                _target = (T)(object)float.Parse(_node[_column].InnerText, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (typeof(bool) == typeof(T))
            {
                _target = (T)(object)(bool.Parse(_node[_column].InnerText));
            }
            else if (typeof(string) == typeof(T))
            {
                _target = (T)(object)_node[_column].InnerText;
            }
        }
        catch
        {
            _target = default(T);
        }
    }

    /// <summary>
    /// 转换XmlElement属性 对应的column项,_target类型只支持如下："string, int, float, bool, int, Enum"
    /// </summary>
    public static void ParserXmlAttribute<T>(ref T _target, XmlElement _node, string _column)
    {
        // Same rules as ParserXmlData, but the value comes from the named attribute of the element
        // instead of a child element.
        if (null == _node.Attributes[_column])
        {
            _target = default(T);
            return;
        }

        try
        {
            //如果是枚举类型
            if (typeof(T).IsEnum)
            {
                _target = (T)Enum.Parse(typeof(T), _node.GetAttribute(_column), true);
            }
            else if (typeof(int) == typeof(T))
            {
                _target = (T)(object)int.Parse(_node.GetAttribute(_column));
            }
            else if (typeof(float) == typeof(T))
            {
                _target = (T)(object)float.Parse(_node.GetAttribute(_column), System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (typeof(bool) == typeof(T))
            {
                _target = (T)(object)(bool.Parse(_node.GetAttribute(_column)));
            }
            else if (typeof(string) == typeof(T))
            {
                _target = (T)(object)_node.GetAttribute(_column);
            }

        }
        catch
        {
            _target = default(T);
        }
    }


    /// <summary>
    /// Returns the children of the named child element, or null when that element is absent.
    /// </summary>
    public static XmlNodeList GetNodeList(XmlNode _node, string _strListName)
    {
        XmlNode node = _node[_strListName];
        if (null == node)
        {
            return null;
        }
        return node.ChildNodes;
    }


    #endregion
}
