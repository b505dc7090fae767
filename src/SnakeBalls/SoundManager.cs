/*
 * Keeps the latest SoundManager in Instance and switches all game sound on or off. The choice is
 * saved in PlayerPrefs under AudioState, so it holds across sessions.
 */
using UnityEngine;

namespace SnakeBalls
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;
        public AudioSource source;
        public AudioSource bgSource;
        public AudioClip hitSound;
        public AudioClip rewardSound;

        /// <summary>
        /// Static, so the on/off state is shared by all instances. Awake reloads it from
        /// PlayerPrefs and defaults to on.
        /// </summary>
        private static bool isOpen;

        private void Awake()
        {
            Instance = this;
            isOpen = PlayerPrefs.GetString("AudioState", "open").Equals("open");
            UnityEngine.Debug.Log(isOpen);
            // On means effects at full volume and background music at 0.4; off mutes both.
            source.volume = isOpen ? 1 : 0;
            bgSource.volume = isOpen ? 0.4f : 0;
        }

        public void Switch()
        {
            if (isOpen)
            {
                PlayerPrefs.SetString("AudioState", "close");
                isOpen = false;
            }
            else
            {
                PlayerPrefs.SetString("AudioState", "open");
                isOpen = true;
            }
            source.volume = isOpen ? 1 : 0;
            bgSource.volume = isOpen ? 0.4f : 0;
        }

        /// <summary>
        /// Same toggle as Switch.
        /// </summary>
        public void SwitchEnd()
        {
            if (isOpen)
            {
                PlayerPrefs.SetString("AudioState", "close");
                isOpen = false;
            }
            else
            {
                PlayerPrefs.SetString("AudioState", "open");
                isOpen = true;
            }
            source.volume = isOpen ? 1 : 0;
            bgSource.volume = isOpen ? 0.4f : 0;
        }
    }
}
