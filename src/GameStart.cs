/*
 * Drives the title screen. bClickFirst works as a modal lock: the settings, exit and ranking
 * buttons show their box at (0,0,-2) and clear the flag, and each box's close handler sets it
 * again. Message panels are parked at y = 450 and shown at y = 50. The music button toggles
 * playback and a shared flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStart : MonoBehaviour {
	
	tk2dSprite SoundSprite;
	/// <summary>
	/// Filled once in Start; ShowMessageBox and CancleBtn move every entry off screen before one is
	/// shown.
	/// </summary>
	List<GameObject> MessageList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		SoundSprite = GameObject.Find("MusicBtn").GetComponent<tk2dSprite>();
		MessageList.Add(GameObject.Find("About"));
		MessageList.Add(GameObject.Find("Hightest"));
		MessageList.Add(GameObject.Find("StarCount"));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void GameRun(){
		// While a modal box is open the flag is false, so starting the game is ignored until that
		// box is closed.
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		
		Application.LoadLevel("Loading");
	}
	
	void Sound(){
		Debug.Log("GameSound");
		
		// The choice is kept in PlayerInfo so other scenes can read it; sprite 2 marks music off
		// and sprite 1 marks it on.
		if(PlayerInfo.GetInstance().IsPlaySound){
			PlayerInfo.GetInstance().IsPlaySound = false;
			SoundSprite.SetSprite("btn_music_2");
			GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
		}else{
			PlayerInfo.GetInstance().IsPlaySound = true;
			SoundSprite.SetSprite("btn_music_1");
			GameObject.Find("Sound").GetComponent<AudioSource>().Play();
		}
		
	}
	
	void More(){
		Debug.Log("GameMore");
	}
	
	void CancleBtn(){
		// Undoes OpenBar by sliding the bar back to x = -575 and bringing the open button forward
		// to z = -6, then hides all message panels.
		GameObject.Find("Bar").transform.position = new Vector3(-575f,-178f,0);
		GameObject.Find("OpenBar").transform.position = new Vector3(-374f,-191f,-6);
		foreach(GameObject g in MessageList){
			g.transform.position = new Vector3(18,450,-3);
		}
	}
	
	void AboutBtn(){
		Debug.Log("About Message");
		ShowMessageBox("About");
	}
	
	void HightestBtn(){
		Debug.Log("Highest Score");
		tk2dTextMesh textmesh = GameObject.Find("HightestTextMesh").GetComponent<tk2dTextMesh>();
		textmesh.text = PlayerInfo.GetInstance().GetHightestScore().ToString();
		textmesh.Commit();
		ShowMessageBox("Hightest");
	}
	
	void StarBtn(){
		Debug.Log("StarCount");
		tk2dTextMesh textmesh = GameObject.Find("StarCountTextMesh").GetComponent<tk2dTextMesh>();
		textmesh.text = PlayerInfo.GetInstance().GetStarCount().ToString();
		textmesh.Commit();
		ShowMessageBox("StarCount");
	}
	
	void RecordBtn(){
	}
	
	void ShowMessageBox(string str){
		foreach(GameObject g in MessageList){
			g.transform.position = new Vector3(18,450,-3);
		}
		// The lookup is by name, so str must match a scene object: About, Hightest or StarCount.
		GameObject.Find(str).transform.position = new Vector3(18,50,-3);
	}
	
	void OpenBar(){
		Debug.Log("open bar");
		GameObject.Find("Bar").transform.position = new Vector3(-75f,-178f,-5);
		GameObject.Find("OpenBar").transform.position = new Vector3(-474f,-191f,0);
	}
	
	public void SettingBtn(){
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		// Cleared before the box appears, so a second tap on any guarded button does nothing until
		// the box's own close handler sets the flag again.
		PlayerInfo.GetInstance().bClickFirst = false;
		GameObject.Find("SettingBox").transform.position = new Vector3(0,0,-2);
	}
	
	public void ExitBtn(){
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		PlayerInfo.GetInstance().bClickFirst = false;
		GameObject.Find("ExitBox").transform.position = new Vector3(0,0,-2);
	}
	
	public void RankingListBtn(){
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		PlayerInfo.GetInstance().bClickFirst = false;
		GameObject.Find("RankingListBox").transform.position = new Vector3(0,0,-2);
		// The rank texts are refilled each time the box opens, so records added since the scene
		// loaded are shown.
		GameObject.Find("RankingListBox").GetComponent<RankingList>().ShowRankingList();
	}
}
