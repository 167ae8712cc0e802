/*
 * Plays effects from AudioSources set in the inspector, gated by the "sound" PlayerPrefs flag read
 * in Start. Start multiplies the coin, hit, death and ragdoll volumes by volume once.
 */
using UnityEngine;

public class SoundManager : SingletonBehaviour<SoundManager> {
    public bool sound;

    public float volume = 1f;
    public float musicVolume = 1f;
    public AudioSource coin;
    public AudioSource[] deathSounds;
    public AudioSource[] hitSounds;
    public AudioSource[] ragdollSounds;
    public AudioSource turboSound;
    public AudioSource bonesCounting;
    public AudioSource bonesSum;

    private void Start() {
        sound = PlayerPrefs.GetInt("sound", 1) == 1;

        coin.volume *= volume;
        foreach (AudioSource hitSound in hitSounds) { hitSound.volume *= volume; }
        foreach (AudioSource deathSound in deathSounds) { deathSound.volume *= volume; }
        foreach (AudioSource ragdollSound in ragdollSounds) { ragdollSound.volume *= volume; }
    }

    float lastCollectedCoin;
    float coinPitch = 1f;

    public void CoinPickUp() {
        if (!sound) return;

        // Coins picked up within 0.2 s of each other raise the pitch by 0.01 each, so a quick run
        // from 0.97 plays 0.97, 0.98, 0.99. A slower pickup restarts at a random pitch.
        if (lastCollectedCoin + 0.2f > Time.time) {
            coinPitch += 0.01f;
        } else {
            coinPitch = Random.Range(0.95f, 0.99f);
        }
        lastCollectedCoin = Time.time;
        coin.pitch = coinPitch;
        coin.Play();
    }

    public void PlayDeathSound() {
        if (!sound) return;

        deathSounds[GnatMisc.random.Next(deathSounds.Length)].Play();
    }

    public void TurboSound(float vol) {
        // The input is multiplied by 2.8 and clamped, so 0.2 plays at 0.56 and about 0.36 or more
        // plays at full volume. Zero input, or sound off, stops the loop.
        vol = Mathf.Clamp01(vol * 2.8f);
        if (vol > 0 && sound) {
            if (!turboSound.isPlaying) {
                turboSound.time = 0;
                turboSound.Play();
            }
            turboSound.volume = vol;

        } else if (turboSound.isPlaying) {
            turboSound.Stop();
        }
    }

    public void PlayHitSound() {
        if (!sound) return;

        hitSounds[GnatMisc.random.Next(hitSounds.Length)].Play();
    }

    public void playSmashSound() {
        // The integer range yields 0 to 9, so 6 to 9 (four in ten) choose the first clip. A clip
        // already playing is not restarted.
        if (Random.Range(0, 10) > 5) {
            if (!ragdollSounds[0].isPlaying) ragdollSounds[0].Play();
        } else {
            if (!ragdollSounds[1].isPlaying) ragdollSounds[1].Play();
        }
    }

    public void playCry() {
        // Uses indices up to 6, so ragdollSounds needs at least seven entries.
        int[] ints = new int[4] { 2, 4, 5, 6 };
        ragdollSounds[ints[Random.Range(0, 4)]].Play();
    }

    public void playSlowMoton() {
        ragdollSounds[3].Play();
    }

    public void PlayBonesCountSound() {
        if (!sound) return;

        bonesCounting.Play();
    }
    public void PlayBonesSumSound() {
        if (!sound) return;

        bonesSum.Play();
    }

}
