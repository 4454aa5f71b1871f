using UnityEngine;

/// <summary>
/// Plays the scene's sounds by name, each from its own AudioSource child. A looping sound that is
/// still playing is not restarted, and nothing plays while sound is switched off.
/// </summary>
public class AudioManager : MonoBehaviour {
    public static AudioManager instance;

    [SerializeField]
    private Sound[] sounds;

    void Awake() {
        instance = this;
        foreach (Sound sound in sounds) {
            GameObject source = new GameObject(sound.name);
            source.transform.SetParent(this.transform);
            sound.SetSource(source.AddComponent<AudioSource>());
        }
    }

    public void PlaySound(string name) {
        Sound sound = findSound(name);
        // A looping sound that still plays is skipped before the saved setting is read.
        if (sound == null || (sound.loop && sound.isPlayed())) {
            return;
        }
        if (DataStorage.data.isSoundEnabled()) {
            sound.Play();
        }
    }

    public void StopSound(string name) {
        Sound sound = findSound(name);
        if (sound != null) {
            sound.Stop();
        }
    }

    private Sound findSound(string name) {
        foreach (Sound sound in sounds) {
            if (sound.name == name) {
                return sound;
            }
        }
        Debug.LogWarning("AudioManager: sound not found: " + name);
        return null;
    }
}
