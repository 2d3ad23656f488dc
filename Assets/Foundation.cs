/*
 * Declares the contracts shared by the update pipeline: component kinds, error codes, the monitor
 * callback, and the stage interface the Dispatcher drives.
 */
using UnityEngine;
using System.Collections;

public class Foundation
{
    public enum EComponentType
    {
        ECOMPONENT_TYPE_FILEFINDER = 0,
        ECOMPONENT_TYPE_DOWNLOADER,
        ECOMPONENT_TYPE_COMPARATOR,
        ECOMPONENT_TYPE_PATCHPARSER,
        ECOMPONENT_TYPE_EXECUTOR,
        ECOMPONENT_TYPE_DECRYPTION,
        ECOMPONENT_TYPE_ENCRYPTION,
        ECOMPONENT_TYPE_COMPRESS,
        ECOMPONENT_TYPE_DECOMPRESS,
        ECOMPONENT_TYPE_FINISH,
    }

    public enum EErrorCode
    {
        EERROR_CODE_OK = 0,
        EERROR_CODE_PARSER_FILE_CHECKSUM_FAILED,        //文件验证失败
        EERROR_CODE_COMPARATOR_PATCHFILE_CHECKSUM_FAILED, //补丁数据验证失败
        EERROR_CODE_DOWNLOADER_FAILED,                  //下载失败
        EERROR_CODE_FILEFINDER_NOTFOUND,                //没有找到文件
        /// <summary>
        /// This code marks success, not failure. Only PatchFileFinder sets it, and that finder's
        /// IsError ignores the code.
        /// </summary>
        EERROR_CODE_FILEFINDER_FIND,                    //找到了文件 

    }

    public interface IMonitor
    {
        /// <summary>
        /// param carries stage progress: the downloader sends its download fraction scaled to
        /// 0..1000, and the other stages send 0.
        /// </summary>
        void NotifyStatus(EComponentType type, EErrorCode code, int param);
    }

    public interface IGComponent
    {
        //组件类型
        EComponentType Type();
        //让组建工作起来
        IEnumerator Enable(Dispatcher disp);
        //强制组建结束工作
        void Disable();
        //组建否工作异常了
        bool IsError();
        //组建的错误状态
        EErrorCode GetError();
        //监视组建的工作过程
        void Monitor(Dispatcher disp, IMonitor notify);
    }

    /// <summary>
    /// Lets the Dispatcher wait for a download that Enable only starts.
    /// </summary>
    public interface INetModule
    {
        IEnumerator WaitingForDownloadComplete(Dispatcher disp);
    }
}
