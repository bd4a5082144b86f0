using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CPlayClickSound : CMonoBehaviour
    {
        public void PlayButtonSound()
        {
            // Plays the click with loop off and ignoreVolume set, so the click does not follow the
            // volume setting.
            CSingleton<CCraftingDead>.Instance.soundManager.AudioHandle.PlaySound(EOthersSound.ButtonClick,
                loop: false, ignoreVolume: true);
        }
    }
}
