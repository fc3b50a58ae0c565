/*
 * Fills the result screen when it loads. It resets the revive purchase counter and swaps in a
 * highest-score background if the new score beats the first stored record. It then shows the score
 * and the journey length, and records the result only after that.
 */
using UnityEngine;

public class GameResult : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	    UIControl.pay_count=0;
		int[] rankArray = PlayerInfo.GetInstance().GetRecord(2);
		int nresult = PlayerInfo.GetInstance().GetResult();
		if(nresult>rankArray[0]){
			GameObject.Find("ResBack").GetComponent<tk2dSprite>().SetSprite("highest_score");
		}
		
		tk2dTextMesh textmesh = GameObject.Find("ScoreTextMesh").GetComponent<tk2dTextMesh>();
		textmesh.text = nresult.ToString();
		textmesh.Commit();
		
		tk2dTextMesh textmesh1 = GameObject.Find("RoadLen").GetComponent<tk2dTextMesh>();
        // The cast truncates, so a journey of 123.9 shows as 123.
        textmesh1.text = ((int)(PlayerInfo.GetInstance().m_Journey)).ToString();
		textmesh1.Commit();
		
		// Added after the comparison above, so the new score is checked against earlier records
		// and never against itself.
		PlayerInfo.GetInstance().AddResult();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
