/*
 * Writes the records returned by GetRecord(5) into text meshes named Rank1TextMesh onward, index 0
 * going to Rank1. Closing parks the box at y = -800 and sets bClickFirst again.
 */
using UnityEngine;

public class RankingList : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void RankingListConfirmBtn(){
		PlayerInfo.GetInstance().bClickFirst = true;
		GameObject.Find("RankingListBox").transform.position = new Vector3(0,-800,-2);
	}
	
	public void ShowRankingList(){
		int[] rankArray = PlayerInfo.GetInstance().GetRecord(5);
		int len = rankArray.Length;	
		for(int i=0;i<len;i++){
			string str1 = string.Format(@"Rank{0}TextMesh",i+1);
		    tk2dTextMesh textmesh = GameObject.Find(str1).GetComponent<tk2dTextMesh>();
		    textmesh.text = rankArray[i].ToString();
		    textmesh.Commit();			
		}
	}
}
