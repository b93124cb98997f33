/*
 * Keeps the last awakened manager in a static so any script can play audioClip[idx] on its
 * AudioSource; SoundPlay before any Awake throws on the null instance.
 */
namespace BE
{
    using UnityEngine;

    [RequireComponent(typeof(AudioSource))]
    public class BEAudioManager : MonoBehaviour
    {
        public static BEAudioManager instance;
        public AudioClip[] audioClip;
        AudioSource audioSource;

        void Awake()
        {
            instance = this;
            audioSource = GetComponent<AudioSource>();
        }

        // Plays clip idx through the audio manager in the scene.
        public static void SoundPlay(int idx)
        {
            instance.audioSource.clip = instance.audioClip[idx];
            instance.audioSource.Play();
        }
    }
}
