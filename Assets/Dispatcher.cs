/*
 * Runs a patch update as a coroutine pipeline of Foundation.IGComponent stages that share state
 * through this object's public fields. StartUpdate builds the patch name and URL and tries
 * PatchFileFinder for a local copy. If none is found it falls back to the downloader, then runs
 * the comparator, parser, executor and a finish notifier in that fixed order. Stages pass results
 * forward through mPatchFileCtx, mPatchFileFormat and mContentFilePos. Update forwards the running
 * stage's status to the IMonitor every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

//热更处理流程：下载->比较->解析->执行（用户中断）
public class Dispatcher : MonoBehaviour
{
    private Foundation.IMonitor mMonitor;
    private List<Foundation.IGComponent> mComponents;
    private Foundation.IGComponent mDoingComponent;
    private Foundation.IGComponent mDownLoadComponent;

    //补丁数据,提供给comparator comparator读取
    public string mPatchFileName = string.Empty;
    public string mPatchFileURL = string.Empty;
    public string mPatchFileCheckSum = string.Empty;
    public byte[] mPatchFileCtx = null;

    public PatchFileFormat mPatchFileFormat = null;
    public long mContentFilePos = 0;

    public IEnumerator StartUpdate(string version, string url, string checksum, 
        Foundation.IGComponent downloader, Foundation.IGComponent comparator, Foundation.IGComponent parser, Foundation.IGComponent executor, Foundation.IMonitor monitor)
    {
        if (downloader == null || comparator == null
            || parser == null || executor == null || monitor == null)
            yield break;
        mMonitor = monitor;
		// For example, version 1.2 gives the name 1.2-android.patch, fetched from the
		// asset/android folder on the given host.
		mPatchFileName = string.Format("{0}-android.{1}", version, "patch");
        mPatchFileURL = string.Format("http://{0}/asset/android/{1}", url, mPatchFileName);
		DebugLogManager.Log("下载地址:" + mPatchFileURL);
        // Lowercased because Utils.CalcMD5FromMemory produces lowercase hex and the comparator
        // compares the strings exactly.
        mPatchFileCheckSum = checksum.ToLower();
        mComponents = new List<Foundation.IGComponent>();
        mComponents.Add(comparator);
        mComponents.Add(parser);
        mComponents.Add(executor);
        mComponents.Add(new PatchFileFinishNotifier());

        Foundation.IGComponent finder = new PatchFileFinder();
        // The finder's IsError is always false, so only GetError tells found from not found.
        yield return StartCoroutine(finder.Enable(this));
        if (finder.GetError() == Foundation.EErrorCode.EERROR_CODE_FILEFINDER_NOTFOUND)
        {
            finder = null;
            // Not yielded: Unity runs a coroutine up to its first yield inside StartCoroutine, so
            // the WWW already exists when WaitingForDownloadComplete starts polling it.
            StartCoroutine(downloader.Enable(this));
            mDoingComponent = downloader;
            mDownLoadComponent = downloader;
            yield return StartCoroutine(((Foundation.INetModule)downloader).WaitingForDownloadComplete(this));
        }
        // A failed download is not checked here; it leaves mPatchFileCtx unset, which the
        // comparator reports as EERROR_CODE_DOWNLOADER_FAILED.
        for (int i = 0; i < mComponents.Count; ++i)
        {
            mDoingComponent = mComponents[i];
            yield return StartCoroutine(mComponents[i].Enable(this));
            if (mComponents[i].IsError())
            {
                //发生错误则退出
				DebugLogManager.LogError("更新发生错误" + mComponents[i].GetError().ToString());
                // Throwing ends this coroutine with mDoingComponent still pointing at the failing
                // stage, so Update keeps reporting that stage's error until Dispose clears it.
                throw new UnityException("更新发生错误" + mComponents[i].GetError().ToString());
            }
            mComponents[i].Disable();
        }
        mDoingComponent = null;
    }

    //遭遇不可恢复了错误时强制退出
    public void Dispose()
    {
        mMonitor = null;
        mDoingComponent = null;
        if (mDownLoadComponent != null)
        {
            mDownLoadComponent.Disable();
            mDownLoadComponent = null;
        }
        if (mComponents != null)
            mComponents.Clear();
        mPatchFileCtx = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Status is polled every frame rather than pushed. The finder stage is never monitored,
    /// because mDoingComponent is not set while it runs.
    /// </summary>
    void Update()
    {
        if (mMonitor == null || mDoingComponent == null)
            return;
        mDoingComponent.Monitor(this, mMonitor);
    }
    void Start()
    {
    }
}
