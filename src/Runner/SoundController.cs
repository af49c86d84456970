using UnityEngine;

namespace Runner
{
    /// <summary>
    /// The background music, playing only while music is on in the settings.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        public static SoundController Static;

        public AudioSource BGM;

        void Awake()
        {
            Static = this;
        }

        void Start()
        {
            ToggleBGM();
        }

        public void ToggleBGM()
        {
            if (GameData.Music_state)
            {
                BGM.Play();
            }
            else
            {
                BGM.Stop();
            }
        }
    }
}
