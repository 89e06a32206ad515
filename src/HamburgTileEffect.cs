/*
 * On spawn keeps one of three child effects at random, then destroys itself after f_DestoryTime
 * seconds.
 */
using UnityEngine;

public class HamburgTileEffect : MonoBehaviour {
    public float f_DestoryTime = 2;
    public GameObject m_Effect1;
    public GameObject m_Effect2;
    public GameObject m_Effect3;

	// Use this for initialization
	void Start () 
    {
        float f_val = Random.value;
        // Above 0.7 keeps the third effect (about 30%), above 0.35 the second (35%), otherwise the
        // first (35%).
        if (f_val > 0.7)
        {
            m_Effect1.SetActive(false);
            m_Effect2.SetActive(false);
        }
        else if (f_val > 0.35)
        {
            m_Effect1.SetActive(false);
            m_Effect3.SetActive(false);
        }
        else
        {
            m_Effect2.SetActive(false);
            m_Effect3.SetActive(false);
        }

        
	}
	
	// Update is called once per frame
	void Update () 
    {
        f_DestoryTime -= Time.deltaTime;
        if (f_DestoryTime < 0)
        {
            Destroy(gameObject);
        }
	}
}
