/*
 * Routes every game sound through one singleton. Short effects play as one-shots on a shared FX
 * source. Pitched, looping and voice sounds each get a temporary GameObject with its own
 * AudioSource on the FX mixer group. A smooth music change only records a request code, and Update
 * serves it by fading the music source to zero before switching. Start restores the saved levels
 * into the sliders and the mixer, and the volume methods map slider values to mixer levels and
 * save them back through PlayerData.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/*
 * Singleton class to play different sound effects
 * */
public class SoundEffectsHelper : MonoBehaviour
{

	private bool meteoritAlarmDown = false;

    /*
     * Singleton
     * */
    public static SoundEffectsHelper Instance;

	public AudioClip firstClick;
	public AudioClip meteoritAlarm;
	public AudioClip meteoritExplosion;
	public AudioClip asteroidExplosion;
	public AudioClip typewriter;
	public AudioClip iceCubeCreate;
	public AudioClip fireworks;
	public AudioClip tada;
	public AudioClip counter;
	public AudioClip counterStop;
	public AudioClip carrotGrowth;
	public AudioClip carrotDeath;
	public AudioClip amkaPlevok;
	public AudioClip teleport;
	public AudioClip tap;
	public AudioClip tap2;
	public AudioClip slowdown;
	public AudioClip tiktak;
	public AudioClip buy;
	public AudioClip stamp;
	public AudioClip freeze;
	public AudioClip handHint;
	public AudioClip failure;

	public Slider FXVolumeSlider;
	public Slider MusicVolumeSlider;

	public AudioMixer audioMixer;
	public AudioMixerGroup fxGroup;
	public AudioMixerGroup musicGroup;
	public AudioMixerSnapshot defSnapshot;
	public AudioMixerSnapshot pauseSnapshot;

	private AudioClip menuMusic;
	private AudioClip menuMusicIn;
	private AudioClip levelMusic;
	private AudioClip levelMusicIn;

	private AudioSource fxSource;
	private AudioSource meteoritAlarmASource;
	private AudioSource musicSource;

	/// <summary>
	/// Alarm volume captured when the fade starts. Update subtracts it every second, so any alarm
	/// fades out in about one second: 0.6, for example, drops by 0.6 per second.
	/// </summary>
	private float alarmVolume0;

	/// <summary>
	/// Pending music change that Update serves after the fade: 0 none, -1 stop, 1 menu music, 2
	/// level music. A newer request overwrites an older one.
	/// </summary>
	private int musicReq = 0;

	private void Awake()
    {
		// Each Awake overwrites Instance, so the last helper to wake is the one other scripts
		// reach.
		Instance = this;

		// Needs scene objects named FX and Music that carry AudioSource components; if Find
		// returns null, the GetComponent call throws.
		fxSource = GameObject.Find ("FX").GetComponent<AudioSource> ();
		fxSource.outputAudioMixerGroup = fxGroup;

		musicSource = GameObject.Find ("Music").GetComponent<AudioSource> ();
		musicSource.outputAudioMixerGroup = musicGroup;
		musicSource.volume = 0f;

		menuMusicIn = Resources.Load ("Sounds/Music/SSmusicIN") as AudioClip;
		menuMusic = Resources.Load ("Sounds/Music/SSmusicLoop") as AudioClip;
		levelMusicIn = Resources.Load ("Sounds/Music/SSgameIN") as AudioClip;
		levelMusic = Resources.Load ("Sounds/Music/SSgameLoop") as AudioClip;

	}


	private void Start()
    {
		// On the first run this saves defaults of 0 for effects and -15 for music before reading
		// them back.
		if (!PlayerPrefs.HasKey ("FXVolume")) {
			PlayerData.Instance.SaveFXVolume (0f);
		}
		FXVolumeSlider.value = PlayerData.Instance.GetFXVolume ();
		ChangeFXVolume (PlayerData.Instance.GetFXVolume ());

		if (!PlayerPrefs.HasKey ("MusicVolume")) {
			PlayerData.Instance.SaveMusicVolume (-15f);
		}
		MusicVolumeSlider.value = PlayerData.Instance.GetMusicVolume ();
		ChangeMusicVolume(PlayerData.Instance.GetMusicVolume());
	}


	private void Update()
    {
	
		if (musicReq != 0) {
			// Fades at 0.3 volume units per second. From the menu level of 0.7 this takes about
			// 2.3 s, and from the level music's 0.3 about 1 s.
			musicSource.volume -= 0.3f * Time.deltaTime;
			if (musicSource.volume <= 0f) {
				// Called with smooth false so the switch happens at once instead of queuing
				// another fade.
				if (musicReq == -1) {StopMusic (false);}
				else 
				if (musicReq == 1) {PlayMenuMusic (false);}
				else
				if (musicReq == 2) {PlayLevelMusic (false);}
				musicReq = 0;
			}
		}

		//Перманентный сигнал опасности
		if (meteoritAlarmDown) {
			meteoritAlarmASource.volume -= Time.deltaTime * alarmVolume0;
			if (meteoritAlarmASource.volume <= 0f) {
				meteoritAlarmDown = false;
				Destroy (meteoritAlarmASource.gameObject);
			}

		}
	}

