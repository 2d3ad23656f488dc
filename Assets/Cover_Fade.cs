/*
 * Fades a UI texture from opaque to transparent: Start sets alpha to 1, then each frame lowers it
 * toward 0.
 */
using UnityEngine;

public class Cover_Fade : MonoBehaviour
{
	private float m_ftDestNum = 0.0f;
	public float m_ftRate = 0.5f;
	private float m_ftCurNum = 1.0f;

	// Use this for initialization
	void Start()
	{
		this.m_ftCurNum = 1.0f;
		this.m_ftDestNum = 0.0f;
		this.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, this.m_ftCurNum);
	}

	// Update is called once per frame
	void Update()
	{
		// MoveTowards never overshoots, so with rate 0.5 alpha reaches 0 after two seconds and
		// stays there.
		this.m_ftCurNum = Mathf.MoveTowards(this.m_ftCurNum, this.m_ftDestNum, this.m_ftRate * Time.deltaTime);
		this.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, this.m_ftCurNum);
	}
}
