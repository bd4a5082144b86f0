/*
 * Tints the screen and changes the camera's field of view while the block just above the player's
 * position is water. Each frame Update looks that block up in the world. A blue, 20% opaque color
 * and a field of view of 90 are set when the block becomes water, and a fully transparent white
 * and a field of view of 85 are set when it stops being water. isFilterActive records the current
 * state, so the image and camera are written only when the state changes.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CFilterController : CMonoBehaviour
    {
        [Tooltip("Povinne. Reference na image, ktery bude slouzit jako filtr")]
        [SerializeField]
        private Image filter;

        [Tooltip("Povinne. Kamera hrace")]
        [SerializeField]
        private Camera cam;
        
        private bool isFilterActive;
        private CWorld world;
        private Transform playerTransform;
        private bool active = true;

        private Color waterFilter = new Color(0f, 0f, 1f, 0.2f);
        private Color normalFilter = new Color(1f, 1f, 1f, 0f);

        void Awake()
        {
            CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);

            // The world and player come from the CInGameController singleton, so it must exist
            // before this Awake runs.
            world =  CSingleton<CInGameController>.Instance.world;
            playerTransform = CSingleton<CInGameController>.Instance.playerTransform;
        }

        public void Reset()
        {
            filter.sprite = null;
            Color col = filter.color;
            col.a = 0;
            filter.color = col;
            active = true;
        }

        void Update()
        {
            if (!active)
            {
                return;
            }

            // The sampled cell is the player's local position converted to CPosition3, passed
            // through Append(0, 1, 0). A missing block counts as not water.
            CBlock block = world.GetBlock(((CPosition3)(this.playerTransform.localPosition)).Append(0, 1, 0), true);
            if(!isFilterActive)
            {
                if(block != null && block.type == EBlockType.LiquidWater )
                {
                    filter.color = waterFilter;
                    cam.fieldOfView = 90.0f;
                    isFilterActive = true;
                }
            }
            else
            {
                if(block == null || block.type != EBlockType.LiquidWater)
                {
                    filter.color = normalFilter;
                    cam.fieldOfView = 85.0f;
                    isFilterActive = false;
                }
            }
        }
    }
}
