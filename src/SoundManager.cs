/*
 * A plain-class singleton that plays music and sound effects through two AudioSources supplied
 * from outside. It keeps named clip tables, mute flags and volumes, and the flags and volumes are
 * saved in PlayerPrefs. The first getInstance call loads any saved settings or writes defaults.
 * SetMusicSource and SetSoundSource (or SetAudioSources) should run before playback: the
 * sound-effect methods use the sound source without a null check, while PlayMusic, MuteMusic and
 * SetMusicValue tolerate a missing music source. The fade-in started by Play only advances while
 * someone calls Update each frame.
 */
using UnityEngine;
using System.Collections;

public class SoundManager {

	static SoundManager _instance = null;
	/// <summary>
	/// Static, so the loaded mute state is ready before any source is assigned. The setters apply
	/// it to each source as it arrives.
	/// </summary>
	static bool _isMusicMuted = false;
	static bool _isSoundMuted = false;

	Hashtable _music = new Hashtable();
	Hashtable _sounds = new Hashtable();
	AudioSource _source;
	AudioSource _sourceSound;
	/// <summary>
	/// Holds "stop", "start" or "playing". Only "start" makes Update change the volume.
	/// </summary>
	string _playStatus = "stop";

	/// <summary>
	/// The current fade-in level, raised by Update until it reaches _musicVolume.
	/// </summary>
	float _volume = 0.0f;
	float _musicVolume = 1.0f;
	float _soundVolume = 1.0f;

	private SoundManager(){
	}

	public static SoundManager getInstance(){
		if (_instance == null){
			_instance = new SoundManager();

			if (PlayerPrefs.HasKey("MusicMute")){
				// Only a stored 1 means muted; any other stored value counts as unmuted.
				if (PlayerPrefs.GetInt("MusicMute") == 1) _isMusicMuted = true; else _isMusicMuted = false;
			} else {
				// Missing keys are written with defaults of 0 for mute and 1.0 for volume,
				// matching the field initializers.
				PlayerPrefs.SetInt("MusicMute", 0);
			}

			if (PlayerPrefs.HasKey("SoundMute")){
				if (PlayerPrefs.GetInt("SoundMute") == 1) _isSoundMuted = true; else _isSoundMuted = false;
			} else {
				PlayerPrefs.SetInt("SoundMute", 0);
			}

			if (PlayerPrefs.HasKey("MusicVolume")){
				// At this point there are no sources yet, so this only sets the field and rewrites
				// the same saved value.
				_instance.SetMusicValue(PlayerPrefs.GetFloat("MusicVolume"));
			} else {
				PlayerPrefs.SetFloat("MusicVolume", 1.0f);
			}

			if (PlayerPrefs.HasKey("SoundVolume")){
				_instance.SetSoundValue(PlayerPrefs.GetFloat("SoundVolume"));
			} else {
				PlayerPrefs.SetFloat("SoundVolume", 1.0f);
			}
		}
		return _instance;
	}

	public void PlayOnce(string name){
		// Unknown names are ignored. PlayOneShot lets several effects overlap on the sound source.
		if (_sounds.ContainsKey (name)) {
			AudioClip audio = (AudioClip)_sounds[name];
			_sourceSound.PlayOneShot(audio);
		}
	}
	
	
	public void PlayMusic(AudioClip audio){

		// Without a music source this does nothing at all, with no error.
		if (_source != null){
			_source.volume = _musicVolume;
			_source.clip = audio;
			_source.loop = true;
			_source.Play();
			
		}
	}

	public void PlaySound(AudioClip audio){
			_sourceSound.volume = _soundVolume;
			_sourceSound.clip = audio;
			_sourceSound.Play();
	}
	
	public void Play (string name) {
		// Both tables are checked, so a name stored in both starts music and a sound effect.
		if (_music.ContainsKey (name)) {
			_source.volume = _musicVolume;
			_source.clip = (AudioClip)_music[name];
			_source.Play();
			// Starts a fade-in that Update raises by deltaTime per frame, up to the music volume.
			_volume = 0.0f;
			_playStatus = "start";
		}

		// The effect is skipped while the sound source is already playing, instead of cutting that
		// clip off.
		if (_sounds.ContainsKey (name) && !_sourceSound.isPlaying) {
			_sourceSound.volume = _soundVolume;
			_sourceSound.clip = (AudioClip)_sounds[name];
			_sourceSound.Play();
		}
		
		
	}
	
	public void Update(){
		// Example: with _musicVolume at 1 and 60 frames per second, deltaTime is about 0.0167. The
		// volume then climbs for about 60 frames, roughly one second, before the status changes to
		// "playing".
		if (_playStatus == "start"){
			if (_volume < _musicVolume){
				_volume += Time.deltaTime;
				_source.volume = Mathf.Clamp(_volume, 0, _musicVolume);
			} else {
				_playStatus = "playing";
			}
		}
	}
	
	public bool IsMusicMuted(){
		return _isMusicMuted;
	}

	public bool IsSoundMuted(){
		return _isSoundMuted;
	}
	

	public void MuteMusic(bool isMuted){
		_isMusicMuted = isMuted;
		if (_source != null) _source.mute = isMuted;
		PlayerPrefs.SetInt("MusicMute", isMuted ? 1 : 0);
	}

	public void MuteSound(bool isMuted){
		_isSoundMuted = isMuted;
		// Unlike MuteMusic this has no null check, so it needs a sound source to be set first.
		_sourceSound.mute = isMuted;
		PlayerPrefs.SetInt("SoundMute", isMuted ? 1 : 0);
	}

	public void SetMusicValue( float val ){
		// The value is not clamped; it is stored and saved exactly as given.
		_musicVolume = val;
		if (_source != null) _source.volume = val;
		PlayerPrefs.SetFloat ("MusicVolume", val);
	}
	
	public void SetSoundValue( float val ){
		_soundVolume = val;
		if (_sourceSound != null) _sourceSound.volume = val;
		PlayerPrefs.SetFloat ("SoundVolume", val);
	}

	public float GetMusicValue( ){
		return _musicVolume;
	}
	
	public float GetSoundValue( ){
		return _soundVolume;
	}

	public void SetMusicSource(AudioSource souce){
		_source = souce;
		_source.mute = _isMusicMuted;
	}

	public void SetSoundSource(AudioSource souce){
		_sourceSound = souce;
		_sourceSound.mute = _isSoundMuted;
	}

	public void SetAudioSources(Component[] audios){
		// Element 0 must be the music source and element 1 the sound source, so the array needs at
		// least two AudioSources.
		_source = (AudioSource)audios[0];
		_source.mute = _isMusicMuted;
		_sourceSound = (AudioSource)audios[1];
		_sourceSound.mute = _isSoundMuted;
	}
	
	public void SetMusic( string name, AudioClip music){
		// Reusing a name replaces the clip stored under it.
		_music[name] = music;
	}

	public void SetSound( string name, AudioClip sound){
		_sounds[name] = sound;
	}
}
