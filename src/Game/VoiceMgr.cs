/*
 * Plays short battle sounds, each from its own assigned AudioSource. Every sound goes through one
 * shared check of the saved sound-effect switch.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// One-shot battle sounds, each on its own source; silent while sound effects are off.
    /// </summary>
    public class VoiceMgr : MonoBehaviour
    {
        public static VoiceMgr mInstance;
        public AudioSource BtnVoice;
        public AudioSource CardDieVoice;
        public AudioSource DealCardVoice;
        public AudioSource HeroDieVoice;
        public AudioSource PlaceCardVoice;

        /// <summary>
        /// mInstance points at the most recently awakened VoiceMgr.
        /// </summary>
        void Awake()
        {
            mInstance = this;
        }

        public void Btn()
        {
            Play(BtnVoice);
        }

        public void CardDie()
        {
            Play(CardDieVoice);
        }

        public void DealCard()
        {
            Play(DealCardVoice);
        }

        public void HeroDie()
        {
            Play(HeroDieVoice);
        }

        public void PlaceCard()
        {
            Play(PlaceCardVoice);
        }

        private void Play(AudioSource source)
        {
            // The switch is read on every call and defaults to off, so nothing plays until
            // MusicEffectIsOn has been saved as true.
            if (CryptoPrefs.GetBool("MusicEffectIsOn", false))
            {
                source.Play();
            }
        }
    }
}
