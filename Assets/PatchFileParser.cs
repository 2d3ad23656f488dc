/*
 * Reads the patch layout: a 4-byte header length, the serialized PatchFileFormat header, then the
 * file data. It stores the data start in mContentFilePos and the header in mPatchFileFormat for
 * the executor. It then hashes each file's bytes and stops at the first mismatch with
 * PARSER_FILE_CHECKSUM_FAILED.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;


//解析补丁，确定有没有被篡改，判断文件是否合法等
public class PatchFileParser : Foundation.IGComponent
{
    private Foundation.EErrorCode error;
    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_PATCHPARSER;
    }

    public bool IsError()
    {
        return error != Foundation.EErrorCode.EERROR_CODE_OK;
    }

    public Foundation.EErrorCode GetError()
    {
        return error;
    }

    public IEnumerator Enable(Dispatcher disp)
    {
        yield return null;
        Debug.Log("开始分析文件结构");
        MemoryStream ms = new MemoryStream(disp.mPatchFileCtx);
        BinaryReader br = new BinaryReader(ms);

        //读取补丁文件头部
        //读取文件结构信息
        int length = br.ReadInt32();
        byte[] tmp = new byte[length];
        br.Read(tmp, 0, length);

        //记录数据段偏移位置
        disp.mContentFilePos = br.BaseStream.Position;
        DebugLogManager.Log("数据所在偏移量:" + disp.mContentFilePos);

        //反序列化补丁文件结构信息
        disp.mPatchFileFormat = PatchFileFormat.DeSerialize(tmp);

        tmp = null;

        //读取各个文件的字节流
        for (int i = 0; i < disp.mPatchFileFormat.files.Count; ++i)
        {
            tmp = new byte[disp.mPatchFileFormat.files[i].length];
            br.Read(tmp, 0, disp.mPatchFileFormat.files[i].length);

            string md5 = Utils.CalcMD5FromMemory(tmp);
            tmp = null;
            if (md5 != disp.mPatchFileFormat.files[i].md5)
            {
                Debug.LogError("文件" + disp.mPatchFileFormat.files[i].name
                    + "的MD5不匹配, 应为:" + disp.mPatchFileFormat.files[i].md5 + " 实际为:" + md5);
                error = Foundation.EErrorCode.EERROR_CODE_PARSER_FILE_CHECKSUM_FAILED;
                break;
            }
            DebugLogManager.Log("文件:" + disp.mPatchFileFormat.files[i].name + "MD5值校验成功 " + md5);
        }
        br.Close();
        ms.Close();
    }

    public void Disable()
    {

    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
        notify.NotifyStatus(Type(), error, 0);
    }
}
