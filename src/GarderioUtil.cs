using System.IO;
using UnityEngine;

/// <summary>
/// Reads and writes the packed binary tables kept as .bytes resources.
/// </summary>
public class GarderioUtil
{
    public delegate void ReadDataDelegate(BinaryReader br);
    public delegate void WriteDataDelegate(BinaryWriter bw);

    /// <summary>
    /// Hands the resource's bytes to _read; a missing resource reads nothing.
    /// </summary>
    public static void ReadResFile(string _strPath, ReadDataDelegate _read)
    {
        TextAsset textAsset = ResUtil.LoadTextAsset(_strPath);
        if (null == textAsset)
        {
            return;
        }
        using (BinaryReader br = new BinaryReader(new MemoryStream(textAsset.bytes)))
        {
            _read(br);
        }
    }

    public static void WriteResFile(string _strPath, WriteDataDelegate _write)
    {
        string strPath = Application.dataPath + "/Resources/" + _strPath + ".bytes";
        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
        using (BinaryWriter bw = new BinaryWriter(File.Create(strPath)))
        {
            _write(bw);
        }
    }
}
