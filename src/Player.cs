/*
 * Controls the runner. Touch or the W key gives one ground jump and one air jump. Collisions with
 * tagged objects collect stars, start timed power-ups (speed, extra jumps, enlargement) or end the
 * run. Per-frame helpers count the power-ups down, switch to the falling animation, place the
 * shadow and check for leaving the screen. Ending a run goes through ALiveBox, which opens the
 * lose menu, halts the current map and pauses both player and map; while IsPause is set, Update
 * does nothing, so every timer freezes too.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{
    //  玩家属性
    protected  Transform    m_transform;
    public     int          m_lifeTime;
    public     int          m_starCount;
    public     float        m_speed;
    /// <summary>
    /// Seconds between accepted jump inputs; PlayerControl reloads m_jumpCoolTime with this after
    /// each jump.
    /// </summary>
    public     float        m_jumpTime = 0.3f;

    //  状态
    float                   m_jumpCoolTime;
    
    private bool            bTouchGround = true;
    /// <summary>
    /// TouchGround allows the full jump, JumpOnce allows one more, and InSky allows none until a
    /// landing collision or the JumpCon power-up resets it.
    /// </summary>
    private JumpStatus      PlayerJumpStatus;

    //  外部属性
    private tk2dTextMesh    m_starMesh;
    private tk2dTextMesh    m_lifeMesh;
    private tk2dTextMesh    m_speedMesh;

    // Status
    private tk2dSpriteAnimator  m_playerAnima;
    private PlayerStatus        m_playerStatus;

    //  道具
    private float           fPreSpeed;
    /// <summary>
    /// Seconds left on each power-up; each is reset to 8 when it expires, so the next pickup lasts
    /// the full time.
    /// </summary>
    private float           m_speedUpTime = 8.0f;
    private float           m_jumpConTime = 8.0f;
    private float           m_biggerTime = 8.0f;

    private AudioSource     m_audioJump;
    private RoadControl     road;

    private bool            IsSpeedUp;
    private bool            IsJumpCon;
    private bool            IsBigger;
    private bool            IsDetectDown;

    /// <summary>
    /// Heights from consecutive frames, compared by DetectDown to catch the start of the fall.
    /// </summary>
    private float           fPreY;
    private float           fNowY;

    public bool             IsALiveTime;
    bool                    IsPause;

    /// <summary>
    /// Seconds left in the revive window; ALiveTimeDown counts it down from 6.
    /// </summary>
    float                   ALiveTime = 6.0f;

    private enum JumpStatus
    {
        TouchGround,
        JumpOnce,
        InSky
    }

    private enum PlayerStatus
    {
        Stand,
        Run,
        Jump
    }

	// Use this for initialization
	void Start () 
    {
        m_jumpCoolTime  = 0.0f;                  // 可以跳一次 
        m_transform     = gameObject.transform;
        m_playerAnima   = GetComponent<tk2dSpriteAnimator>();
        m_playerStatus  = PlayerStatus.Stand;
        m_playerAnima.Play("Stand");
        m_audioJump = GameObject.Find( "SoundJump" ).GetComponent<AudioSource>();

        //  界面上的状态
        m_starMesh = GameObject.Find( "StarMesh" ).GetComponent<tk2dTextMesh>();

        //  计算旅程
        PlayerInfo.GetInstance().m_Journey = 0.0f;

        IsPause = false;

	}
	
	// Update is called once per frame
	void Update () 
    {
        // Returning here also freezes the power-up timers, the revive timer and the off-screen
        // check.
        if( IsPause )
            return;

        PlayerControl();
        SpeedUp();
        JumpCon();
        Bigger();
        DetectDown();
        ShowShadow();
        ALiveTimeDown();

        IsPlayerOutScreen();
    }

    /*******************************************
     *          玩家控制
     ******************************************/   
    protected void PlayerControl()
    {
        m_jumpCoolTime -=  Time.deltaTime;

        // A held key or touch jumps again each time the 0.3-second cooldown lapses, so holding the
        // input also triggers the air jump.
        if( m_jumpCoolTime <=0 &&
			PlayerJumpStatus != JumpStatus.InSky )
        {
            //  使用手机跳
            if( (Input.touchCount>0) || Input.GetKey( KeyCode.W) )
            {
                Vector3 jumpPosition= m_transform.position;
                if( PlayerJumpStatus == JumpStatus.TouchGround )
                {
                    Rigidbody body = this.GetComponent<Rigidbody>();    //  用刚体的速度来模拟起跳
                    // Replaces only the vertical velocity, keeping horizontal motion; the air jump
                    // below uses 700 instead of 800.
                    body.velocity = new Vector3( body.velocity.x, 800.0f, body.velocity.z );
                    PlayerJumpStatus = JumpStatus.JumpOnce;

                    float fBlockHeight = GetComponent<BoxCollider>().size.y;
                    // Moves the smoke effect down by half the collider height, to the player's
                    // feet.
                    jumpPosition.y -= fBlockHeight / 2.0f;
                    GameObject PlayerEffect = GameObject.Find( "PlayerEffect" );
                    PlayerEffect.transform.position = jumpPosition;
                    PlayerEffect.GetComponent<tk2dSpriteAnimator>().Play( "Smoke" );
                }
                else if( PlayerJumpStatus == JumpStatus.JumpOnce )
                {
                    Rigidbody body = this.GetComponent<Rigidbody>();    //  用刚体的速度来模拟起跳
                    body.velocity = new Vector3( body.velocity.x, 700.0f, body.velocity.z );
                    PlayerJumpStatus = JumpStatus.InSky;
                }

                bTouchGround = false;
                m_jumpCoolTime = m_jumpTime;
                m_playerAnima.Play( "Jump" );
                m_playerStatus = PlayerStatus.Jump;
				
                //  播放跳跃音效
                m_audioJump.Play();

                IsDetectDown = true;
                // Both heights start equal so DetectDown waits for a frame in which y has actually
                // dropped.
                fNowY = jumpPosition.y;
                fPreY = jumpPosition.y;
            }
        }
    }

    /******************************************************
     *              碰撞处理
     *****************************************************/
    void OnCollisionEnter( Collision collision )
    {   
        // Tags are tested in sequence: Star returns at once, while SpeedUp, JumpCon and Bigger
        // fall through to the Enemy and BottomBoard checks and finally to the landing branch.
        if (collision.collider.tag.CompareTo("Star") == 0)
        {
            m_starCount++;
            m_starMesh.text = m_starCount.ToString();
            m_starMesh.Commit();
            return;
        }
        else if (collision.collider.tag.CompareTo("SpeedUp") == 0)
        {
            Debug.Log("加速");

            RoadControl road = GameObject.Find("Map").GetComponent<MapChange>().CurMap.GetComponent<MapControl>().m_curRoad ;
            // The pre-boost speed is saved only when no boost is running, so chained pickups still
            // restore the speed from before the first one.
            if (!IsSpeedUp )
                fPreSpeed = road.m_Speed ;
            IsSpeedUp = true;
            Destroy(collision.gameObject);
        }
        if (collision.collider.tag.CompareTo("JumpCon") == 0 )
        {
            IsJumpCon = true;
            Destroy(collision.gameObject);
        }
        if( collision.collider.tag.CompareTo("Bigger") == 0 )
        {
            IsBigger = true;
            Destroy(collision.gameObject);

            iTween.ScaleTo(gameObject, new Vector3( 1.4f, 1.4f, 1.0f ), 2.0f );
        }
        if (collision.collider.tag.CompareTo("Enemy") == 0)
        {
            //  可以用加强道具顶开障碍
            if (IsBigger)
            {
                iTween.ScaleTo(gameObject, new Vector3(1.0f, 1.0f, 1.0f), 2.0f);
                IsBigger = false;
                m_biggerTime = 8.0f;
                return;
            }
            else if( IsALiveTime )
            {
                PlayerALive();
                return;
            }
            else
            {

                // The run's stars are stored before ALiveBox so PlayerInfo can score the run.
                PlayerInfo.GetInstance().m_curStarCount = m_starCount;

                ALiveBox();
                return;
            }
        }
        // Any tag other than Enemy and BottomBoard reaches the landing branch below.
        if (collision.collider.tag.CompareTo("BottomBoard") == 0)
        {
            // During the revive window a fall onto the bottom board moves the player back to the
            // start point instead of ending the run.
            if (IsALiveTime)
            {
                PlayerALive();

            }
            else
            {
                PlayerInfo.GetInstance().m_curStarCount = m_starCount;
                ALiveBox();
            }
        }
        else
        {
            // Every other collision counts as a landing; it restores both jumps and switches to
            // the run animation only once.
            if (m_playerStatus != PlayerStatus.Run)
            {
                PlayerJumpStatus = JumpStatus.TouchGround;
                bTouchGround = true;
                m_playerAnima.Play("Run");
                m_playerStatus = PlayerStatus.Run;
            }
        }
    }


    /*********************************************************
    *                     各个道具的作用时间
     *                      加速
    *********************************************************/
    private void SpeedUp()
    {
        // For 8 seconds every running road of the current map is set to 800 each frame, overriding
        // MapControl's gradual increase. When time runs out, the speed saved at pickup is
        // restored.
        if( false == IsSpeedUp )
            return;

        List<GameObject> MapList = GameObject.Find("Map").GetComponent<MapChange>().CurMap.GetComponent<MapControl>().MapList;

        foreach (GameObject inMap in MapList )
        {
            if (inMap.GetComponent<RoadControl>().IsRun)
            {
                inMap.GetComponent<RoadControl>().SetSpeed( 800.0f );
            }
        }

        m_speedUpTime -= Time.deltaTime;
        if (m_speedUpTime <= 0)
        {
            IsSpeedUp = false;
            m_speedUpTime = 8.0f;

            foreach (GameObject inMap in MapList)
            {
                if (inMap.GetComponent<RoadControl>().IsRun)
                {
                    inMap.GetComponent<RoadControl>().SetSpeed(fPreSpeed);
                }
            }
        }
    }


    /**************************************************************
     *                      跳跃道具
    *************************************************************/
    private void JumpCon()
    {
        if (false == IsJumpCon)
            return;

        // Reset every frame while active, so the air jump is always available and InSky never
        // sticks.
        bTouchGround = true;
        PlayerJumpStatus = JumpStatus.JumpOnce;

        m_jumpConTime -= Time.deltaTime;
        if (m_jumpConTime <= 0)
        {
            m_jumpConTime = 8.0f;
            IsJumpCon = false;
        }
    }

    /*****************************************************
     *                  变大道具
     *********************************************************/
    private void Bigger()
    {
        if (false == IsBigger)
            return;

        m_biggerTime -= Time.deltaTime;
        if (m_biggerTime <= 0)
        {
            iTween.ScaleTo(gameObject, new Vector3(1.0f, 1.0f, 1.0f), 2.0f);
            IsBigger = false;
            // Resetting to 8 lets the next Bigger pickup last the full time.
            m_biggerTime = 8;
        }
    }

    /******************************************************
    *                     检查玩家跳的情况，松手则播下跳的动作
    *********************************************************/
    private void DetectDown()
    {
        if (false == IsDetectDown)
            return;

        // After a jump, the first frame whose y is below the previous frame's plays "JumpDown"
        // once and stops the check.
        fNowY = m_transform.position.y;

        if (fNowY < fPreY)
        {
            m_playerAnima.Play("JumpDown");
            m_playerStatus = PlayerStatus.Jump;

            IsDetectDown = false;
        }

        fPreY = fNowY;
    }

    /********************************************************
     *                  玩家跳时伴随的阴影
     *************************************************************/
    private void ShowShadow()
    {
        // The shadow follows the feet only while running, sitting 30 units lower while enlarged;
        // otherwise it is parked out of view at y -800.
        if (PlayerStatus.Run == m_playerStatus )
        {
            Vector3 shadowPosition = m_transform.position;

            float fBlockHeight = GetComponent<BoxCollider>().size.y;
            shadowPosition.y -= fBlockHeight / 2;

            if (IsBigger)
                shadowPosition.y -= 30;
            GameObject PlayerShadow = GameObject.Find("PlayerShadow");
            PlayerShadow.transform.position = shadowPosition;
        }
        else
        {
            GameObject PlayerShadow = GameObject.Find("PlayerShadow");
            PlayerShadow.transform.position = new Vector3(0, -800, -1);
        }
    }

    /********************************************************
     *              复活盒子
     * *****************************************************/
    public void ALiveBox()
    {
        // Below 10 paid revives, opens the lose menu with a revive offer; from the 10th on it
        // calls the menu's skip action directly. Otherwise nPays is indexed by pay_count (0 to 9
        // here), e.g. pay_count 2 shows attempt 3 and nPays[2] = 4, while GiftPackage 0 shows the
        // fixed first offer instead.
        if (UIControl.pay_count < 10)
        {
            tk2dTextMesh LoseStarMesh = GameObject.Find("LoseStarCountTextMesh").GetComponent<tk2dTextMesh>();
            LoseStarMesh.text = m_starCount.ToString();
            LoseStarMesh.Commit();

            GameObject.Find("LoseMenu").transform.position = new Vector3(0, 0, -4);

            GameObject.Find("Sound").GetComponent<AudioSource>().Stop();

            GameObject Map = GameObject.Find("Map").GetComponent<MapChange>().CurMap;
            // Clearing IsActive stops the map's road switching, speed-up and journey counting
            // while the menu is shown.
            Map.GetComponent<MapControl>().IsActive = false;
			
			int []nPays = new int[10];
			nPays[0] = 1;
			nPays[1] = 2;
			nPays[2] = 4;
			nPays[3] = 5;
			nPays[4] = 6;
			nPays[5] = 8;
			nPays[6] = 10;
			nPays[7] = 15;
			nPays[8] = 20;
			nPays[9] = 30;
			
			if( PlayerInfo.GetInstance().GetGiftPackage() == 0 )
			{
			GameObject.Find("Text1").GetComponent<TextMesh>().text = "购买复活礼包1";
			GameObject.Find("Text2").GetComponent<TextMesh>().text = "花费 0.01 元";
			}
			else
			{
				GameObject.Find("Text1").GetComponent<TextMesh>().text = "购买第 " +(UIControl.pay_count+1)+ " 次复活";
				GameObject.Find("Text2").GetComponent<TextMesh>().text = "花费 " + nPays[UIControl.pay_count]  + " 元" ;
			}
			
            GameObject.Find("LoseMenu").GetComponent<UIControl>().StartAliveTimeDown();

            // Pausing the player also stops IsPlayerOutScreen, so the menu is not reopened on the
            // following frames.
            OnPause();
            GameObject.Find("Map").GetComponent<MapChange>().OnPause();
        }
        else
        {
            GameObject.Find("LoseMenu").GetComponent<UIControl>().SkipBtn();
        }
    }

    /// <summary>
    /// While IsALiveTime is set, counts down 6 seconds and then re-enables the "Player"
    /// MeshRenderer and resets the timer for the next revive.
    /// </summary>
    protected void ALiveTimeDown()
    {
        if (!IsALiveTime)
            return;

        ALiveTime -= Time.deltaTime;
        if (ALiveTime <= 0)
        {
            IsALiveTime = false;
            ALiveTime = 6;
            GameObject.Find("Player").GetComponent<MeshRenderer>().enabled = true;
        }

    }

    protected void PlayerALive( )
    {
        // A revive puts the player at the fixed point (-290, 174, -1).
        GameObject.Find("Player").transform.position = new Vector3(-290, 174, -1);
    }

    protected void IsPlayerOutScreen( )
    {
        // Falling behind x -500 ends the run, as an enemy hit without protection does.
        if( m_transform.position.x < -500 )
        {
            PlayerInfo.GetInstance().m_curStarCount = m_starCount;
            ALiveBox();
        }
    }

    public void OnPause()
    {
        IsPause = true;
    }

    public void OnResume()
    {
        IsPause = false;
    }
}