	public void PlayMenuMusic(bool smooth){
		// Returns before any request is queued, so asking for menu music while its clip is already
		// loaded does nothing, fade included.
		if (musicSource.clip == menuMusic) {
			return;
		}

		if (smooth) {
			musicReq = 1;
		}
		else{
			musicSource.Stop ();
			musicSource.clip = menuMusic;
			musicSource.volume = 0.7f;
			// The intro plays as a one-shot on the same source, and the main clip is scheduled
			// 15.21 s later to follow it.
			musicSource.PlayOneShot(menuMusicIn);
			musicSource.PlayDelayed (15.21f);
		}
	}

	public void PlayLevelMusic(bool smooth){
		if (smooth) {
			musicReq = 2;
		}
		else{
			musicSource.Stop ();
			musicSource.volume = 0.3f;
			musicSource.clip = levelMusic;
			musicSource.PlayOneShot(levelMusicIn);
			// Same intro-then-main pattern as the menu music, with a 3.629 s delay.
			musicSource.PlayDelayed (3.629f);
		}
	}

	public void StopMusic(bool smooth){
		if (smooth) {
			musicReq = -1;
		} else {
			musicSource.Stop ();
			musicSource.clip = null;
		}
	}


	public void FirstClick(){

		Play (firstClick, 0.85f);
	}

	public void Counter(){
		Play (counter);
	}

	public void CounterStop(){
		Play (counterStop, 0.7f);
	}

	public void AsteroidExplosion(){
		Play (asteroidExplosion, 1.35f);
	}


	public void TapPlay(){
		Play (tap, 0.4f);
	}

	public void Tap2Play(){
		Play (tap2, 0.3f);
	}

	public void IceCubeCreate(){
		Play (iceCubeCreate, 0.4f);
	}

	public void MeteoritExplosion(){
		Play (meteoritExplosion, 1f);
	}

	public void Teleport(){
		Play (teleport, 1f);
	}

	public void MeteoritAlarmOnce(float volume){
		Play (meteoritAlarm, volume);
	}

	public void MeteoritAlarm(float volume){
		// Cancels a fade still running for the stored source and destroys that source, then
		// replaces the reference with a new looping source.
		meteoritAlarmDown = false;
		if (meteoritAlarmASource != null) {Destroy (meteoritAlarmASource.gameObject);}
		meteoritAlarmASource = PlayLooped (meteoritAlarm, volume);
	}

	public void MeteoritAlarmDestroy(){
		// Does nothing when no alarm source exists. Otherwise it only starts the fade, and Update
		// destroys the source once its volume reaches zero.
		if (meteoritAlarmASource != null) {
			alarmVolume0 = meteoritAlarmASource.volume;
			meteoritAlarmDown = true;
		}
	}

	public void Stamp(){
		Play (stamp, 0.9f);
	}

	public void Freeze(){
		Play (freeze, 0.6f);
	}

	public void HandHint(){
		Play (handHint, 0.6f);
	}

	public void Failure(){
		Play (failure, 0.4f);
	}

	public void CarrotGrowth(){
		
		// CreateFXSource only builds the source; the caller plays it and schedules the
		// GameObject's destruction after the clip length.
		AudioSource source = CreateFXSource (carrotGrowth, 1f);
		source.outputAudioMixerGroup = fxGroup;
		source.pitch = Random.Range (0.8f, 1.2f);
		source.Play ();
		Destroy (source.gameObject, carrotGrowth.length);
	}

	public void AmkaPlevok(){
		AudioSource source = CreateFXSource (amkaPlevok, 1f);
		source.outputAudioMixerGroup = fxGroup;
		source.pitch = Random.Range (0.8f, 1.2f);
		source.Play ();
		Destroy (source.gameObject, amkaPlevok.length);
	}

	public void CarrotDeath(){
		Play (carrotDeath, 1f);
	}

	public void Slowdown(){
		Play (slowdown, 0.8f);
	}

	/// <summary>
	/// Returns the looping source so the caller can stop or destroy it; nothing here ends it.
	/// </summary>
	public AudioSource TikTak(){
		return PlayLooped (tiktak, 0.7f);
	}

	public AudioSource typeWriter(){
		return PlayLooped (typewriter, 0.7f);
	}

	public void Fireworks(){
		PlayLooped (fireworks, 0.7f);
	}

	public void TaDa(){
		Play (tada, 0.7f);
	}

	public void Buy(){
		Play (buy);
	}

	private void Play(AudioClip originalClip){
		fxSource.PlayOneShot(originalClip);
	}

    private void Play(AudioClip originalClip, float volume)
    {
		fxSource.PlayOneShot (originalClip, volume);
	}

