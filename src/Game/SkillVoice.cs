using UnityEngine;

namespace Game
{
    /// <summary>
    /// A throwaway object that plays the voice of a used skill or potion card, then removes itself,
    /// so the sound outlives the card.
    /// </summary>
    public class SkillVoice : MonoBehaviour
    {
        public void PlaySkillVoice(int protoID)
        {
            Play(StaticDataMgr.mInstance.skillCardDataMap[protoID].mSkillVoice);
        }

        public void PlayDrugVoice(int protoID)
        {
            Play(StaticDataMgr.mInstance.drugConfigDataMap[protoID].mAudio);
        }

        private void Play(string voice)
        {
            if (CryptoPrefs.GetBool("MusicEffectIsOn", false))
            {
                AudioSource source = GetComponent<AudioSource>();
                source.clip = Resources.Load("AudioClip/CardAudio/" + voice) as AudioClip;
                source.Play();
            }
            Destroy(gameObject, 3f);
        }
    }
}
