/*
 * Base for data kept in XML: ReadXml fetches the root element's children through XmlUtil and hands
 * them to the overridable ReadXmlData, returning false without calling it when loading fails;
 * WriteXml does the same for writing.
 */
using System.Xml;

public abstract class XmlAccess
{
    public bool ReadXml(string _strPath)
    {
        XmlNodeList nodes = XmlUtil.ReadXml(_strPath);
        if (null == nodes)
        {
            return false;
        }
        ReadXmlData(nodes);
        return true;
    }

    protected virtual void ReadXmlData(XmlNodeList nodes)
    {

    }

    public virtual bool WriteXml(string _strPath)
    {
        using (XmlWriter xmlWriter = XmlUtil.WriteXml(_strPath))
        {
            WriteXmlData(xmlWriter);
            xmlWriter.Close();
        }
        return true;
    }
    protected virtual void WriteXmlData(XmlWriter writer)
    {
    }
}
