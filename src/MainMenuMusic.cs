/*
 * Starts or stops this object's audio source when sent MusicOn or MusicOff.
 */
using UnityEngine;

public class MainMenuMusic : MonoBehaviour {
	void MusicOn () {
		audio.Play();
	}
	
	void MusicOff () {
		audio.Stop();
	}
}
