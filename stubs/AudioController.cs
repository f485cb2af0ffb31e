// Stand-in for the audio plug-in's AudioController, which can't be had here: it plays nothing and logs what it
// is asked.
using UnityEngine;

public static class AudioController
{
	public static void PlayMusic(string name) { Debug.Log("Audio: music " + name); }
	public static void Play(string name) { Debug.Log("Audio: play " + name); }
	public static void SetGlobalVolume(float volume) { Debug.Log("Audio: volume " + volume); }
}
