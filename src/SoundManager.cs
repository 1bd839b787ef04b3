using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("SoundManager")] 
public class SoundManager : MonoBehaviour {

	private static SoundManager mInstance; 
	private List<AudioSource> source = new List<AudioSource> (); // AudioSource.
	private List<AudioClip> clips = new List<AudioClip> (); // AudioClip.
	public bool muteAll = false; // Muted?
	public string soundFolderPath = "Sounds"; // Path to directory where sounds are located inside Resources.

	public static SoundManager Instance //Attach SoundManager To Any GameObject And Call From Any Script!
	{
		get 
		{
			if (mInstance == null) 
			{ 
				// Lookup order: the cached instance, then a scene object named "_SoundManager",
				// then the prefab at Resources/Prefabs/SoundManager.
				GameObject findManager = GameObject.Find("_SoundManager");
				
				if (findManager == null) 
				{
					// Rename the new instance so that GameObject.Find returns it on later lookups
					// instead of instantiating another prefab.
					GameObject manager = Instantiate(Resources.Load("Prefabs/SoundManager")) as GameObject;
					
					//Rename Obj.
					manager.name = "_SoundManager";
					mInstance = manager.GetComponent<SoundManager>();
				}
				else 
				{
					mInstance = findManager.GetComponent<SoundManager>();
				}
			}
			return mInstance; 
		}
	}

	void Awake() 
		{
			// The most recently awakened SoundManager replaces the cached instance.
			mInstance = this;
		}
	
	public void Play(string clip){ // Play Sound
		Play (clip, false);
	}

	public void Play(string clip, bool loop){ // Play Loop
		Play (clip, loop, false);
	}

	public void Play(string clip, bool loop, bool forceNewSource){ // Play Sound With More Options
		
		AudioSource currSource = null;
		
		//Look for currSource to determine whether to play a sound that is already playing or to play it from a new source
		for (int i = 0; i < clips.Count; i++) {
			// An existing source is reused only if the clip was loaded before and a source still
			// holds it. Otherwise a pooled or new source is used.
			if (clips [i] != null && clip == clips [i].name) {
				currSource = GetSource (clip);
			} 
		} 
		
		if (currSource == null) { 
			if(forceNewSource){
				currSource = ForceCreateNewSource ();
			}else{
				currSource = GetNextSource ();
			}
		}
		
		if (currSource != null) {
		
		currSource.playOnAwake = false;
		currSource.loop = loop;
		currSource.clip = GetClip (clip);
		
		// Muting forces zero; otherwise full volume, so a source muted or faded before plays again.
		if (muteAll) {
			currSource.volume = 0f;
		} else {
			currSource.volume = 1f;
		}
		
		if(currSource.clip != null){
		 currSource.Play (); // Play that funky music
		 }
		}
	}

	public void PlayWithVolume(string clip, float volume){ // Play Sound With Chosen Volume
		PlayWithVolume (clip, volume, false);
	}

	public void PlayWithVolume(string clip, float volume, bool loop){ // PLay Loop With Chose Volume
		
		AudioSource currSource = null;

		//Look for currSource to determine whether to play a sound that is already playing or to play it from a new source
		for (int i = 0; i < clips.Count; i++) {
			if (clips [i] != null && clip == clips [i].name) {
				currSource = GetSource (clip);
			} 
		} 
		
		if (currSource == null) {
			currSource = GetNextSource ();
		}
		
		if (currSource != null) {
			
			currSource.clip = GetClip (clip);

			currSource.volume = volume;
			
			if (muteAll) {
				currSource.volume = 0f;
			} 
			
			currSource.loop = loop;
			currSource.playOnAwake = false;
			
			
			if(currSource.clip != null){
			 currSource.Play (); 
			 }
		}
	}

	public void FadeIn(string clip, float speed){ // Fade SoundClip In
		StartCoroutine (FadeClipIn (clip, speed));
	}

	IEnumerator FadeClipIn(string clip, float speed){ 
		AudioSource tempSource = null;
		
		//look for currSource
		tempSource = GetSource (clip);

		float volume = 0f;
		
		if (tempSource != null) {
			
			tempSource.volume = volume;
			
			// Volume rises by speed each frame until it passes 1. With speed 0.05 this takes about
			// 20 frames. A speed of zero or less never passes 1, so the loop runs until the source
			// is destroyed.
			while (tempSource != null && volume <= 1f) {
				volume += speed;
				// While muted, the counter still advances but the source stays silent.
				if (!muteAll) {
					tempSource.volume = volume;
				}

				yield return null; 
			}
		}
	}

	public void FadeOut(string clip, float speed){ // Fade Clip Out
		StartCoroutine (FadeClipOut (clip, speed));
	}
	
	IEnumerator FadeClipOut(string clip, float speed){ 
		AudioSource tempSource = null;
		
		//look for currSource
		tempSource = GetSource (clip);
		
		float volume = 0f;
		
		if (tempSource != null) {
			
			// When muted, volume stays 0, so the loop below never runs.
			if (!muteAll) {
				volume = tempSource.volume; 
			} 

			// This starts from the current volume. A volume of 1 with speed 0.1 takes about 10
			// frames.
			while (tempSource != null && volume >= 0.01f) {
				volume -= speed;
				tempSource.volume = volume;

				yield return null; 

			}
		}
	}

