/*
 * Keeps the game's audio clips, assigned in the inspector, in one place. Other scripts reach them
 * through the static Instance field instead of holding their own reference.
 */
using UnityEngine;

public class DSound : MonoBehaviour
{
	#region EXPOSED VARIABLES

	public AudioClip[] Appriciation_Positive;
	public AudioClip[] Appriciation_Nagative;

	// Clips
	public AudioClip GiveId;
	public AudioClip TakeID;
	public AudioClip CharcterTap1;
    #endregion

	#region BACKGROUND MUSIC

	public AudioClip BGClip;

	#endregion

	#region FOREGROUND SOUNDS

	public AudioClip Ambiance;

	#endregion

	#region VOCAL

	public AudioClip StartVocalNewBardinggate;
	public AudioClip EnterTheGate;
	public AudioClip ShowYourBoardingPass;
	public AudioClip Tap_On_Passanger;
    public AudioClip LevelCompelateParticle;
    public AudioClip Part1;
    public AudioClip Part2;


	#endregion


	#region SINGLETON DESIGN PATTERN

	public static DSound Instance;

	/// <summary>
	/// Instance is set in the constructor rather than in Awake, so each newly constructed DSound
	/// overwrites it and the last one built wins.
	/// </summary>
	DSound ()
	{
				//This is Singleton Pattern
		Instance = this;
	}

	#endregion
}
