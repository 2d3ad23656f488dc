/*
 * Lazily creates a single instance on a new GameObject; AssumpsitEvent shows a retry/cancel prompt
 * carrying the failed packet.
 */
using UnityEngine;

public class NetRequestManager : MonoBehaviour {
	private static NetRequestManager pInit = null;
	public static NetRequestManager GetInit()
	{
		if (pInit == null) {
			GameObject go = new GameObject("NetRequestManager");
			pInit = go.AddComponent<NetRequestManager>();
		}
		return pInit;
	}

	public void AssumpsitEvent(NetPacket packet)
	{
		CueWindow.GetInit().Open("网络通讯异常", E_CueType.TwoButton, null, null, "重试", "取消", packet);
	}
}
