// 垂直方向的位置切换脚本
// 简单的Lerp实现

using UnityEngine;

public class VScroll : MonoBehaviour
{
	// 当前Y坐标
	private float m_ftCur_Y;
	// 目标Y坐标
	private float m_ftDest_Y;
	
	// 起始
	public float m_ft_Y_Init;
	// 位置1
	public float m_ft_Y_0;
	// 位置2
	public float m_ft_Y_1;
	
	// 插值步长
	private float m_ftFadeRate = 4800f;
	
	// 运行时也从起始位置开始(Reset 只在编辑器里调用)
	private void Awake()
	{
		Reset();
	}
	
	// 精确到起始位置
	private void Reset()
	{
		// Inspector positions and m_ftFadeRate pass through the same scale factor, so they share
		// units; this jumps straight to the start with no easing.
		m_ftCur_Y = m_ft_Y_Init * (0.02777778f/26.6666667f);
		m_ftDest_Y = m_ftCur_Y;
		
		Vector3 pos = transform.position;
		pos.y = m_ftCur_Y;
		transform.position = pos;
	}
	
	// 逐步切换到位置0
	private void ToPos_0()
	{
		// Only sets the target; Update moves toward it.
		m_ftDest_Y = m_ft_Y_0 * (0.02777778f/26.6666667f);
	}
	
	// 逐步切换到位置1
	private void ToPos_1()
	{
		m_ftDest_Y = m_ft_Y_1 * (0.02777778f/26.6666667f);
	}
	
	private void Update()
	{
 		// MoveTowards never overshoots; 4800 times the factor is about 5 units per second, and
 		// only y changes.
 		m_ftCur_Y = Mathf.MoveTowards(m_ftCur_Y, m_ftDest_Y, Time.deltaTime*m_ftFadeRate*(0.02777778f/26.6666667f));
		
		Vector3 pos = transform.position;
		pos.y = m_ftCur_Y;
		transform.position = pos;
	}
}
