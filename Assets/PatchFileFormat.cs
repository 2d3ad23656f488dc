/*
 * Describes a patch header: a version string plus entries giving each file's relative name, MD5,
 * offset and length inside the patch's data section. It is converted to and from bytes with
 * BinaryFormatter. Deserialization goes through a binder that accepts only the header class, its
 * entry class, and an array or list of entries, and throws for any other type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

//补丁文件格式
[Serializable]
public class PatchFileFormat
{
	public string version;
	
    //将补丁结构序列化为字节流
    public static byte[] Serialize(PatchFileFormat format)
    {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, format);
        byte[] bytes = ms.ToArray();
        return bytes;
    }
    //从字节流反序列化补丁结构
    public static PatchFileFormat DeSerialize(byte[] bytes)
    {
        PatchFileFormat pff = null;
        BinaryFormatter bf = new BinaryFormatter();
        // Without this binder, the formatter would create whatever types the header bytes name.
        bf.Binder = new PatchFileBinder();
        pff = (PatchFileFormat)bf.Deserialize(new MemoryStream(bytes));
        return pff;
    }

    //只允许补丁结构相关的类型参与反序列化
    private sealed class PatchFileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(PatchFileFormat).FullName)
                return typeof(PatchFileFormat);
            if (typeName == typeof(PatchFileInfo).FullName)
                return typeof(PatchFileInfo);
            if (typeName == typeof(PatchFileInfo[]).FullName)
                return typeof(PatchFileInfo[]);
            // Generic list type names embed the element's assembly-qualified name, so only the
            // prefix up to the first comma is compared.
            if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(PatchFileInfo).FullName + ","))
                return typeof(List<PatchFileInfo>);
            throw new SerializationException("Unexpected type in patch file: " + typeName);
        }
    }

    //文件块信息
    [Serializable]
    public class PatchFileInfo
    {
        /// <summary>
        /// Relative to persistentDataPath; the executor skips names that resolve outside it.
        /// </summary>
        public string name = string.Empty;//相对路径
        public string md5 = string.Empty;
        /// <summary>
        /// Counted from the end of the header, not from the start of the patch.
        /// </summary>
        public int offset = 0;
        public int length = 0;
    }

	public List<PatchFileInfo> files = new List<PatchFileInfo>();
}
