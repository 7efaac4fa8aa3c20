/*
 * Holds the player's sound clips and plays one clip at a time through the object's AudioSource.
 */
using UnityEngine;


public class PlayerAudioManager : MonoBehaviour 
{
	public AudioClip SPRING_JUMP;
	public AudioClip JUMP;
	public AudioClip DEATH;
    public AudioClip ENEMY_STUN;
    public AudioClip COLLECT_CHERRY;
	public AudioClip COLLECT_GOLDENFRUIT;
	public AudioClip LEVEL_END;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayAudio(AudioClip clipToPlay)
	{
		// Stopping first lets the check pass, so a new clip cuts off any clip already playing.
		audio.Stop();
		if(false == audio.isPlaying)
		{
			audio.clip = clipToPlay;
			audio.Play();
		}
	}
}
