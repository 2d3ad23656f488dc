using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;


/// <summary>
/// Utils.
/// </summary>
public class Utils
{
    /// <summary>
    /// Calculates the MD5F rom memory.
    /// </summary>
    /// <returns>
    /// The M d5 F rom memory.
    /// </returns>
    /// <param name='buffer'>
    /// The MD5 computing buffer.
    /// </param>
    public static string CalcMD5FromMemory(byte[] buffer)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] output = md5.ComputeHash(buffer);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < output.Length; ++i)
                sb.Append(output[i].ToString("x2"));
            return sb.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("GetMD5FromMemory() fail,error:" + ex.Message);
        }
    }

    /// <summary>
    /// Calculates the file M d5.
    /// </summary>
    /// <returns>
    /// The file M d5.
    /// </returns>
    /// <param name='path'>
    /// Path. 文件所在路径
    /// </param>
    public static string CalcFileMD5(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] output = md5.ComputeHash(fs);
        fs.Close();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < output.Length; ++i)
        {
            sb.Append(output[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
