/*
 * Keeps a single Dispatcher on its own GameObject. Creation reuses an existing one; destruction
 * calls Dispose before destroying the object and clearing the reference, so the next create starts
 * fresh.
 */
using UnityEngine;

public class UpdateManager
{

    private static Dispatcher mDisp = null;
    public static Dispatcher CreateUpdateDispatcher()
    {
        if (null == mDisp)
        {
            GameObject go = new GameObject("UpdateManager");
            mDisp = go.AddComponent<Dispatcher>();
        }
        return mDisp;
    }

    public static void DestoryUpdateDispatcher()
    {
        if(null == mDisp)
        {
            return;
        }

        mDisp.Dispose();
        GameObject.Destroy(mDisp.gameObject);
        mDisp = null;
    }
}
