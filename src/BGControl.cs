/*
 * Scrolls two background objects left at m_moveSpeed units per second and jumps each one 1600
 * units right once its x reaches -800, so the pair keeps tiling without end.
 */
using UnityEngine;

public class BGControl : MonoBehaviour {
	
	public float m_moveSpeed;
	private GameObject BG1;
	private GameObject BG2;
	// Use this for initialization
	void Start () {
		BG1 = GameObject.Find("BG1");
		BG2 = GameObject.Find("BG2");
	}
	
	// Update is called once per frame
	void Update () {
		
		BG2.transform.Translate(Vector3.left*m_moveSpeed*Time.deltaTime);
        BG1.transform.Translate(Vector3.left*m_moveSpeed*Time.deltaTime);
		if(BG1.transform.position.x<=-800)
		{
			BG1.transform.Translate(Vector3.right*1600);
		}
		if(BG2.transform.position.x<=-800)
		{
			BG2.transform.Translate(Vector3.right*1600);
		}

	}
}
