/*
 * Runs one map built from road segments, namely the child objects of this transform, each carrying
 * a RoadControl. Run collects the children once, turns each road's m_difficult into a cumulative
 * probability table and starts the first road. When the running road reports IsEnd, Update picks
 * another by weighted random choice, never the one just run, and starts it at the right edge. Each
 * frame it also nudges the road speed up and adds distance to PlayerInfo's journey, which is shown
 * in a text mesh. Stop parks every road off-screen and clears IsActive.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapControl : MonoBehaviour 
{
    public List<GameObject> MapList = new List<GameObject>();   //  小地图的集合
    protected List<int>     MapDifficult = new List<int>();
    public int              nMapCount = 6;						//  小地图的数目
    private int             nTotalDifficult;
    /// <summary>
    /// Has 100 entries, so AddMap can index at most 100 roads; after AddMap, entry i is the
    /// cumulative share of roads 0 to i.
    /// </summary>
    private float[]         fProbability = new float[100];      //  每个小地图的概率
    public RoadControl      m_curRoad;
    public float            m_curRoadSpeed;

    private GameObject		m_Road;

    /// <summary>
    /// Index into MapList of the road running now; stays -1 until InitMap sets it to 0.
    /// </summary>
    private int             m_nCurMap = -1;
    private int             m_nNextMap = -1;

    private System.DateTime PreTime;
    private System.DateTime CurTime;

    //  速度提高的速率
    private double          fTimeUp = 1.0;
    private double          SpeedUpTime = 8.0;
    /// <summary>
    /// Speed added so far in the current 6-second window; starting at 30 means UpRoad adds nothing
    /// until RoadSpeedUp first zeroes it.
    /// </summary>
    private double          CurSpeedRate = 30.0;

    private tk2dTextMesh    SpeedText;
    private int             m_nBlockCount;

    public bool IsActive;

    /// <summary>
    /// Finds the first cumulative entry not below a random value; e.g. difficulties 1, 1, 2 give
    /// 0.25, 0.5, 1.0, and a draw of 0.4 picks index 1. The draw is repeated while it lands on the
    /// current road.
    /// </summary>
    private int ChooseMap()
    {
        int nCount = MapList.Count;
        int nChooseMap =0;
        do
        {
            float fRandom = Random.value;
            nChooseMap = 0;
            for( ;nChooseMap <nCount ;nChooseMap++)
            {
                if( fRandom <= fProbability[nChooseMap] )
                {
                    break;
                }
            }
        } while ( m_nCurMap == nChooseMap );

        // Float rounding can leave the last cumulative entry just under 1, letting the scan run
        // past the end; the index is pulled back to the last road.
        if( nChooseMap >= nCount )
            nChooseMap = nCount-1;

        return nChooseMap;
    }

    private void RunMap()
    {
        m_curRoad.Run();
        m_curRoad.SetSpeed( m_curRoadSpeed );
        m_nBlockCount++;
    }

    private void AddMap()
    {
        int nIndex=0;

        foreach( Transform child in transform )
        {
            GameObject Map = child.gameObject;

            if( null == Map )
                continue;

            MapList.Add( Map );

            RoadControl Road = Map.GetComponent<RoadControl>();

            nTotalDifficult += Road.m_difficult;

            fProbability[nIndex] = Road.m_difficult;

            nIndex++;
        }

        // When every difficulty is 0 each road gets an equal share of 1/nMapCount, avoiding a
        // division by zero.
        if( 0 == nTotalDifficult)
        {
            for( int i=0;i<nMapCount;i++)
            {
                fProbability[i] = 1.0f/nMapCount;
            }
        }
        else
        {
            for( int i=0;i<nMapCount;i++)
            {
                fProbability[i] = fProbability[i] /nTotalDifficult;
            }
        }

        // Prefix sum turns shares into upper bounds; e.g. shares 0.2, 0.3, 0.5 become 0.2, 0.5,
        // 1.0.
        for( int i=1;i<nMapCount;i++)
        {
            fProbability[i] += fProbability[i-1];
        }
    }

    /// <summary>
    /// The first road is always index 0, placed at x -430.
    /// </summary>
    private void InitMap()
    {
        m_nCurMap = 0;
		
		
        m_Road = MapList[m_nCurMap];
        m_Road.transform.position = new Vector3( -430, -240, 0 );
        m_curRoad = m_Road.GetComponent<RoadControl>();
        m_curRoad.SetSpeed( m_curRoadSpeed );

        RunMap();
    }

    private void RunNextRoad()
    {
        // The outgoing road's speed is saved so RunMap starts the new road at it.
        m_curRoadSpeed = m_curRoad.m_Speed;

        m_nCurMap = ChooseMap();
        m_Road = MapList[m_nCurMap];
        // New roads enter at x 430, the mirror of InitMap's -430.
        m_Road.transform.position = new Vector3( 430, -240, 0 );
        m_curRoad = m_Road.GetComponent<RoadControl>();

        RunMap();

    }
    
    void Start () 
    {  
    }
	
	// Update is called once per frame
	void Update () 
    {
        if( IsActive )
        {
 	        if( m_curRoad.IsEnd )
            {
                // Cleared before switching so one road end triggers only one switch.
                m_curRoad.IsEnd = false;
                RunNextRoad();
            }

            RoadSpeedUp();
            UpRoad();

            // Distance grows by speed/100 per second; at speed 450 that is 4.5 per second.
            float fJourney = m_curRoad.m_Speed /100 * Time.deltaTime;  // 计算里程

            PlayerInfo.GetInstance().m_Journey += fJourney;
            SpeedText.text = (( int)PlayerInfo.GetInstance().m_Journey).ToString();
            SpeedText.Commit();
        }
    }

    /// <summary>
    /// Whenever more than 6 seconds have passed since PreTime, opens a new window by zeroing
    /// CurSpeedRate.
    /// </summary>
    private void RoadSpeedUp()
    {
        CurTime = System.DateTime.Now;
        System.TimeSpan span = CurTime - PreTime;

        if( span.TotalSeconds > 6.0 )
        {
            PreTime = CurTime;
            CurSpeedRate = 0;
        }
    }

    /// <summary>
    /// Adds 0.1 per frame until CurSpeedRate exceeds fTimeUp (about 1.0 in total per window) and
    /// adds nothing while the speed is above 800.
    /// </summary>
    private void UpRoad()
    {
        if( CurSpeedRate > fTimeUp )
            return;

        if( m_curRoad.m_Speed > 800.0f )
            return;

        float SpeedUpRate = 0.1f;
        CurSpeedRate += SpeedUpRate;

        m_curRoad.SetSpeed( m_curRoad.m_Speed + SpeedUpRate );
        m_curRoadSpeed = m_curRoad.m_Speed + SpeedUpRate;
    }

    public int GetBlockCount()
    {
        return m_nBlockCount;
    }

    /// <summary>
    /// Order matters: AddMap fills MapList before the roads are parked at (2000, -800), and
    /// m_curRoadSpeed is set before InitMap applies it. The block count is reset to 0 and then
    /// becomes 1 in InitMap's RunMap.
    /// </summary>
    public void Run( int nSpeed )
    {
        SpeedText = GameObject.Find( "SpeedMesh" ).GetComponent<tk2dTextMesh>();


        // Roads are collected only on the first Run; later runs reuse the same list.
        if( 0 == MapList.Count )
        {
            AddMap();
        }



        foreach( GameObject map in MapList )
        {
            map.GetComponent<RoadControl>().IsRun = false;
            map.transform.position = new Vector3( 2000.0f, -800.0f, 0.0f );
        }

        m_nBlockCount = 0;

        PreTime         = System.DateTime.Now;      //  计算加速
        m_curRoadSpeed  = nSpeed;
        InitMap();

        IsActive = true;
    }

    public void Stop()
    {
        foreach( GameObject map in MapList )
        {
            map.GetComponent<RoadControl>().IsRun = false;
            // Clearing IsEnd keeps an earlier end flag from triggering a switch as soon as the map
            // runs again.
            map.GetComponent<RoadControl>().IsEnd = false;
            map.transform.position = new Vector3( -1000.0f, -1000.0f, 0.0f );
        }

        IsActive = false;
    }

    public void OnPause()
    {
        foreach( GameObject map in MapList )
        {
            map.GetComponent<RoadControl>().OnPause();
        }
    }

    public void OnResume()
    {
        foreach( GameObject map in MapList )
        {
            map.GetComponent<RoadControl>().OnResume();
        }
    }


}
