/*
 * Runs the in-game menus. Pause and resume switch Time.timeScale, the music and the current map's
 * IsActive. The restart and main-page boxes use bClickFirst as a lock, like the title screen's
 * boxes. After a loss, an 8-second countdown offers revival from a stored free chance or through
 * an Android purchase whose reply arrives in getAndroidMsg. Timing out or skipping loads GameFail.
 */
using UnityEngine;
using System;

public class UIControl : MonoBehaviour {
	
	public bool IsAliveTimeDown = false;
	private tk2dTextMesh AliveTimeDownText;
	private string[] mm_paycode = new string[]{"MM_PAYCODE_PLACEHOLDER_1","MM_PAYCODE_PLACEHOLDER_2"};
	private string[] gamebase_paycode = new string[]{"001","002","003","004","005","006"};
	private string[] paycode = new string[]{"PAYCODE_PLACEHOLDER_1","PAYCODE_PLACEHOLDER_2","PAYCODE_PLACEHOLDER_3","PAYCODE_PLACEHOLDER_4","PAYCODE_PLACEHOLDER_5","PAYCODE_PLACEHOLDER_6"};
	private string[] good_id = new string[]{"020","030","040","060","080"};
	private string[] good_name = new string[]{"汇邦游戏2元充值","汇邦游戏3元充值","汇邦游戏4元充值","汇邦游戏6元充值","汇邦游戏8元充值"};
	private string[] amount = new string[]{"200","300","400","600","800"};
	private string[] good_inf = new string[]{"汇邦游戏2元充值大礼包，可以使游戏在本局游戏中复活。",
											 "汇邦游戏3元充值大礼包，可以使游戏在本局游戏中复活。",
											 "汇邦游戏4元充值大礼包，可以使游戏在本局游戏中复活。",
											 "汇邦游戏6元充值大礼包，可以使游戏在本局游戏中复活。",
											 "汇邦游戏8元充值大礼包，可以使游戏在本局游戏中复活。"};
	private string paycode_giftpackage = "MM_GIFTPACKAGE_PAYCODE_PLACEHOLDER";
	private string[] paycode_mm_qiang = new string[]{"MM_PAYCODE_PLACEHOLDER_02","MM_PAYCODE_PLACEHOLDER_03","MM_PAYCODE_PLACEHOLDER_04","MM_PAYCODE_PLACEHOLDER_05","MM_PAYCODE_PLACEHOLDER_06","MM_PAYCODE_PLACEHOLDER_07","MM_PAYCODE_PLACEHOLDER_08","MM_PAYCODE_PLACEHOLDER_09","MM_PAYCODE_PLACEHOLDER_10","MM_PAYCODE_PLACEHOLDER_11"};
	/// <summary>
	/// Static, so it lasts across scene loads. GameResult and RestartBoxBtn reset it, and buy
	/// clamps it to the last index of paycode_mm_qiang, which is 9 for ten entries.
	/// </summary>
	public static int pay_count = 0;
	
	/// <summary>
	/// Seconds left to choose revival; StartAliveTimeDown and the timeout both set it back to 8.
	/// </summary>
	private float AliveChooseTime = 8f;
	
	internal string buymsg = string.Empty;

	// Use this for initialization
	void Start () {
		AliveTimeDownText = GameObject.Find("AliveTimeDown").GetComponent<tk2dTextMesh>();
        
	}
	
	// Update is called once per frame
	void Update () {
		AliveTimeDown();
	}
	
	void GamePause(){
		Debug.Log("Pause Game");
		// A timeScale of 0 marks the game as paused, so repeated pause taps do nothing.
		if(Time.timeScale!=0){
			GameObject.Find("PauseBack").transform.position = new Vector3(0f,0f,-2f);
			Time.timeScale = 0;
            GameObject.Find("Sound").GetComponent<AudioSource>().Pause();
			GameObject Map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
			Map.GetComponent<MapControl>().IsActive = false;
		}
	}
	
	void RunGameAgain(){
		// Ignored while a confirm box holds the flag, which is why the cancel handlers below set
		// it before calling this.
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		
		GameObject.Find("PauseBack").transform.position = new Vector3(0f,800f,-2f);
		Time.timeScale = 1;
        GameObject.Find("Sound").GetComponent<AudioSource>().Play();
		GameObject Map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
		Map.GetComponent<MapControl>().IsActive = true;
		
	}
	
	void Restart(){
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		
		PlayerInfo.GetInstance().bClickFirst = false;
		GameObject.Find("Restart").transform.position = new Vector3(0f,0f,-4f);
	}
	
	void GotoMainpage(){
		if(!PlayerInfo.GetInstance().bClickFirst)
			return;
		
		PlayerInfo.GetInstance().bClickFirst = false;
		GameObject.Find("GoToMainPage").transform.position = new Vector3(0f,0f,-4f);
	}
	
