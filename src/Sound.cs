/*
 * Settings for one clip. SetSource must be called before Play or Stop, since both use the source
 * it sets. Play varies volume and pitch around their settings: volume 0.7 with rndVolume 0.1 gives
 * a factor from 0.95 to 1.05, so 0.665 to 0.735. isPlay becomes true only for looping sounds, and
 * Stop clears it.
 */
using UnityEngine;

[System.Serializable]
public class Sound {

    public string name;
    public AudioClip clip;
    private AudioSource source;
    [Range(0f,1f)]
    public float volume = 0.7f;
    [Range(0.5f, 1.5f)]
    public float pitch = 1f;
    [Range(0f,0.5f)]
    public float rndVolume = 0.1f;
    [Range(0, 0.5f)]
    public float rndPitch = 0.1f;

    public bool loop = false;

    private bool isPlay = false;

    public void SetSource(AudioSource source) {
        this.source = source;
        this.source.clip = clip;
        source.loop = loop;
    }

    public bool isPlayed() {
        return isPlay;
    }

    public void Play() {
        source.volume = volume * (1+ Random.Range(-rndVolume/2, rndVolume/2));
        source.pitch = pitch * (1 + Random.Range(-rndPitch / 2, rndPitch / 2));
        source.Play();

        if (loop) {
            isPlay = true;
        }

    }

    public void Stop() {
        source.Stop();
        isPlay = false;
    }

}