	public void Create(string clip, bool loop){ // Create NEW Source And Load Clip On It (For Debugging, Mostly)
		AudioSource currSource = null;
		currSource = ForceCreateNewSource ();
		
		if (currSource != null) {
			
			currSource.playOnAwake = false;
			currSource.loop = loop;
			currSource.clip = GetClip(clip);
			
			if (muteAll) {
				currSource.volume = 0f;
			} 
		}
	}

	public void StopAllSources(){ // Stop All Sources
		int tempCounter = 0;
		for (int i = 0; i < source.Count; i++) {
			if(source[i] != null){
			   source [i].Stop ();
			   tempCounter ++;
			}
		}

		// Destroyed sources remain in the list as null entries, so this count falls short.
		if (tempCounter == source.Count) { 
			Debug.Log ("All AudioSources stopped.");
		} else {
			Debug.LogError ("SoundManager done goofed! Not all AudioSources were stopped!");
		}
	
	}

	public void Stop(string clip){ // Stop Clip.
		AudioSource currSource = null;
		
		currSource = GetSource (clip);
		
		if (currSource != null) {
			currSource.Stop();
		} 
	}

	public void Pause(string clip){ // Pause Clip.
		AudioSource currSource = null;
		
		currSource = GetSource (clip);
		
		if (currSource != null) {
			currSource.Pause();
		} 
	}

	AudioClip GetClip(string clip){ // Get AudioClip.
		AudioClip currClip = null;
		bool flag = false;
		
		for (int i = 0; i < clips.Count; i++) {
			if (clips [i] != null) { 
				if (clips [i].name == clip) { 
					currClip = clips [i];
					flag = true; 
				}
			}
		}

		if (!flag) { 
			Debug.Log ("New AudioClip loaded.");
			// The path is relative to Resources. With the default folder, "Boom" loads
			// Resources/Sounds/Boom.
			currClip = Resources.Load(soundFolderPath+"/"+clip) as AudioClip;
			clips.Add(currClip);
		} 
		
		if (currClip == null) {
			Debug.LogError ("Unable to find clip by the name " + clip);
		} 
		
		return currClip;
	}

	AudioSource GetNextSource(){ // Objest Pooling Basically. Unless All Sources Are Playing It Will Reuse The Same Sources. 
		AudioSource currSource = null;
		bool flag = false;
		
		if (source != null && source.Count > 0) {
		
		// The last idle source in the list wins. Paused sources report isPlaying as false, so they
		// can be taken over.
		for (int i = 0; i < source.Count; i++) {
			if (source [i] != null) {
				if(!source [i].isPlaying){
					currSource = source [i]; 
				   	flag = true; 
				}
			} 
		} 
		}
		
		// New sources are added only when none are idle, so the pool grows to the peak number of
		// simultaneous sounds.
		if (!flag) { // Create New Source If we Run Out Of Them.
			Debug.Log ("New AudioSource created.");
			currSource = gameObject.AddComponent<AudioSource>(); 
			source.Add (currSource);
		} 
		
		if (currSource == null) {
			Debug.LogWarning ("There is no hope for you.");
		} 
		
		return currSource;
	}

	AudioSource ForceCreateNewSource(){ // Force New Source.
		AudioSource currSource = null;
		Debug.Log ("New AudioSource FORCEFULLY created.");
		// This always adds a component, whether or not idle sources exist.
		currSource = gameObject.AddComponent<AudioSource>(); 
		source.Add (currSource); 
		return currSource;
	}

	public AudioSource GetSource(string clip){ // Get Sound Source.
		AudioSource currSource = null;
		
		// Sources are matched by the name of their current clip, and the last match wins. The
		// result is null when none holds the clip.
		for (int i = 0; i < source.Count; i++) {
			if (source [i] != null && source[i].clip != null) { 
				if (source [i].clip.name == clip) {
					currSource = source [i]; 
				}
			}
		}
		
		return currSource;
	}

	public void ClearAllSources(){ // Self-Explanatory.
		StopAllSources ();
		StopAllCoroutines (); // The fades are this manager's only coroutines.
		
		int tempCounter = 0;
		for (int i = 0; i < source.Count; i++) {
			if(source[i] != null){
			Destroy (source [i]);
			tempCounter++;
			}
		}

		// The list is cleared only when every entry was still alive and has been destroyed.
		if (tempCounter == source.Count) {
			Debug.Log ("AudioSources cleared.");
			source.Clear ();
		} else {
			Debug.LogError ("SoundManager done goofed! Not all AudioSources were destroyed!!!");
		}
	}

	void ClearAllClips(){ // Self-Explanatory.
		
		int tempCounter = 0;
		for (int i = 0; i < clips.Count; i++) {
			if(clips[i] != null){
			Destroy (clips [i]);
			tempCounter++;
			}
		}
		
		if (tempCounter == clips.Count) {
			Debug.Log ("AudioClips cleared.");
			clips.Clear ();
		}
	}

	void OnDestroy(){ // Clear EVERYTHING.
		ClearAllClips ();
		ClearAllSources ();
		StopAllCoroutines ();
	}
}
