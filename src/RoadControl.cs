/*
 * Moves one road segment left while it runs, and recycles it. At start it records which stars sit
 * beneath it and where each power-up sits. On every later Run it shows the stars again and spawns
 * new power-ups at those spots. Pause flags freeze both the movement and the end checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadControl : MonoBehaviour {
	
	protected Transform m_transform;
	public float m_Speed = 200;
	public int m_difficult = 10;
	public bool IsEnd = false;
	public bool IsRun = false;
	/// <summary>
	/// 640 × 4 = 2560 units of road.
	/// </summary>
	private float fMapLen = 640.0f*4f;
	
	public Transform m_Star;
	public Transform m_SpeedUp;
	public Transform m_JumpCon;
	public Transform m_Bigger;
	
	private bool IsPause = false;
	
	//保存道具信息
	protected struct ToolPos{
		/// <summary>
		/// 1 is SpeedUp, 2 is JumpCon and 3 is Bigger; ReBuildStar picks the prefab by the same
		/// numbers.
		/// </summary>
		public int Type;
		/// <summary>
		/// The tool's world position minus the road's position at record time; it is applied later
		/// as localPosition.
		/// </summary>
		public Vector3 Pos;
	}
	
	protected List<Vector3> PosList = new List<Vector3>();
	//保存星星的列表
	protected List<Transform> StarList = new List<Transform>();
	//保存道具列表
	protected List<ToolPos> ToolList = new List<ToolPos>();
	
	protected bool IsFirst = true;
	// Use this for initialization
	void Start () {
		IsPause = false;
		m_transform = transform;
        RecordPosForStar();
	}
	
	// Update is called once per frame
	void Update () {
		if(IsPause)
			return;
		if(!IsEnd){
			// With fMapLen 2560, IsEnd turns true once x reaches -2160, 400 units before the end.
			// The check is skipped while IsEnd stays true.
			if(m_transform.position.x<=-fMapLen+400.0f){
			      IsEnd = true;
			}
			
		}
		// At x ≤ -2960 the segment stops, clears IsEnd for the next run and is parked at -1000,
		// which is past the check, so it fires once until Run is called again.
		if(m_transform.position.x<=-fMapLen-400.0f){
			IsRun = false;
			IsEnd = false;
			m_transform.position = new Vector3(-1000,-1000,0);
		}
		if(IsRun){
			m_transform.Translate(new Vector3(-m_Speed*Time.deltaTime,0,0));
		}
	}
	
	public void SetSpeed(float fSpeed){
		m_Speed = fSpeed;
	}
	
	public void Run(){
		IsRun = true;
		// The first run uses the objects already placed in the scene, so only later runs need
		// restoring.
		if(IsFirst){	
		    IsFirst = false;
		}else{
			ReBuildStar();
		}
	}
	
	//记录星星列表中，没个星星的位置
	protected void RecordPosForStar(){
		// Walks exactly four levels of children (grounds, ground, block, tool). Tagged objects at
		// any other depth are not recorded.
		foreach(Transform groundsComponent in m_transform){
			foreach(Transform groundComponent in groundsComponent){
				foreach(Transform blockComponent in groundComponent){
				    foreach(Transform toolComponent in blockComponent){
					    if(toolComponent.tag.CompareTo("Star")==0){
						    StarList.Add(toolComponent);
					    }else if(toolComponent.tag.CompareTo("SpeedUp")==0){
						         ToolPos tool = new ToolPos();
						         tool.Type = 1;
						         tool.Pos = toolComponent.position - m_transform.position;
						         ToolList.Add(tool);
					    }else if(toolComponent.tag.CompareTo("JumpCon")==0){
						     ToolPos tool = new ToolPos();
						     tool.Type = 2;
						     tool.Pos = toolComponent.position - m_transform.position;
						     ToolList.Add(tool);
				        }else if(toolComponent.tag.CompareTo("Bigger")==0){
						    ToolPos tool = new ToolPos();
						    tool.Type = 3;
						    tool.Pos = toolComponent.position - m_transform.position;
						     ToolList.Add(tool);
					     }
				    }
				}
			}
		}
	}
	
	//根据以前记录的位置，重新生成星星
	protected void ReBuildStar(){
		// Stars are shown again in place through star.Show, while each recorded power-up gets a
		// new instance parented to this road.
		foreach(Transform toolComponent in StarList){
			toolComponent.gameObject.GetComponent<star>().Show();
		}
		foreach(ToolPos tool in ToolList){
			Transform instance=null;
			switch(tool.Type){
				case 1:instance = Instantiate(m_SpeedUp) as Transform;break;
				case 2:instance = Instantiate(m_JumpCon) as Transform;break;
				case 3:instance = Instantiate(m_Bigger) as Transform;break;
				default:break;
			}
			instance.parent = m_transform;
			instance.localPosition = tool.Pos;
		}
	}
	
	public void OnPause(){
		IsPause = true;
	}
	public void OnResume(){
		IsPause = false;
	}
}
