using UnityEngine;

public class test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Logs the stored highest score and star count at start.
		Debug.Log(PlayerInfo.GetInstance().GetHightestScore().ToString());
		Debug.Log(PlayerInfo.GetInstance().GetStarCount().ToString());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
