using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Plays tones and music by clip name from the clips list. The music and sound switches are
    /// kept in PlayerPrefs, so they hold for the next run.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        private const string MUSIC_KEY = "MusicStatus";
        private const string SOUND_KEY = "SoundStatus";

        public List<AudioClip> clips = new List<AudioClip>();

        private AudioSource musicSource;
        private AudioSource toneSource;

        /// <summary>
        /// Off mutes the music; on lets it be heard again.
        /// </summary>
        public bool MusicStatus
        {
            get { return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
                musicSource.mute = !value;
            }
        }

        /// <summary>
        /// Off mutes the tones.
        /// </summary>
        public bool SoundStatus
        {
            get { return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(SOUND_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
                toneSource.mute = !value;
            }
        }

        void Awake()
        {
            Instance = this;
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            musicSource.mute = !MusicStatus;
            toneSource = gameObject.AddComponent<AudioSource>();
            toneSource.mute = !SoundStatus;
        }

        /// <summary>
        /// Plays a short sound once; a name without a clip plays nothing.
        /// </summary>
        public void PlayTone(string toneName)
        {
            AudioClip clip = clips.Find(c => c.name == toneName);
            if (clip != null)
            {
                toneSource.PlayOneShot(clip);
            }
        }

        /// <summary>
        /// Loops the clip as the music; a name without a clip leaves the music stopped.
        /// </summary>
        public void PlayMusic(string musicName)
        {
            AudioClip clip = clips.Find(c => c.name == musicName);
            if (clip != null)
            {
                musicSource.clip = clip;
                musicSource.Play();
            }
        }

        public void StopMusic()
        {
            musicSource.Stop();
        }
    }
}
