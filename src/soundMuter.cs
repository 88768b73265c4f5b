/*
 * Each frame copies pauseMGF.paused onto five audio sources, pausing them while it is true and
 * unpausing them otherwise.
 */
using UnityEngine;

public class soundMuter : MonoBehaviour {

	public AudioSource soundSorce1; //DialogueWindow.cs
	public AudioSource soundSorce2; //LabyrinthScript.cs
	public AudioSource soundSorce3; //LabyrinthScript.cs
	public AudioSource soundSorce4; //EnemyRunScript.cs
	public AudioSource soundSorce5; // GreyAuroraScript.cs
	
	void Start () {
		
	}

	void Update () {

		if (pauseMGF.paused) //pauseMGF.cs
		{
			this.soundSorce1.Pause();
			this.soundSorce2.Pause();
			this.soundSorce3.Pause();
			this.soundSorce4.Pause();
			this.soundSorce5.Pause();
		}

		if (pauseMGF.paused == false)
		{
			this.soundSorce1.UnPause();
			this.soundSorce2.UnPause();
			this.soundSorce3.UnPause();
			this.soundSorce4.UnPause();
			this.soundSorce5.UnPause();
		}

		// Runs after the unpause step, so while the hero is dead the sources end each frame paused
		// even if the game is not.
		if (HeroBehaviorMGF.GGdied) // HeroBehaviorMGF.cs
		{
			this.soundSorce1.Pause();
			this.soundSorce2.Pause();
			this.soundSorce3.Pause();
			this.soundSorce4.Pause();
			this.soundSorce5.Pause();
		}
	}
}
