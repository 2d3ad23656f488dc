/*
 * Slides the object toward the SetData point at 0.15 units per second and destroys it within 0.01
 * of that point; when unset, the target is the origin.
 */
using UnityEngine;

public class Element_Move : MonoBehaviour {

    Vector3 m_vDes = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 pp = gameObject.transform.position;
        pp = Vector3.MoveTowards(pp, m_vDes, Time.deltaTime*0.15f);
        gameObject.transform.position = pp;

        if (Vector3.Distance(pp, m_vDes) < 0.01f)
        {
            Destroy(gameObject);
        }
	}

    public void SetData(Vector3 vDest)
    {
        m_vDes = vDest;
    }
}
