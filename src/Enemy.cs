/*
 * At startup, starts an endless ping-pong tween on the enemy: type 0 sways 40 units along x, type
 * 1 along y, and any other value leaves it still; z is then set to -4.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	// Use this for initialization
	private GameObject m_gameObject;
	public int m_nActonType = 0;
	void Start () {
		m_gameObject = gameObject;
        SetAction();
		m_gameObject.transform.position = new Vector3(m_gameObject.transform.position.x,m_gameObject.transform.position.y,-4);
	}
	
	void SetAction(){
		switch(m_nActonType){
			case 0:
				iTween.MoveBy(gameObject,iTween.Hash("x",40,"easeType","easeInOutExpo","loopType","pingPong","delay",0.1));
				break;
			case 1:
				iTween.MoveBy(gameObject,iTween.Hash("y",40,"easeType","easeInOutExpo","loopType","pingPong","delay",0.1));
				break;
			default:
				break;
		}
		
	}
}
