/*
 * Scrolls a list vertically. Drags set a force and move a target Y clamped to [MinTop, MaxTop];
 * each frame the force decays and keeps pushing the target, and the list object eases toward it.
 * The owning window must set the bounds before dragging, or the target is clamped to 0.
 */
using UnityEngine;

/// <summary>
/// 试衣间时装列表和主题赛排行榜的上下滚动:拖动给出一个力,列表的 Y 在 [MinTop, MaxTop] 间移动,松开后逐渐停下。
/// 与 Clothing 或 ScoreTaxisWindow 同在列表对象上,接收它的 SetMinTop、SetMaxTop、SetDest_Y、ResetForce。
/// </summary>
public class Clothing_Scroll : MonoBehaviour
{
    public GameObject m_ScrollObj;

    private float m_ftMinTop = 0.0f;
    private float m_ftMaxTop = 0.0f;
    private float m_ftDest_Y = 0.0f;
    private float m_ftForce = 0.0f;

    void SetMinTop(float ftMinTop)
    {
        m_ftMinTop = ftMinTop;
    }

    void SetMaxTop(float ftMaxTop)
    {
        m_ftMaxTop = ftMaxTop;
    }

    void SetDest_Y(float ftDest_Y)
    {
        m_ftDest_Y = ftDest_Y;
    }

    void ResetForce()
    {
        m_ftForce = 0.0f;
    }

    //拖动的像素换成世界单位(1/960)
    void DragEvent(Vector2 delta)
    {
        // The factor is about 1/960, so a 96-pixel drag gives a force of 0.1.
        m_ftForce = delta.y * 0.001041667f;
        m_ftDest_Y = Mathf.Clamp(m_ftDest_Y + m_ftForce, m_ftMinTop, m_ftMaxTop);
    }

    void Update()
    {
        if (m_ftForce != 0.0f)
        {
            // Decays by 10% each frame and snaps to zero below 0.0001, which ends the glide.
            m_ftForce *= 0.9f;
            if (Mathf.Abs(m_ftForce) < 0.0001f)
                m_ftForce = 0.0f;
            m_ftDest_Y = Mathf.Clamp(m_ftDest_Y + m_ftForce, m_ftMinTop, m_ftMaxTop);
        }
        Vector3 pos = m_ScrollObj.transform.position;
        // The list moves toward the target at most 5 units per second, so large jumps ease in.
        pos.y = Mathf.MoveTowards(pos.y, m_ftDest_Y, Time.deltaTime * 5.0f);
        m_ScrollObj.transform.position = pos;
    }
}
