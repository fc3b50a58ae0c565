/*
 * Handles the exit dialog: confirming quits the application, and cancelling sets the shared
 * bClickFirst flag again and parks ExitBox at y = -800. An Android route asks the current activity
 * instead and gets the answer back as a string.
 */
using UnityEngine;

public class ExitConfirm : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ExitConfirmBtn(){
		Application.Quit();
	}
	
	public void ExitCancleBtn(){
		PlayerInfo.GetInstance().bClickFirst = true;
		GameObject.Find("ExitBox").transform.position = new Vector3(0,-800,-2);
	}
	
	void exitGame(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("exitGame",gameObject.name,"exitGameResult");
	}
	
	void exitGameResult(string result){
		// bool.Parse accepts only true or false, in any case; any other reply throws before either
		// branch runs.
		bool res = bool.Parse(result);
		if(res){
			Debug.Log("Exit Game");
			Application.Quit();
		}else{
			PlayerInfo.GetInstance().bClickFirst = true;
		    GameObject.Find("ExitBox").transform.position = new Vector3(0,-800,-2);
		}
	}
}
