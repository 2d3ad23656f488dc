/*
 * One row of the download screen. Start reads the list file and counts the files already present
 * in the data folder as doneCount. The button cycles through start, pause and resume using
 * isDownloading and isPause. The IE_Download coroutine fetches each missing file in list order,
 * writes it and raises doneCount. Update derives the progress text from doneCount plus the running
 * request. Finish hides the button and, with isAutoDelete set, removes the row from DownResWindow
 * and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
///  下载界面的一行:读取数据目录下的列表文件(StrName.txt,每行一个资源文件名),
///  点下载后把数据目录里还没有的文件逐个从下载服务器下载到数据目录,显示进度;
///  全部下完后 isAutoDelete 的行从下载界面删除
/// </summary>
public class DownResInfo : MonoBehaviour
{
    public UILabel NameLab;

    public UILabel ProgressLab;

    /// <summary>
    /// 下载/暂停/继续按钮
    /// </summary>
    public UIButton DownBtn;

    private UILabel BtnLab;

    public bool isAutoDelete = false;

    public string StrName = string.Empty;

    public int resID = 0;

    private string downResUrl = "http://res.example/mm_loyal_ext/Res/";

    private List<string> fileList = new List<string>();

    private int doneCount = 0;

    private bool isDownloading = false;

    private bool isPause = false;

    private WWW curWWW = null;

    void Awake()
    {
        BtnLab = DownBtn.GetComponentInChildren<UILabel>();
    }

    void Start()
    {
        gameObject.name = StrName;
        NameLab.text = StrName;
        DownBtn.SetClickEvent(BtnEvent);

        //读取列表
        string pathName = Application.persistentDataPath + "/" + StrName + ".txt";
        if (File.Exists(pathName))
        {
            foreach (string line in File.ReadAllLines(pathName))
            {
                // Blank lines are skipped. A missing list file leaves the list empty, so 0 >= 0
                // finishes the row at once.
                if (line.Trim() != string.Empty)
                {
                    fileList.Add(line.Trim());
                }
            }
        }
        for (int i = 0; i < fileList.Count; i++)
        {
            if (File.Exists(Application.persistentDataPath + "/" + fileList[i]))
            {
                doneCount++;
            }
        }
        BtnLab.text = "下载";
        if (doneCount >= fileList.Count)
        {
            Finish();
        }
    }

    void Update()
    {
        float cur = doneCount + (curWWW != null ? curWWW.progress : 0f);
        // Example: with 10 files, 3 done and the current file half fetched, cur is 3.5 and the
        // text shows 35%.
        int percent = fileList.Count == 0 ? 100 : (int)(cur * 100 / fileList.Count);
        ProgressLab.text = doneCount >= fileList.Count ? "已完成" : isPause ? percent + "% 已暂停" : percent + "%";
    }

    /// <summary>
    /// 开始下载(已在下载或已下完则不做)
    /// </summary>
    public void StartDownload()
    {
        isPause = false;
        // Pressing start while a download runs only clears the pause and never starts a second
        // coroutine.
        if (isDownloading)
        {
            return;
        }
        if (doneCount >= fileList.Count)
        {
            Finish();
            return;
        }
        isDownloading = true;
        BtnLab.text = "暂停";
        StartCoroutine("IE_Download");
    }

    /// <summary>
    /// 暂停:当前文件下完后停下
    /// </summary>
    public void PauseDownload()
    {
        if (isDownloading)
        {
            // The pause takes effect only between files. The loop checks isPause before each
            // request, so the running request completes first.
            isPause = true;
            BtnLab.text = "继续";
        }
    }

    /// <summary>
    /// 继续被暂停的下载
    /// </summary>
    public void ReStartDownload()
    {
        if (isPause)
        {
            isPause = false;
            BtnLab.text = "暂停";
        }
    }

    /// <summary>
    /// 停止下载
    /// </summary>
    public void StopDownload()
    {
        // The coroutine was started by its string name, which is what lets StopCoroutine stop it
        // by that name.
        StopCoroutine("IE_Download");
        isDownloading = false;
        isPause = false;
        curWWW = null;
        BtnLab.text = "下载";
    }

    private void BtnEvent(object obj)
    {
        if (!isDownloading)
        {
            StartDownload();
        }
        else if (isPause)
        {
            ReStartDownload();
        }
        else
        {
            PauseDownload();
        }
    }

    private IEnumerator IE_Download()
    {
        for (int i = 0; i < fileList.Count; i++)
        {
            string pathName = Application.persistentDataPath + "/" + fileList[i];
            // Files already on disk are skipped, so a restart after a stop or failure continues
            // where it left off.
            if (File.Exists(pathName))
            {
                continue;
            }
            while (isPause)
            {
                yield return null;
            }
            curWWW = new WWW(downResUrl + fileList[i]);
            yield return curWWW;
            if (curWWW.error != null)
            {
                Debug.Log("下载失败:" + fileList[i] + " " + curWWW.error);
                // One failed file stops the whole run. Files written so far stay counted, and
                // pressing the button resumes from the next missing one.
                StopDownload();
                yield break;
            }
            // A file is written only after its request has fully completed.
            File.WriteAllBytes(pathName, curWWW.bytes);
            curWWW = null;
            doneCount++;
        }
        isDownloading = false;
        Finish();
    }

    private void Finish()
    {
        DownBtn.gameObject.SetActive(false);
        if (isAutoDelete)
        {
            DownResWindow.GetInit().DeleteLevelInfo(StrName);
            Destroy(gameObject);
        }
    }
}
