/*
 * Process-wide singleton holding the current run's stars and journey, and reading and writing
 * saved values through PlayerPrefs: the star total, the score history, free chances and the gift
 * package. Scores are kept as one space-separated string under "Record", which GetRecord parses,
 * sorts and returns highest first. The first construction on a fresh install seeds FreeChance and
 * GiftPackage to 0.
 */
using UnityEngine;
using System.Text;

public class PlayerInfo 
{
    public int m_curStarCount;
    public int m_nHightestScore;
    public int m_nStarCount;
	public int m_nFreeChance;
	
    public bool   IsPlaySound  = true;
    public bool   IsPlayEffect = true;

    public float  m_Journey;
    public string m_ScoreRecord = string.Empty;

    public bool bClickFirst = true;
    public bool bClickSec = true;
    public bool bClickTre = true;


    private static PlayerInfo _playerinfo = null;

    /// <summary>
    /// IsFirstTime sets its stored flag to 0 on the first call, so the seeding runs only while that
    /// flag is absent or 1.
    /// </summary>
    private PlayerInfo()
    {
        if ( IsFirstTime() )
			{
				PlayerPrefs.SetInt( "FreeChance",0 );
				PlayerPrefs.SetInt( "GiftPackage",0);
			}
    }
	
	 /// <summary>
	 /// The instance is created lazily on the first call and reused afterwards.
	 /// </summary>
	 public static PlayerInfo GetInstance()
    {
        if (_playerinfo == null)
        {
            _playerinfo = new PlayerInfo();
        }
        return _playerinfo;
    }
	
	// StarCount
	
	public void SetStarCount( int StarCount )
	{
		m_nStarCount = StarCount;
		PlayerPrefs.SetInt("StarCount", m_nStarCount);
	}
	
	public int GetStarCount()
	{
		// Falls back to the cached field when no "StarCount" key is stored.
		m_nStarCount = PlayerPrefs.GetInt( "StarCount", m_nStarCount );
		return m_nStarCount;
	}
	
	public void AddStarCount( int StarCount )
	{
		// Adds to the stored total rather than the field, so the saved value is the one that
		// grows.
		m_nStarCount = PlayerPrefs.GetInt( "StarCount", 0 );
		m_nStarCount += StarCount;
		PlayerPrefs.SetInt( "StarCount",m_nStarCount );
	}
	
	// HightestScore
	public int GetHightestScore()
    {
        // The best score is the top entry of GetRecord, or 0 when nothing is recorded.
        return GetRecord( 1 )[0];
    }

    public void SetHightestScore()
    {
        PlayerPrefs.SetInt("HightestScore", m_nHightestScore);
    }
	
	public int GetResult()
    {
        // Whole journey units plus 2 per star; e.g. journey 123.7 with 5 stars gives 123 + 10 =
        // 133.
        return (int)m_Journey + m_curStarCount * 2;
    }

    public void AddResult()
    {
        // Appends the same score GetResult computes and adds this run's stars to the saved total.
        AddRecord( (int)m_Journey + m_curStarCount * 2);
        AddStarCount( m_curStarCount );
    }

    // 计算记录
    private void AddRecord( int Score )
    {
        m_ScoreRecord = PlayerPrefs.GetString( "Record", string.Empty );

        if( m_ScoreRecord == string.Empty )
        {
            // The first score gets no leading space, so Split(' ') in GetRecord yields no empty
            // token.
            m_ScoreRecord = string.Format( "{0}",Score.ToString());
        }
        else
        {
            m_ScoreRecord = string.Format( "{0} {1}",m_ScoreRecord, Score.ToString() );
        }

        PlayerPrefs.SetString( "Record", m_ScoreRecord );
    }

    //  计算记录
    public int[] GetRecord( int nCount )
    {
        // Sorts ascending and copies from the end; e.g. "30 120 75" with nCount 2 returns [120,
        // 75]. nCount is capped at the number of records, and an empty record returns a single 0;
        // int.Parse throws on any token that is not a number.
        m_ScoreRecord = PlayerPrefs.GetString( "Record",m_ScoreRecord);

        if( m_ScoreRecord.Length == 0 )
        {
            int[] ret = new int[1];
            ret[0] = 0;
            return ret;
        }

        string[] record = m_ScoreRecord.Split( ' ' );

        int nRecordCount = record.Length;

        int[] intRecord = new int[nRecordCount];

        for( int i = 0;i<nRecordCount;i++ )
        {
            intRecord[i] = int.Parse( record[i] );
        }

        System.Array.Sort( intRecord );

        if( nCount > nRecordCount )
        {
            nCount = nRecordCount;
        }

        int[] ret2 = new int[nCount];
        int nIndex = 0;
        for( int i = nRecordCount-1; i >= nRecordCount-nCount ;i-- )
        {
            ret2[nIndex] = intRecord[i];
            nIndex++;
        }

        return ret2;
    }

    private bool IsFirstTime()
    {
        int nRetCount = PlayerPrefs.GetInt("IsFirstTime",1);

        if ( nRetCount == 1 )
        {
            PlayerPrefs.SetInt( "IsFirstTime",0 );

            return true;
        }

        return false;
    }
	
	 public void SetFreeChance( int count )
    {
        m_nFreeChance = count;
        PlayerPrefs.SetInt("FreeChance",count);
    }
	
	public int GetFreeChance()
    {
        m_nFreeChance = PlayerPrefs.GetInt("FreeChance",0);
        return m_nFreeChance;
    }
	
	/// <summary>
	/// Writes the cached m_nFreeChance minus one, so GetFreeChance or SetFreeChance must have
	/// loaded the field first.
	/// </summary>
	public void SubFreeChance()
	{
		PlayerPrefs.SetInt( "FreeChance",m_nFreeChance-1 );
	}
	
	public int GetGiftPackage()
	{
		// With no default given, a missing key reads as 0.
		return PlayerPrefs.GetInt( "GiftPackage" ); 
	}
	
	public void SetGiftPackage( int count )
	{
		PlayerPrefs.SetInt( "GiftPackage",count );
	}

}
