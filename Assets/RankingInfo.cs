/*
 * Fills one ranking row with its rank, name and number labels, and shows the texture for ranks 1
 * to 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingInfo : MonoBehaviour {
    public UILabel rankingLab;
    public UILabel nameLab;
    public UILabel sNumLab;
    public List<UITexture> TexList = new List<UITexture>();

    public void SetInfo(int ranking,string name,int sNum)
    {
        for (int i = 0; i < TexList.Count; i++)
        {
            TexList[i].gameObject.SetActive(false);
        }

        // TexList[0] to [2] belong to ranks 1 to 3; all textures are hidden first, so a reused row
        // drops its earlier texture.
        if (ranking>=1&&ranking<=3)
        {
            TexList[ranking-1].gameObject.SetActive(true);
        }

        rankingLab.text =ranking.ToString();
        nameLab.text = name;
        sNumLab.text = sNum.ToString();
    }
}
