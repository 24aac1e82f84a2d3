/*
 * Plays the game's sound effects through one AudioSource per kind of sound, each started by a
 * public Play method reached through the static instance set in Awake. Every Play method returns
 * at once when MainMenuUIcontroller.soundOn is false. Otherwise it stops its source, steps its own
 * index round-robin through its clip array and plays the chosen clip. Ambient tracks do not loop:
 * Update chains them by moving to the next track just before the current one finishes.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController instance;
    public AudioSource ambientAudioSRC, ballBatHitAudioSRC, ballDropAudioSRC, crowdCheerAudioSRC, buttonSliderSRC;

    public AudioClip[] buttonSlideAudioClips,ambientSounds, ballBatHitSounds;
    public AudioClip ballDropSound;

    public AudioClip[] cheersSound;

    private int amIdx, bbIdx,chrIdx;

    private int swipeSoundID;

    public AudioClip[] swipeSounds;

    public AudioSource swipeAudioSRC;

    private int slideBTN_idx;

    void Awake()
    {
        instance = this;
        // With sound off the four main sources are stopped. With sound on they are set to
        // non-looping, so each clip plays once, and the ambient track starts from its first clip.
        if(!MainMenuUIcontroller.soundOn)
        {
            ballBatHitAudioSRC.Stop();
            ambientAudioSRC.Stop();
            ballDropAudioSRC.Stop();
            crowdCheerAudioSRC.Stop();
        }
        else
        {
            ballBatHitAudioSRC.loop = false;
            crowdCheerAudioSRC.loop = false;
            ambientAudioSRC.loop = false;
            ballDropAudioSRC.loop = false;

            ambientAudioSRC.clip = ambientSounds[0];
            ambientAudioSRC.Play();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        // Switches once playback passes 97 percent of the clip, e.g. after 58.2 s of a 60 s track.
        if (ambientAudioSRC.time > (0.97f) * ambientAudioSRC.clip.length)
        {
            ShuffleAmbientSound();
        }
    }

    private void ShuffleAmbientSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        amIdx++;
        if (amIdx > (ambientSounds.Length - 1))
            amIdx = 0;
        ambientAudioSRC.clip = ambientSounds[amIdx];
        ambientAudioSRC.Play();
    }



    public void PlayBallBatHitSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        ballBatHitAudioSRC.Stop();
        // The index is raised before use, so with three clips the first call plays index 1, then
        // 2, then wraps to 0.
        bbIdx++;
        if (bbIdx > (ballBatHitSounds.Length - 1))
            bbIdx = 0;
        ballBatHitAudioSRC.clip = ballBatHitSounds[bbIdx];
        ballBatHitAudioSRC.Play();
    }
    public void PlayBallDropSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        ballDropAudioSRC.Stop();
        ballDropAudioSRC.clip = ballDropSound;
        ballDropAudioSRC.Play();
    }
    public void PlayCheerSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        crowdCheerAudioSRC.Stop();
        chrIdx++;
        if (chrIdx > (cheersSound.Length - 1))
            chrIdx = 0;
        crowdCheerAudioSRC.clip = cheersSound[chrIdx];
        crowdCheerAudioSRC.Play();
    }
    public void PlaySwipeSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        swipeAudioSRC.Stop();

        swipeSoundID++;
        if (swipeSoundID > (swipeSounds.Length - 1))
            swipeSoundID = 0;

        swipeAudioSRC.clip = swipeSounds[swipeSoundID];
        swipeAudioSRC.Play();
    }
    public void PlayButtonSliderSound()
    {
        if (!MainMenuUIcontroller.soundOn)
            return;

        buttonSliderSRC.Stop();

        slideBTN_idx++;
        if (slideBTN_idx > (buttonSlideAudioClips.Length - 1))
            slideBTN_idx = 0;

        buttonSliderSRC.clip = buttonSlideAudioClips[slideBTN_idx];
        buttonSliderSRC.Play();
    }

}
