/*
 * Loads the "Level2" scene asynchronously and, each frame, shows the load percentage in a text
 * mesh and slides the "Player" object rightwards in step with it.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {

	private AsyncOperation async;
	private int progress; 
	private tk2dTextMesh LoadProgress;
	private GameObject Player;

	void Start () 
	{
		// The coroutine runs up to its first yield inside StartCoroutine, so async is assigned
		// before the first Update reads it.
		StartCoroutine( loadScene() );
		LoadProgress = GameObject.Find("LoadTextMesh").GetComponent<tk2dTextMesh>();
		LoadProgress.text = "1%";
		LoadProgress.Commit();
		Player = GameObject.Find( "Player" );
	}
	
	// Update is called once per frame
	void Update () 
	{
		progress =(int)(async.progress*100);
		LoadProgress.text = progress.ToString();
		LoadProgress.Commit();
		// At 0% x is -422; at 50% it is -422 + 50*8 = -22.
		Player.transform.position = new Vector3( -422+progress*8, 66, 0 );
	}

	/*
	 * 加载关卡的Coroutine
	 * */
	private IEnumerator loadScene()
	{	
		UIControl.pay_count = 0;
		async =  Application.LoadLevelAsync( "Level2" );  
		yield return async;
	}
}
