/*
 * Init stores the part's RectTransform and its starting local position, the rest point that
 * crosshair spread offsets from.
 */
using UnityEngine;

namespace SolvoTix
{
    public class CCrosshairPart : CExtendedMonoBehaviour
    {
        public RectTransform rect { get; private set; }

        public Vector3 defaultPosition { get; private set; }

        public void Init()
        {
            rect = rectTrans;
            defaultPosition = rectTrans.localPosition;
        }
    }
}
