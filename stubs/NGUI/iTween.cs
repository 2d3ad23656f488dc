// Stand-in for iTween: MoveTo moves the object to the target position over the time given and then
// sends "oncomplete" to "oncompletetarget"; Stop ends every tween.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring }

    private Hashtable mArgs;
    private Vector3 mFrom;
    private float mElapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An unpaired last argument is dropped here; iTween logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mArgs = args;
        tween.mFrom = Local(args) ? target.transform.localPosition : target.transform.position;
    }

    public static void Stop()
    {
        foreach (iTween tween in Object.FindObjectsOfType<iTween>()) Destroy(tween);
    }

    static bool Local(Hashtable args)
    {
        return args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    void Update()
    {
        float time = mArgs.ContainsKey("time") ? System.Convert.ToSingle(mArgs["time"]) : 1f;
        mElapsed += Time.deltaTime;
        Vector3 to = (Vector3)mArgs["position"];
        // Moves at even speed whatever easetype or delay is given; iTween eases, by default with
        // easeOutExpo.
        Vector3 now = Vector3.Lerp(mFrom, to, time <= 0 ? 1f : mElapsed / time);
        if (Local(mArgs)) transform.localPosition = now; else transform.position = now;
        if (mElapsed < time) return;
        Destroy(this);
        if (mArgs.ContainsKey("oncomplete"))
        {
            GameObject target = mArgs.ContainsKey("oncompletetarget") ? (GameObject)mArgs["oncompletetarget"] : gameObject;
            target.SendMessage((string)mArgs["oncomplete"], mArgs.ContainsKey("oncompleteparams") ? mArgs["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
