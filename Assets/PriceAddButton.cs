using UnityEngine;

/// <summary>
/// A + or - button of the sale price: a click sends Price_Add(m_bAdd) up to its window.
/// </summary>
public class PriceAddButton : MonoBehaviour
{
    public bool m_bAdd = true;

    void OnClick()
    {
        gameObject.SendMessageUpwards("Price_Add", m_bAdd, SendMessageOptions.RequireReceiver);
    }
}
