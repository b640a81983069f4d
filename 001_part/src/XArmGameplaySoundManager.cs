/*
 * Static sound front end. OnStart stores the single instance and every AudioSource on its
 * GameObject. The static play methods then pick a clip from the instance's public clip arrays and
 * play it on a source found by SOUND_GETFREESOURCE. Sources split into an effect pool and one
 * voice source, so effects can overlap while voice lines cannot. When no suitable source is idle
 * the request is dropped silently rather than cutting a playing sound. The statics are set only in
 * OnStart, so any call before it runs fails on a null instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DG.DeAudio;
public class XArmGameplaySoundManager : UpdateableBehaviour {

    // Static Constants
    public const int SOUND_SOURCETYPE_EFFECT = 0;
    public const int SOUND_SOURCETYPE_VO = 1;

    // Attack IDs
    public const int SOUND_ATTACK_BACKFIST = 0;
    public const int SOUND_ATTACK_COBRASTRIKE = 1; //STRAIGHT JAB
    public const int SOUND_ATTACK_COLLARTIE = 2;
    public const int SOUND_ATTACK_HAMMERFIST = 3; //CROSS
    public const int SOUND_ATTACK_KNEESTRIKE = 4;
    public const int SOUND_ATTACK_KNIFEHAND = 5;
    public const int SOUND_ATTACK_REVERSEELBOWSMASH = 6;
    public const int SOUND_ATTACK_SHINSTRIKE = 7;
    public const int SOUND_ATTACK_SKYSCRAPER = 8;
    public const int SOUND_ATTACK_THRUSTKICK = 9;

    public const int SOUND_COMBO_1 = 0;
    public const int SOUND_COMBO_2 = 1;
    public const int SOUND_COMBO_3 = 2;
    public const int SOUND_COMBO_4 = 3;
    public const int SOUND_COMBO_5 = 4;
    public const int SOUND_COMBO_6 = 5;
    public const int SOUND_COMBO_7 = 6;
    
    // Pin IDs
    public const int SOUND_PIN_PINNING=0;
    public const int SOUND_PIN_REVERSAL=1;

    // Hold IDs
    public const int SOUND_HOLDS_ARMBAR = 0;
    public const int SOUND_HOLDS_TRICEPSTRAP = 1;
    public const int SOUND_HOLDS_FISTCHOKE = 2;
    public const int SOUND_HOLDS_NECKCRANK = 3;
    public const int SOUND_HOLDS_REVERSAL = 4;

    // Dictionary Names
    public const string SOUND_CATEGORY_HOLDS = "holds";
    public const string SOUND_CATEGORY_ATTACKS = "attacks";
    public const string SOUND_CATEGORY_PINS = "pins";
    public const string SOUND_CATEGORY_HITS = "hits";
    public const string SOUND_CATEGORY_STARTS = "starts";
    public const string SOUND_CATEGORY_KOS = "pko";
    public const string SOUND_CATEGORY_TKOS = "tko";
    public const string SOUND_CATEGORY_ROUNDOVER = "roundOver";
    public const string SOUND_CATEGORY_COMBOS="combos";



    // Clip Sets
    public AudioClip[] holdClips;
    public AudioClip[] attackClips;
    public AudioClip[] pinClips;
    public AudioClip[] pinnedClips;
    public AudioClip[] reversalClips;

    public AudioClip[] hitSounds;
    public AudioClip[] koSounds;
    public AudioClip[] tkoSounds;
    public AudioClip[] roundStarts;
    public AudioClip[] comboSounds;
    public AudioClip[] roundWinSounds;

    // External
    protected static AudioSource[] mAudioSources;
    protected static XArmGameplaySoundManager mInstance;

    public static void SOUND_PLAYFROMIDANDCATEGORY(int aId, string aCategory) {
        // An unrecognised category keeps this empty array, so the indexing below throws once a
        // source is free.
        AudioClip[] aClips = new AudioClip[0];
        int aType = SOUND_SOURCETYPE_EFFECT;

        // The hits, starts and roundOver categories play on the effect pool; every other listed
        // category uses the voice source.
        switch(aCategory) {
            case SOUND_CATEGORY_HITS:
                aClips = mInstance.hitSounds;
                break;
            case SOUND_CATEGORY_ATTACKS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.attackClips;
                break;
            case SOUND_CATEGORY_PINS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.pinClips;
                break;
            case SOUND_CATEGORY_HOLDS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.holdClips;
                break;
            case SOUND_CATEGORY_STARTS:
                aClips = mInstance.roundStarts;
                break;
            case SOUND_CATEGORY_ROUNDOVER:
                aClips = mInstance.roundWinSounds;
                break;
            case SOUND_CATEGORY_COMBOS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.comboSounds;
                break;
            case SOUND_CATEGORY_KOS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.koSounds;
                break;
            case SOUND_CATEGORY_TKOS:
                aType = SOUND_SOURCETYPE_VO;
                aClips = mInstance.tkoSounds;
                break;
        }
        AudioSource aSource = SOUND_GETFREESOURCE(aType);


        if (aSource == null)
            return;


        // aId indexes the chosen array directly and must be below its length.
        aSource.clip = aClips[aId];
        aSource.Play();
    }

    public static void SOUND_PLAYRANDOMHITSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        // Integer Random.Range excludes the maximum, so any element from 0 to Length-1 can be
        // picked. An empty array makes this throw.
        aSource.clip = mInstance.hitSounds[UnityEngine.Random.Range(0, mInstance.hitSounds.Length)];
        aSource.Play();
    }
    public static void SOUND_PLAYRANDOMHEAVYHITSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        // Integer Range(1, 3) yields 1 or 2, so heavy hits need at least three hit clips and never
        // use the first one.
        aSource.clip = mInstance.hitSounds[UnityEngine.Random.Range(1, 3)];
        aSource.Play();
    }
    public static void SOUND_PLAYRANDOMLIGHTHITSOUND() {
    }

    public static void SOUND_PLAYRANDOMROUNDOVERSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        aSource.clip = mInstance.roundWinSounds[UnityEngine.Random.Range(0, mInstance.roundWinSounds.Length)];
        aSource.Play();
    }


    public static void SOUND_PLAYRANDOMREVERSALSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        // Reversal clips use the effect pool, while the pinning and pinned clips use the voice
        // source.
        aSource.clip = mInstance.reversalClips[UnityEngine.Random.Range(0, mInstance.reversalClips.Length)];
        aSource.Play();
    }
    public static void SOUND_PLAYRANDOMPINNINGSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_VO);

        if (aSource == null)
            return;

        aSource.clip = mInstance.pinClips[UnityEngine.Random.Range(0, mInstance.pinClips.Length)];
        aSource.Play();
    }
    public static void SOUND_PLAYRANDOMPINNEDSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_VO);

        if (aSource == null)
            return;

        aSource.clip = mInstance.pinnedClips[UnityEngine.Random.Range(0, mInstance.pinnedClips.Length)];
        aSource.Play();
    }

    public static void SOUND_PLAYRANDOMKOSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        // Plays on the effect pool, whereas the kos category in SOUND_PLAYFROMIDANDCATEGORY uses
        // the voice source.
        aSource.clip = mInstance.koSounds[UnityEngine.Random.Range(0, mInstance.koSounds.Length)];
        aSource.Play();
    }

    public static void SOUND_PLAYRANDOMBLOCKEDSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        // Always the first hit clip, with no random pick; heavy hits draw from the next two.
        aSource.clip = mInstance.hitSounds[0];
        aSource.Play();
    }

    public static void SOUND_PLAYRANDOMTKOSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_EFFECT);

        if (aSource == null)
            return;

        aSource.clip = mInstance.tkoSounds[UnityEngine.Random.Range(0, mInstance.tkoSounds.Length)];
        aSource.Play();
    }

    public static void SOUND_PLAYRANDOMCOMBOSOUND() {
        AudioSource aSource = SOUND_GETFREESOURCE(SOUND_SOURCETYPE_VO);

        if (aSource == null)
            return;

        aSource.clip = mInstance.comboSounds[UnityEngine.Random.Range(0, mInstance.comboSounds.Length)];

        aSource.Play();
    }

    public static void SOUND_ATTACKWITHRANDOMCHANCE(int aId) {
        // Range(0, 100) gives 0 to 99 and only 81 to 99 pass, so about 19 calls in 100 voice the
        // attack.
        if (UnityEngine.Random.Range(0, 100) > 80) {
            SOUND_PLAYFROMIDANDCATEGORY(aId, SOUND_CATEGORY_ATTACKS);
        }
    }


    public static AudioSource SOUND_GETFREESOURCE(int srcType) {
        AudioSource aSource = null;

        if(srcType==SOUND_SOURCETYPE_EFFECT) {


            // Scans from index 0 to Length-2 and takes the first idle source, so lower indices are
            // reused first. With four sources the effect pool is 0, 1 and 2.
            for (int i = 0; i < mAudioSources.Length -1; i++) {
                if (!mAudioSources[i].isPlaying) {
                    aSource = mAudioSources[i];
                    break;
                }
            } 

        } else {

            // Voice always uses the single source at index 3, so a new voice line is dropped while
            // one is still playing.
            if (!mAudioSources[3].isPlaying) {
                aSource = mAudioSources[3];
            }
        }

        // Return null if we could not find a free source :(
        return aSource;
    }

    /// <summary>
    /// A second manager would overwrite both statics here, so the last one to start serves every
    /// static call.
    /// </summary>
    protected override void OnStart() {
        // Interface
        mAudioSources = GetComponents<AudioSource>();


        mInstance = this;

        base.OnStart();

    }

}
