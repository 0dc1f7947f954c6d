/*
 * Manages all game audio through one persistent instance. It holds separate sources for vocals,
 * effects, extras, footsteps, background and ambience. A saved on/off setting mutes through the
 * global listener volume, and the ambient clip changes with the scene after each load. The play
 * methods come in pairs: "WithForce" interrupts what the source is playing, and "WithoutForce"
 * ignores the request while the source is busy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PRIDALIN.Promotion;
using PRIDALIN;
public class SoundManager : MonoBehaviour {

    //A bool to Make the Sound on off .
    public bool SoundON;
    //A integer to Check 
    public int sound_value_prefs;

    //just a boolean to know script is loaded or not .
    public static bool IsLoaded;

    //Different AudioSources us simply to play sounds.
    public AudioSource Vocal_AudioSource, Fx_AudioSource, Button_AudioSource, BG_AudioSource, Airport_AmbientSounds, Extra_AudioSource, FootSteps_AudioSource;
    //AudioSource is a attach component to play sounds. 
    public static SoundManager _Instance;
    /// <summary>
    /// Number of Audios
    /// </summary>
    
    public AudioClip Ambience_Airport, Ambience_PlaneInterior, Ambience_Garage,Ambience_WaitingRoom,Ambience_LuggageClaim,Male_L_FootStep,Male_R_FootStep, Female_L_FootStep, Female_R_FootStep, ExtraBtnSound, Particle_Sound, FullScreenParticleSound;
    void Awake()
    {
        // The first instance becomes the static _Instance and survives scene loads. Any later
        // copy, such as one in a reloaded scene, fails the second check and destroys its own
        // GameObject.
        if (_Instance == null)
        {
            _Instance = this;

            DontDestroyOnLoad(this.gameObject);
            IsLoaded = true;
        }
        if (_Instance != this)
        {
            Destroy(gameObject);
        }
    }



    /// <summary>
    /// As a coroutine, this scene-load message waits 2 s before switching the ambient clip. The
    /// case is matched by exact scene name, and any name not listed gets the general airport
    /// ambience.
    /// </summary>
    IEnumerator OnLevelWasLoaded()
    {
        yield return new WaitForSeconds(2);
        if (Application.loadedLevelName.Equals("cleaning Area"))
        {
            Airport_AmbientSounds.clip = Ambience_Garage;
            Airport_AmbientSounds.Play();
        }
        else if (Application.loadedLevelName.Equals("SafetyMeasures") || Application.loadedLevelName.Equals("plane interior"))
        {
            Airport_AmbientSounds.clip = Ambience_PlaneInterior;
            Airport_AmbientSounds.Play();
        }
        else if (Application.loadedLevelName.Equals("Waiting room"))
        {
            Airport_AmbientSounds.clip = Ambience_WaitingRoom;
            Airport_AmbientSounds.Play();
        }
        else if (Application.loadedLevelName.Equals("new conver belt"))
        {
            Airport_AmbientSounds.clip = Ambience_LuggageClaim;
            Airport_AmbientSounds.Play();
        }
        else if (Application.loadedLevelName.Equals("screen"))
        {
            // This scene gets no ambience. Loop is also turned off on the effect and extra sources
            // so any looping clip ends after its current pass.
            Airport_AmbientSounds.Stop();
            Airport_AmbientSounds.clip = null;
            Fx_AudioSource.loop = false;
            Extra_AudioSource.loop = false;
        }
        else
        {
            Airport_AmbientSounds.clip = Ambience_Airport;
            Airport_AmbientSounds.Play();
        }
    }

    void Start()
    {
        // Check Value in Prefs to set the Sound .
        PRIDALINPromotionExtraConfig.Instance.SetConfig(ExtraBtnSound, 1);
        // The "sound_is" key stores 1 for on and 0 for off. A stored value other than 0 or 1
        // leaves SoundON and the listener volume unchanged.
        if (PlayerPrefs.HasKey("sound_is"))
        {
            sound_value_prefs = PlayerPrefs.GetInt("sound_is");
            if (sound_value_prefs.Equals(0))   //Turn off the sound 
            {
                SoundON = false;
                AudioListener.volume = 0;
                PlayerPrefs.SetInt("sound_is", 0);
                PlayerPrefs.Save();
            }
            else if (sound_value_prefs.Equals(1))   //Turn on the sound
            {
                SoundON = true;
                AudioListener.volume = 1;
                PlayerPrefs.SetInt("sound_is", 1);
                PlayerPrefs.Save();
            }
        }
        else   // Making default ON when the game is loaded for the first time 
        {
            // On the first run there is no key, so sound defaults to on and the value is saved
            // right away.
            PlayerPrefs.SetInt("sound_is", 1);
            PlayerPrefs.Save();
            SoundON = true;
            AudioListener.volume = 1;
        }

        // Background and ambience only start, at 0.2 volume, when the AudioListener on this object
        // is active and enabled.
        if (this.gameObject.GetComponent<AudioListener>().isActiveAndEnabled)
        {
            BG_AudioSource.volume = 0.2f;
            Airport_AmbientSounds.volume = 0.2f;
            BG_AudioSource.Play();
            Airport_AmbientSounds.Play();
        }
    }

    /// <summary>
    /// OnClick() called from button to done with sound .
    /// </summary>
    public void Action_Sound_btn()
    {
        //This bool is used to check the sound according to the value it contained .
        if (SoundON)
        {
            // Muting sets AudioListener.volume to 0 and does not stop any source, so clips keep
            // playing silently and are heard again when sound is turned back on.
            SoundON = false;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("sound_is", 0);
            PlayerPrefs.Save();
        }
        else
        {

            SoundON = true;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("sound_is", 1);
            PlayerPrefs.Save();
            // Background or ambience may not be playing, for example if Start skipped them, so
            // they are restarted here when sound is turned on.
            if (!BG_AudioSource.isPlaying)
            {
                BG_AudioSource.Play();
            }
            if (!Airport_AmbientSounds.isPlaying)
            {
                Airport_AmbientSounds.Play();
            }
        }





    }
    public void PlayingFxSoundsWithForce(AudioClip ADClip)
    {
       // Stopping first means the new clip always replaces any clip in progress.
       if (Fx_AudioSource.isPlaying)
       {
           Fx_AudioSource.Stop();
       }

           Fx_AudioSource.clip = ADClip;
           Fx_AudioSource.Play();
               
    }
    public void PlayingFxSoundsWithoutForce(AudioClip ADClip)
    {
        // If a clip is already playing, the new clip is dropped rather than queued.
        if (!Fx_AudioSource.isPlaying)
        {
            Fx_AudioSource.clip = ADClip;
            Fx_AudioSource.Play();
        }
    }

    public void PlayVocalForceWithForce(AudioClip VocalClip)
    {
        if (Vocal_AudioSource.isPlaying)
        {
            Vocal_AudioSource.Stop();
        }
            Vocal_AudioSource.clip = VocalClip;
            Vocal_AudioSource.Play();
    }
    public void PlayVocalForceWithoutForce(AudioClip VocalClip)
    {
        if (!Vocal_AudioSource.isPlaying)
        {
            Vocal_AudioSource.clip = VocalClip;
            Vocal_AudioSource.Play();
        }
    }
    public void PlayExtraForceWithForce(AudioClip VocalClip)
    {
        if (Extra_AudioSource.isPlaying)
        {
            Extra_AudioSource.Stop();
        }
            Extra_AudioSource.clip = VocalClip;
            Extra_AudioSource.Play();
    }
    public void PlayExtraForceWithoutForce(AudioClip VocalClip)
    {
        if (!Extra_AudioSource.isPlaying)
        {
            Extra_AudioSource.clip = VocalClip;
            Extra_AudioSource.Play();
        }
    }

    /// <summary>
    /// Each footstep stops the previous one on the shared footstep source, so quick steps cut each
    /// other short instead of overlapping.
    /// </summary>
    public void PlayFootStepMaleLeft()
    {
        if (FootSteps_AudioSource.isPlaying)
        {
            FootSteps_AudioSource.Stop();
        }
        FootSteps_AudioSource.clip = Male_L_FootStep;
        FootSteps_AudioSource.Play();
    }
    public void PlayFootStepMaleRight()
    {
        if (FootSteps_AudioSource.isPlaying)
        {
            FootSteps_AudioSource.Stop();
        }
        FootSteps_AudioSource.clip = Male_R_FootStep;
        FootSteps_AudioSource.Play();
    }
    public void PlayFootStepFemaleLeft()
    {
        if (FootSteps_AudioSource.isPlaying)
        {
            FootSteps_AudioSource.Stop();
        }
        FootSteps_AudioSource.clip = Female_L_FootStep;
        FootSteps_AudioSource.Play();
    }
    public void PlayFootStepFemaleRight()
    {
        if (FootSteps_AudioSource.isPlaying)
        {
            FootSteps_AudioSource.Stop();
        }
        FootSteps_AudioSource.clip = Female_R_FootStep;
        FootSteps_AudioSource.Play();
    }

}
