// Stand-in for NGUI's UIWidget: the base of labels, sprites and textures; keeps color, alpha and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
}
