/*
 * Drives the settings box. On start, PlayerInfo's flags decide whether the Sound source plays or
 * stops and whether the music and effect icons show box or x. The two toggle buttons flip a flag
 * together with its icon, and for music also the playback. SureBtn hides the box and sets
 * bClickFirst again.
 */
using UnityEngine;

public class Setting : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(PlayerInfo.GetInstance().IsPlaySound){
			GameObject.Find("Sound").GetComponent<AudioSource>().Play();
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
		}else{
			GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
		}
		
		if(PlayerInfo.GetInstance().IsPlayEffect){
			GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
		}else{
			GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Passes this object's name and the callback name, so the activity's reply arrives through
	/// isMusicEnaledResult.
	/// </summary>
	void isMusicEnaled(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("isMusicEnaled",gameObject.name,"isMusicEnaledResult");
	}
	
	void isMusicEnaledResult(string result){
		// Any reply other than true or false, in any case, throws here and leaves the settings as
		// they were.
		bool res = bool.Parse(result);
		// One answer sets music and effects together: true turns both on, false turns both off.
		if(res){
			
			PlayerInfo.GetInstance().IsPlaySound = true;
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
			GameObject.Find("Sound").GetComponent<AudioSource>().Play();
			
			PlayerInfo.GetInstance().IsPlayEffect = true;
		    GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
			
		}else{
			
			PlayerInfo.GetInstance().IsPlaySound = false;
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
			GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
			
			PlayerInfo.GetInstance().IsPlayEffect = false;
		    GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
		}
	}
	
	public void IsStopMusicBtn(){
		Debug.Log("Sound");
		if(PlayerInfo.GetInstance().IsPlaySound){
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
			GameObject.Find("Sound").GetComponent<AudioSource>().Stop();
			PlayerInfo.GetInstance().IsPlaySound = false;
		}else{
			GameObject.Find("MusicPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
			GameObject.Find("Sound").GetComponent<AudioSource>().Play();
			PlayerInfo.GetInstance().IsPlaySound = true;
		}
	}
	
	public void IsStopEffectBtn(){
		Debug.Log("Effect");
		// Effects have no audio source here, so only the flag and the icon change.
		if(PlayerInfo.GetInstance().IsPlayEffect){
			GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("x");
			PlayerInfo.GetInstance().IsPlayEffect = false;
		}else{
			GameObject.Find("EffectPlayItem").GetComponent<tk2dSprite>().SetSprite("box");
			PlayerInfo.GetInstance().IsPlayEffect = true;
		}
	}
	
	public void SureBtn(){
		// Sets again the flag that GameStart.SettingBtn cleared, so the other guarded buttons
		// respond.
		PlayerInfo.GetInstance().bClickFirst = true;
		GameObject.Find("SettingBox").transform.position = new Vector3(0,-800,-2);
	}
}
