using UnityEngine;

/// <summary>
/// 时装柜窗口。试衣间与世界地图打开它时先设定要显示的物品类别与部位。
/// </summary>
public class DepotWindow : MonoBehaviour
{
    public int m_nItemType = 0;
    public AttireTle.EAvtPart m_ePart = AttireTle.EAvtPart.DRESS;

    // 一个部位最多能列出的时装数,时装列表按此预先建好行
    public static int GetElementMax()
    {
        return 60;
    }
}
