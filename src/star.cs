/*
 * Makes a star collectible and reusable. On collision it plays the shared pickup sound and flies
 * to (-350, 205) over 3 seconds while spinning, then hides its renderer. Show restores the local
 * position saved at start and makes the star visible again; RoadControl calls it on every rerun.
 */
using UnityEngine;

public class star : MonoBehaviour {
	
	
	protected Transform m_transform;
	
	private AudioSource m_getStar;
	
	//保存局部坐标
	private Vector3 m_StarPos = new Vector3();
	
	// Use this for initialization
	void Start () {
		m_transform = transform;
		m_transform.position = new Vector3(m_transform.position.x,m_transform.position.y,-1);
        m_getStar = GameObject.Find("SoundStar").GetComponent<AudioSource>();
		m_StarPos = m_transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision) {
        m_getStar.Play();
		iTween.MoveTo(gameObject,iTween.Hash("x",-350,"y",205,"z",-2,"time",3,"onComplete","Delete"));
		iTween.RotateBy(gameObject,iTween.Hash("z",10));
	}
	
	public void Delete(){
		gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
	
	public void Show(){
		m_transform.localPosition = m_StarPos;
		gameObject.GetComponent<MeshRenderer>().enabled = true;
	}

}
