/*
 * Plays a sprite sheet of m_nX by m_nY frames. The texture scale is set to one cell, and the
 * offset moves one cell every m_ftFrameTime seconds, row by row from the top left. Looping wraps
 * back to frame 0; otherwise the renderer is hidden after the last frame.
 */
using UnityEngine;

public class uv_animation : MonoBehaviour
{

	private int m_nCurIndex = 0;
	private float m_ftTime = 0;
	private int m_nMax = 1;
	private Vector2 m_vScall = Vector2.zero;
	private bool m_bActive = true;
	
	public bool m_bLoop = true;
	public float m_ftFrameTime =0.1f;
	public int m_nX = 1;
	public int m_nY = 1;
	                  
	
	// Use this for initialization
	void Start()
	{
        // A zero size disables the renderer and the animation for good.
        if (m_nX == 0 || m_nY == 0)
        {
            renderer.enabled = false;
            m_bActive = false;
            return;
        }

		// Frame 0 is shown for its full frame time before the first step.
		m_ftTime = Time.time;
		
		m_nCurIndex = 0;		
		m_nMax = m_nX*m_nY;
		m_vScall = new Vector2(1.0f/m_nX, 1.0f/m_nY);
        renderer.material.SetTextureScale("_MainTex", m_vScall);
		
		Vector2 vOffset;
		vOffset = new Vector2();
		// The column is the index mod m_nX; the row uses integer division before scaling. With a 4
		// by 2 sheet, index 5 gives offset (0.25, 0).
		vOffset.x = m_nCurIndex % m_nX * m_vScall.x;
		vOffset.y = 1f - m_vScall.y - m_nCurIndex / m_nX * m_vScall.y;
        renderer.material.SetTextureOffset("_MainTex", vOffset);
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_bActive == false)
			return;
		
		// Advances at most one frame per Update, so a long frame drop delays the animation rather
		// than skipping frames.
		if (m_ftTime + m_ftFrameTime < Time.time)
		{
			m_ftTime = Time.time;
			m_nCurIndex++;		
		}
		else
		{
			return;
		}
		
		if (m_bLoop)
		{
			m_nCurIndex = m_nCurIndex % m_nMax;
		}
		else
		{
			if (m_nCurIndex >= m_nMax)
			{
                renderer.enabled = false;
				m_bActive = false;
				return;	
			}
		}
			
		
		Vector2 vOffset;
		vOffset = new Vector2();
		vOffset.x = m_nCurIndex % m_nX * m_vScall.x;
		vOffset.y = 1f - m_vScall.y - m_nCurIndex / m_nX * m_vScall.y;
        renderer.material.SetTextureOffset("_MainTex", vOffset);
		
	}
	
	
	
}
