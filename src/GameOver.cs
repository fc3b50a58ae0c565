using UnityEngine;

public class GameOver : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Both load scenes by name, so each name must be in the build settings.
	/// </summary>
	void GoGameSelect(){
		Application.LoadLevel("Loading");
	}
	
	void MainScene(){
		Debug.Log("main");
		Application.LoadLevel("GameStart");
	}
}
