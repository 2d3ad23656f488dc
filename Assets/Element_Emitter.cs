/*
 * Spawns a stream of prize tiles. While the emitter is enabled, CreateElement runs every 2 seconds
 * after a 0.2 second delay, taking items from the list given to SetData in a wrapping order. The
 * first call places one tile at each marker in m_PosList, and every call also puts one tile at the
 * emitter itself. Each tile is parented to the emitter, given its item to draw, and sent toward
 * m_Dest_Obj, where it destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Element_Emitter : MonoBehaviour {

    public GameObject m_Dest_Obj;
    public GameObject m_Element_Prefab;
    public List<GameObject> m_PosList = new List<GameObject>();

    //------------------------
    int m_nIndex = 0;
    List<ItemDesc> m_Data = new List<ItemDesc>();
    /// <summary>
    /// Cleared by the first CreateElement and never set again, so re-enabling the emitter does not
    /// refill the markers.
    /// </summary>
    bool m_bFirst = true;
    //------------------------

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(List<ItemDesc> data)
    {
        // The read position is not reset here; a shorter new list is caught by the bounds checks
        // in CreateElement.
        m_Data = data;
    }

    void OnEnable()
    {
        InvokeRepeating("CreateElement", 0.2f, 2f);
    }

    void OnDisable()
    {
        CancelInvoke("CreateElement");
    }

    
    void CreateElement()
    {
        ItemDesc item = null;

        if (m_bFirst){
            m_bFirst = false;
            for (int i=0; i<m_PosList.Count; ++i)
            {
                item = null;
                if ( (m_nIndex >= 0) && (m_nIndex < m_Data.Count) )
                {
                    item = m_Data[m_nIndex];
                }

                ++m_nIndex;
                // Example with 3 items: index 2 is used, becomes 3 and wraps to 0. An index left
                // at 5 after a new 3-item list gives no item on that call and then resets to 0.
                if (m_nIndex >= m_Data.Count)
                    m_nIndex = 0;

                if (item == null)
                    continue;

                GameObject copy_obj = (GameObject)GameObject.Instantiate(m_Element_Prefab, m_PosList[i].transform.position, Quaternion.identity);
                copy_obj.SetActive(true);
                copy_obj.transform.parent = gameObject.transform;
                copy_obj.transform.localScale = new Vector3(1f, 1f, 1f);
                copy_obj.GetComponent<LuckyRoll_Element>().SetData(item);
                copy_obj.GetComponent<Element_Move>().SetData(m_Dest_Obj.transform.position);
            }
        }

        //----------------------

        item = null;
        if ((m_nIndex >= 0) && (m_nIndex < m_Data.Count))
        {
            item = m_Data[m_nIndex];
        }

        ++m_nIndex;
        if (m_nIndex >= m_Data.Count)
            m_nIndex = 0;

        // An empty list gives no item, so nothing is spawned on that call.
        if (item == null)
            return;

        GameObject copy_obj1 = (GameObject)GameObject.Instantiate(m_Element_Prefab, gameObject.transform.position, Quaternion.identity);
        copy_obj1.SetActive(true);
        copy_obj1.transform.parent = gameObject.transform;
        copy_obj1.transform.localScale = new Vector3(1f, 1f, 1f);
        copy_obj1.GetComponent<LuckyRoll_Element>().SetData(item);
        copy_obj1.GetComponent<Element_Move>().SetData(m_Dest_Obj.transform.position);
    }
}
