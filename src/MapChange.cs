/*
 * Cycles play among three road maps in a fixed ring, starting with winter and then going to dry
 * land, spring and back to winter. Each map's MapControl counts the road blocks it has started.
 * Once that count passes a randomly rolled threshold, Update shakes the camera, sweeps the "Front"
 * object across the screen and switches to the next map. The current road speed is carried over to
 * the new map. A switch shows only the matching background plane and stops the other two maps, and
 * pause and resume are forwarded to whichever map is current.
 */
using UnityEngine;

public class MapChange : MonoBehaviour 
{
    private int m_nMapBlockCount;

    /// <summary>
    /// Minimum switch threshold; GetMapBlockCount adds a random 0 to 9 on top of it.
    /// </summary>
    private int m_BaseBlock = 4;                   //  block的基数
    /// <summary>
    /// Speed handed to the next map's Run; starts at 450 for the first map and afterwards holds the
    /// outgoing map's road speed.
    /// </summary>
    private int m_RoadSpeed = 450;

    private GameObject MapSpring;
    private GameObject MapWinter;
    private GameObject MapDryLand;

    private GameObject BGSpring;
    private GameObject BGWinter;
    private GameObject BGDryLand;

    public GameObject CurMap;//  当前使用的Map

    private MapStatus m_MapStatus;

	// Use this for initialization
	void Start () 
    {
        MapSpring   = GameObject.Find( "MapSpring");
        MapWinter   = GameObject.Find( "MapWinter" );
        MapDryLand  = GameObject.Find( "MapDryLand" );

        BGSpring = GameObject.Find( "SpringPlane" );
        BGWinter = GameObject.Find( "WinterPlane" );
        BGDryLand = GameObject.Find( "DryLandPlane" );

	    // The first map is always winter.
        UseMapWinter();
	}
	
	// Update is called once per frame
	void Update () 
    {
        int nCurMapBlockCount = CurMap.GetComponent<MapControl>().GetBlockCount();

        // Each Use* call restarts the new map's block count and rerolls m_nMapBlockCount, so this
        // fires once per map; e.g. with threshold 7 the switch happens on the frame the map starts
        // its 8th road.
        if( nCurMapBlockCount > m_nMapBlockCount )
        {
            GameObject MainCamera = GameObject.Find( "tk2dCamera" );
            iTween.ShakePosition( MainCamera,iTween.Hash( "x", 4, "y", 4, "z", 0, "time", 2 ) );

            GameObject Front = GameObject.Find( "Front" );
            Front.transform.position = new Vector3( 540.0f,0.0f,-20.0f);
            iTween.MoveTo( Front, new Vector3( -1040,0,-20 ), 2.0f );

            // Read before switching so the new map continues at the speed the old one had reached.
            m_RoadSpeed = (int)CurMap.GetComponent<MapControl>().m_curRoadSpeed;

            if( m_MapStatus == MapStatus.Spring )
            {
                UseMapWinter();
            }
            else if( m_MapStatus == MapStatus.Winter )
            {
                UseMapDryLand();
            }
            else if( m_MapStatus == MapStatus.DryLand )
            {
                UseMapSpring();
            }
			
			
			
        }
	}

    /// <summary>
    /// Random.value lies in [0,1], so nChangeCount is normally 0 to 9 and the threshold 4 to 13;
    /// the result is also stored in m_nMapBlockCount, which Update compares against.
    /// </summary>
    private int GetMapBlockCount()
    {
        int nChangeCount = (int)(Random.value * 10);
        m_nMapBlockCount =  m_BaseBlock + nChangeCount;
        return m_nMapBlockCount;
    }

    private void UseMapSpring()
    {
        GetMapBlockCount();

        CurMap = MapSpring;
        m_MapStatus = MapStatus.Spring;

        MapSpring.GetComponent<MapControl>().Run( m_RoadSpeed );

        BGSpring.SetActive( true );
        BGWinter.SetActive( false );
        BGDryLand.SetActive( false );

        // Stop parks the other maps' roads off-screen and clears their IsActive, so only the
        // current map runs its Update logic.
        MapWinter.GetComponent<MapControl>().Stop();
        MapDryLand.GetComponent<MapControl>().Stop();
    }

    private void UseMapWinter()
    {
        GetMapBlockCount();

        CurMap = MapWinter;
        m_MapStatus = MapStatus.Winter;

        BGSpring.SetActive( false );
        BGWinter.SetActive( true );
        BGDryLand.SetActive( false );

        MapWinter.GetComponent<MapControl>().Run( m_RoadSpeed );

        MapSpring.GetComponent<MapControl>().Stop();
        MapDryLand.GetComponent<MapControl>().Stop();
    }

    private void UseMapDryLand()
    {
        GetMapBlockCount();

        CurMap = MapDryLand;
        m_MapStatus = MapStatus.DryLand;



        BGSpring.SetActive( false );
        BGWinter.SetActive( false );
        BGDryLand.SetActive( true );

        MapDryLand.GetComponent<MapControl>().Run( m_RoadSpeed );

        MapWinter.GetComponent<MapControl>().Stop();
        MapSpring.GetComponent<MapControl>().Stop();
    }

    /// <summary>
    /// Only the current map needs pausing, because the last switch already stopped the other two.
    /// </summary>
    public void OnPause()
    {
        CurMap.GetComponent<MapControl>().OnPause();
    }

    public void OnResume()
    {
        CurMap.GetComponent<MapControl>().OnResume();
    }

    private enum MapStatus
    {
        Spring,
        Winter,
        DryLand
    }
}
