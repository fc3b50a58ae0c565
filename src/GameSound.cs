/*
 * Sets the volumes of the "Sound" object and its child sources at scene start from PlayerInfo's
 * flags. IsPlaySound decides the parent source and also starts it playing when on; IsPlayEffect
 * then decides every child source.
 */
using UnityEngine;

public class GameSound : MonoBehaviour 
{
	protected GameObject ObjSound;

	// Use this for initialization
	void Start () 
	{
		ObjSound = GameObject.Find( "Sound" );
		if( PlayerInfo.GetInstance().IsPlaySound )
		{
			GameObject  Sound = GameObject.Find( "Sound" );

			Sound.GetComponent<AudioSource>().volume = 1.0f;
			Sound.GetComponent<AudioSource>().Play();
			// Child volumes are set here as well, but the IsPlayEffect block below runs afterwards
			// and overwrites every child, so in the end only the parent follows IsPlaySound.
			foreach( Transform child in Sound.transform )
			{
				child.GetComponent<AudioSource>().volume = 1.0f;
			}
		}
		else
		{
			GameObject Sound = GameObject.Find( "Sound" );
			Sound.GetComponent<AudioSource>().volume = 0.0f;
			foreach( Transform child in Sound.transform )
			{
				child.GetComponent<AudioSource>().volume = 0.0f;
			}
		}

		if( PlayerInfo.GetInstance().IsPlayEffect )
		{
			GameObject Sound = GameObject.Find( "Sound" );

			foreach( Transform child in Sound.transform )
			{
				child.GetComponent<AudioSource>().volume = 1.0f;
			}
		}
		else
		{
			GameObject Sound = GameObject.Find( "Sound" );
			foreach( Transform child in Sound.transform )
			{
				child.GetComponent<AudioSource>().volume = 0.0f;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