	/// <summary>
	/// Creates a new GameObject named after the clip, holding an AudioSource that is set up on the
	/// FX group but not playing. Every caller must play it and destroy the object.
	/// </summary>
	private AudioSource CreateFXSource(AudioClip clip, float volume){
		GameObject soundGameObject = new GameObject(clip.name);
		AudioSource source = soundGameObject.AddComponent<AudioSource>();
		source.outputAudioMixerGroup = fxGroup;
		source.volume = volume;
		source.clip = clip;
		return source;
	}

	public void PlayPunch(float volume)
    {
		// Random.Range with int arguments excludes the upper bound, so this picks Punch1 to
		// Punch5. A missing clip is skipped silently.
		AudioClip clip = Resources.Load("Sounds/Punch/Punch" + Random.Range(1, 6)) as AudioClip;
		if (clip != null) {
			AudioSource source = CreateFXSource(clip, volume);
			source.outputAudioMixerGroup = fxGroup;
			// Volume varies by a third either way: 0.6, for example, gives 0.4 to 0.8.
			source.volume = Random.Range(volume - volume/3f, volume + volume/3f);
			source.pitch = Random.Range(0.8f, 1.2f);
			source.Play();
			Destroy(source.gameObject, clip.length);
		}
	}

	public void PlayPick(float volume)
    {
		AudioClip clip = Resources.Load("Sounds/Pick/Pick" + Random.Range(1, 4)) as AudioClip;
		if (clip != null) {
			AudioSource source = CreateFXSource(clip, volume);
			source.outputAudioMixerGroup = fxGroup;
			source.volume = Random.Range(volume - volume/3f, volume + volume/3f);
			source.pitch = Random.Range(0.8f, 1.2f);
			source.Play();
			Destroy(source.gameObject, clip.length);
		}
	}

	private AudioSource PlayLooped(AudioClip clip, float volume)
    {
		AudioSource source = CreateFXSource (clip, volume);
		source.outputAudioMixerGroup = fxGroup;
		source.loop = true;
		source.Play();
		return source;
	}

	public void PlayVoicesOnClick(string name, float volume){
		// Loads name_normal1 or name_normal2. The object is named after the clip, not the
		// character, so it never matches the name check in PlayVoices.
		AudioClip clip = Resources.Load ("Sounds/Voices/" + name + "_normal" + Random.Range(1, 3)) as AudioClip;
		if (clip != null) {
			AudioSource source = CreateFXSource(clip, volume);
			source.outputAudioMixerGroup = fxGroup;
			source.transform.parent = MyObjects.VoicesFolder;
			source.pitch = Random.Range(0.94f, 1.17f);
			source.Play ();
			Destroy(source.gameObject, clip.length);
		}
	}

	public void PlayVoices(string name, string emotion, float volume)
    {
        AudioClip clip = Resources.Load("Sounds/Voices/" + name + "_" + emotion + Random.Range(1, 3)) as AudioClip;
        // The chance falls as the GetAmountGO count n grows: 0.25 × e^(-0.05·n), which is 25% at n
        // = 0 and about 9% at n = 20.
        if (clip != null && Random.value < 0.25f * Mathf.Exp(-0.05f * gameUI.Instance.GetAmountGO()))
        {
            bool playing = false;

            // Skips the voice while a child of VoicesFolder with this character's name still
            // exists, that is, while one started here has not yet been destroyed.
            foreach(Transform voice in MyObjects.VoicesFolder)
            {
                if(voice.name == name)
                {
                    playing = true;
                }
            }

            if(!playing)
            {
                // Named after the character, not the clip, so the check above finds it until it is
                // destroyed after the clip length.
                GameObject soundGameObject = new GameObject(name);
                soundGameObject.transform.parent = MyObjects.VoicesFolder;
                AudioSource source = soundGameObject.AddComponent<AudioSource>();
                source.outputAudioMixerGroup = fxGroup;
                source.volume = volume;
                source.pitch = Random.Range(0.94f, 1.17f);
                source.clip = clip;
                source.Play();
                Destroy(soundGameObject, clip.length);
            }
        }
    }

	public void ChangeFXVolume(float value){
		// Maps the slider value to a mixer level on a curve, value²/-30: -15 gives -7.5 and 0
		// gives 0. A value of -30 or lower sets -80, the mixer's silent level.
		if (value > -30f) {
			float volume = value * value / -30f;
			audioMixer.SetFloat ("fxVol", volume);
		} else {
			audioMixer.SetFloat ("fxVol", -80f);
		}
		PlayerData.Instance.SaveFXVolume (value);
	}
	
	public void ChangeMusicVolume(float value){
		if (value > -40f) {
			// Same curve over a -40 range, so the default -15 gives -5.625.
			float volume = value * value / -40f;
			audioMixer.SetFloat ("musicVol", volume);
		} else {
			audioMixer.SetFloat ("musicVol", -80f);
		}
		PlayerData.Instance.SaveMusicVolume (value);
	}
}
