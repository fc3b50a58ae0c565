using UnityEngine;

public class setpos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Debug.Log("Position");
	    // Moves 3 units up once, easing in, with no loop.
	    iTween.MoveBy(gameObject,iTween.Hash("y",3,"easeType","easeInExpo","loopType","none"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
