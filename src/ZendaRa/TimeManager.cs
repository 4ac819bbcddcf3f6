using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Game time: the clock in real seconds, pausing and the time scale.
    /// </summary>
    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance;

        /// <summary>
        /// Seconds since 1970 when the real-time clock of the engine read zero.
        /// </summary>
        private double startStamp;

        /// <summary>
        /// The scale that Pause found and UnPause brings back.
        /// </summary>
        private float scaleBeforePause = 1;

        /// <summary>
        /// Seconds of the frame, in scaled time (slow during bullet time, 0 while paused).
        /// </summary>
        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        /// <summary>
        /// Now in whole seconds since 1970, running with the engine's unscaled clock.
        /// </summary>
        public int TimeStamp
        {
            get { return (int)(startStamp + Time.unscaledTime); }
        }

        void Awake()
        {
            Instance = this;
            startStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (double)Time.unscaledTime;
        }

        /// <summary>
        /// Stops scaled time; pauseAudio also holds every sound.
        /// </summary>
        public void Pause(bool pauseAudio)
        {
            scaleBeforePause = Time.timeScale;
            Time.timeScale = 0;
            if (pauseAudio)
            {
                AudioListener.pause = true;
            }
        }

        public void UnPause(bool unPauseAudio)
        {
            Time.timeScale = scaleBeforePause;
            if (unPauseAudio)
            {
                AudioListener.pause = false;
            }
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }
    }
}
