/*
 * Loads an item's icon, wraps it in a temporary object with a texture, and passes it with its size
 * as the front layer to SetClothingResource on the same object.
 */
using UnityEngine;

/// <summary>
/// 时装卡片的美术加载:收到 LoadClothingRes(时装 id)后载入该时装的图,以一层(前层)交给同一对象上的
/// SetClothingResource。美术缺省,图用时装的图标。
/// </summary>
public class ClothingResLoader : MonoBehaviour
{
    void LoadClothingRes(int nID)
    {
        DownloadManager.GetInit().LoadTexture(nID, delegate(Texture pic)
        {
            GameObject prefab = new GameObject(string.Format("attire-{0}", nID));
            prefab.AddComponent<UITexture>().mainTexture = pic;

            ClothingResInfo info = new ClothingResInfo();
            info.nID = nID;
            info.prefab_0 = prefab;
            info.offset_0.nWidth = pic.width;
            info.offset_0.nHeight = pic.height;
            SendMessage("SetClothingResource", info, SendMessageOptions.RequireReceiver);
            // SendMessage runs its receiver before returning, so the receiver must copy what it
            // needs from the temporary object before it is destroyed here.
            Destroy(prefab);
        });
    }
}