	void buy(){
		// Clamps the index: with ten entries, a pay_count of 12 becomes 9, so repeat purchases
		// reuse the last one.
		if(pay_count>=paycode_mm_qiang.Length){
			pay_count=paycode_mm_qiang.Length-1;
		}
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				// When GetGiftPackage returns 0 the activity receives -1; otherwise it receives
				// the current pay_count.
				if(PlayerInfo.GetInstance().GetGiftPackage()==0){
					jo.Call("payinandroid",-1);
				}else{
					jo.Call("payinandroid",pay_count);
				}
			}
		}
	}
	void getAndroidMsg(string msg){
		buymsg = msg;
		// Only the exact reply success revives. Any other reply just restores timeScale, and
		// LoseMenu stays on screen.
		if(buymsg.Equals("success")){
			if(PlayerInfo.GetInstance().GetGiftPackage()==0){
				// The first success with gift package 0 sets the package to 100 and free chances
				// to 0; later successes only advance pay_count.
				PlayerInfo.GetInstance().SetGiftPackage(100);
				PlayerInfo.GetInstance().SetFreeChance(0);
			}else{
				pay_count++;
			}
			Time.timeScale = 1;
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
			// The same revive steps as ALiveBtn: reset the player, hide LoseMenu, resume the map
			// and the player, then stop the countdown.
			GameObject.Find("Player").transform.position = new Vector3(-290,174,-1);
			GameObject.Find("LoseMenu").transform.position = new Vector3(0,-500,0);
            GameObject.Find("Player").GetComponent<Player>().IsALiveTime = true;
            GameObject Map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
		    Map.GetComponent<MapControl>().IsActive = true;
            GameObject.Find("Map").GetComponent<MapChange>().OnResume();
            GameObject.Find("Player").GetComponent<Player>().OnResume();
			// Goes through LoseMenu's own UIControl, so the countdown stops whether or not this
			// script sits on that object.
			GameObject.Find("LoseMenu").GetComponent<UIControl>().StopAliveTimeDown();
		}else{
			Time.timeScale = 1;
		}
	}
	
	void ALiveBtn(){
		// A stored free chance revives at once; with none left, the game pauses and a purchase
		// starts.
		if(PlayerInfo.GetInstance().GetFreeChance()>0){
			PlayerInfo.GetInstance().SubFreeChance();
			Time.timeScale = 1;
            GameObject.Find("Sound").GetComponent<AudioSource>().Play();
			GameObject.Find("Player").transform.position = new Vector3(-290,174,-1);
			GameObject.Find("LoseMenu").transform.position = new Vector3(0,-500,0);
            GameObject.Find("Player").GetComponent<Player>().IsALiveTime = true;
            GameObject Map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
		    Map.GetComponent<MapControl>().IsActive = true;
            GameObject.Find("Map").GetComponent<MapChange>().OnResume();
            GameObject.Find("Player").GetComponent<Player>().OnResume();
			GameObject.Find("LoseMenu").GetComponent<UIControl>().StopAliveTimeDown();
		}else{
			// With timeScale 0, Time.deltaTime is 0, so the countdown freezes while the purchase
			// is pending.
			Time.timeScale = 0;
			buy();
			
		}
	}
	
	public void SkipBtn(){
		Time.timeScale = 1;
		Application.LoadLevel("GameFail");
	}
	
	void AliveTimeDown(){
		if(!IsAliveTimeDown)
			return ;
		
		AliveChooseTime -= Time.deltaTime;
	    // Shown truncated: 7.4 seconds left reads 7, and the last fraction below 1 reads 0.
	    AliveTimeDownText.text = ((int)AliveChooseTime).ToString();
		AliveTimeDownText.Commit();
		// When time runs out the countdown is reset to 8, and SkipBtn restores timeScale before
		// loading GameFail.
		if(AliveChooseTime<=0){
			IsAliveTimeDown = false;
			AliveChooseTime =8;
			SkipBtn();
		}
	}
	
	public void StartAliveTimeDown(){
		IsAliveTimeDown = true;
		AliveChooseTime = 8f;
	}
	
	public void StopAliveTimeDown() {
		IsAliveTimeDown = false;
	}
	
	public void RestartBoxBtn(){
		PlayerInfo.GetInstance().bClickFirst = true;
		// timeScale is global and a scene load keeps it, so it is set back to 1 before loading;
		// pay_count is reset so the new level starts at the first purchase index.
		Time.timeScale = 1;
		UIControl.pay_count=0;
		Application.LoadLevel("Level2");
	}
	
	public void CancleRestartBox(){
		// The flag is set before RunGameAgain, whose guard would otherwise skip the resume.
		PlayerInfo.GetInstance().bClickFirst = true;
		GameObject.Find("Restart").transform.position = new Vector3(0,-800,-2);
		RunGameAgain();
	}
	
	public void GoMainPage(){
		PlayerInfo.GetInstance().bClickFirst = true;
		Time.timeScale = 1;
		Application.LoadLevel("GameStart");
	}
	
	public void CloseGoToMainPage(){
		PlayerInfo.GetInstance().bClickFirst = true;
		GameObject.Find("GoToMainPage").transform.position = new Vector3(0,-800,-2);
		RunGameAgain();
	}

}
