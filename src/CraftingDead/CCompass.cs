/*
 * Each frame scrolls the compass texture by the player's yaw and slides the bed icon along the
 * strip toward the bed position that world.GetLastBedPosition picks for the player's position.
 * With no beds in the world the icon is hidden. Update computes the compass first, then the icon.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    [System.Serializable]
    public class CCompass : CMonoBehaviour
    {
        [SerializeField][Tooltip("Povinná reference na ikonu postele")]
        private GameObject bedIcon;

        /// <summary>
        /// The texture offset of this renderer's material is what scrolls the compass.
        /// </summary>
        private Renderer rend;

        // Icon position:
        private float maxIconXPosition;

        // PlayerRotation:
        private Vector3 playerPos;
        private Vector3 playerRot;

        // BedIndex Comparation:
        private Vector3 bedPos;
        private Vector3 bedDirection;

        // Icon visibility:
        private bool bedIconVisible;

        // Texture parameters:
        private const float TextureOffset = 14f;

        private Transform playerTransform;

        void Awake()
        {
            CAssert.IsAssigned(bedIcon);
            rend = GetComponent<Renderer>();

            // The toggle flips the icon's current active state and copies the result into the
            // flag, so an icon that starts active stays hidden until Update finds a bed.
            bedIconVisible = true;
            ToggleBedIconVisibility();

            playerTransform = CInGameController.Instance.playerTransform;
            // Half the width of the compass mesh bounds; the icon's local x ranges from minus to
            // plus this value.
            maxIconXPosition = transform.GetComponent<MeshRenderer>().bounds.extents.x;
        }

        void Update()
        {
            ComputeCompassValues();
            ComputeBedIconValues();
        }

        /// <summary>
        /// Computes values of compass.
        /// </summary>
        private void ComputeCompassValues()
        {
            playerRot = playerTransform.rotation.eulerAngles;
            SetCompassOffset(playerRot.y);
        }
       
        /// <summary>
        /// Computes values of bedIcon.
        /// </summary>
        private void ComputeBedIconValues()
        {
            if (CInGameController.Instance.world.bedPositions.Count > 0) // If any bed is placed.
            {
                if (!bedIconVisible)
                {
                    ToggleBedIconVisibility();
                }
                playerPos = playerTransform.position;
                bedPos = CInGameController.Instance.world.GetLastBedPosition(playerPos);
                bedDirection = new Vector3(bedPos.x - playerPos.x, 0, bedPos.z - playerPos.z);
                // Vector3.Angle is unsigned (0 to 180), so the y of the cross product picks the
                // side. Negative means the bed is to the left, so a bed straight left gives 90,
                // which is turned into -90.
                float anglePlayerBed = Vector3.Angle(playerTransform.forward, bedDirection);

                if (Vector3.Cross(playerTransform.forward, bedDirection).y < 0)
                {
                    anglePlayerBed = -anglePlayerBed;
                }
                SetBedIconPosition(anglePlayerBed);
            }
            else if (bedIconVisible)
            {
                ToggleBedIconVisibility();
            }
        }

        /// <summary>
        /// Toggles bedIcon visibility.
        /// </summary>
        private void ToggleBedIconVisibility()
        {
            bedIcon.SetActive(!bedIcon.activeSelf);
            bedIconVisible = bedIcon.activeSelf;
        }

        /// <summary>
        /// Sets offset of the compass texture. 
        /// </summary>
        /// <param name="playerAngle">Player rotation in degrees relative to the world.</param>
        private void SetCompassOffset(float playerAngle)
        {
            // Adds a half turn and the fixed texture shift to the yaw, then takes it as a fraction
            // of a full turn; for example, yaw 90 gives (90 + 180 + 14) / 360 ≈ 0.789.
            float offset = (playerAngle + 180 + TextureOffset) / 360;
            rend.material.mainTextureOffset = new Vector2(offset, 0);
        }

        /// <summary>
        /// Sets position of the bedIcon along the compass.
        /// </summary>
        /// <param name="anglePlayerBed">Angle between player and bed.</param>
        private void SetBedIconPosition(float anglePlayerBed)
        {
            bedIconVisible = true;
            // Maps -180..180 degrees to -1..1. A bed 90 degrees to the right sits halfway toward
            // the positive edge, and one straight behind sits at an edge.
            float normAngle = anglePlayerBed / 180;
            var pos = bedIcon.transform.localPosition;
            pos.x = maxIconXPosition * normAngle;
            bedIcon.transform.localPosition = pos;
        }
    }
}
