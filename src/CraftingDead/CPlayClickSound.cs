using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CPlayClickSound : CMonoBehaviour
    {
        public void PlayButtonSound()
        {
            // Plays the click once, as a 2D (non-spatial) sound.
            CSingleton<CCraftingDead>.Instance.soundManager.AudioHandle.PlaySound(EOthersSound.ButtonClick,
                pLoop: false, pIs2D: true);
        }
    }
}
