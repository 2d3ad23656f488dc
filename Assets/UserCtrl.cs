/*
 * Shows exactly one of four child objects for a direction code: 0 shows m_Left, 1 shows m_Right, 4
 * shows m_Left_Idle and 5 shows m_Right_Idle. SetMoveDir ignores a repeat of the current code, and
 * Stop turns the moving codes 0 and 1 into their idle codes 4 and 5.
 */
using UnityEngine;

public class UserCtrl : MonoBehaviour {

    public GameObject m_Left;
    public GameObject m_Left_Idle;
    public GameObject m_Right;
    public GameObject m_Right_Idle;

    //-------
    int m_nMoveDir = 99;
    //-------

    public void Reset()
    {
        // Setting 99, a code no case handles, makes the following SetMoveDir(5) pass the repeat
        // check and reapply the objects even when the code was already 5.
        m_nMoveDir = 99;
        SetMoveDir(5);
    }

    void Init(MissionMoveTo info)
    {
        
    }

    void Stop()
    {
        if (m_nMoveDir == 0)
        {
            SetMoveDir(4);
        }
        else if(m_nMoveDir == 1)
        {
            SetMoveDir(5);
        }
    }

    void SetMoveDir(int nNew)
    {
        // A code without a case is still stored but leaves the objects unchanged, and Stop then
        // does nothing for it.
        if (m_nMoveDir == nNew)
            return;

        m_nMoveDir = nNew;

        switch (m_nMoveDir)
        {
            case 0:
                {
                    m_Left.SetActive(true);
                    m_Left_Idle.SetActive(false);
                    m_Right.SetActive(false);
                    m_Right_Idle.SetActive(false);
                }
                break;
            case 1:
                {
                    m_Left.SetActive(false);
                    m_Left_Idle.SetActive(false);
                    m_Right.SetActive(true);
                    m_Right_Idle.SetActive(false);
                }
                break;
            /////////////////////
            case 4:
                {
                    m_Left.SetActive(false);
                    m_Left_Idle.SetActive(true);
                    m_Right.SetActive(false);
                    m_Right_Idle.SetActive(false);
                }
                break;
            case 5:
                {
                    m_Left.SetActive(false);
                    m_Left_Idle.SetActive(false);
                    m_Right.SetActive(false);
                    m_Right_Idle.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
}
