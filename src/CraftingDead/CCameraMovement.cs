/*
 * Picks a random camera animation on wake and hands its number to the Animator through the integer
 * parameter currentAnimation; calling ChangeAnimation again picks a new one.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CCameraMovement : CExtendedMonoBehaviour
    {
        private Animator animator;
        private int currentAnimation = 0;
        [SerializeField]
        private AnimationClip[] animations;

        void Awake()
        {
            animator = GetComponent<Animator>();
            ChangeAnimation();
        }

        /// <summary>
        /// Changes the animation.
        /// </summary>
        public void ChangeAnimation()
        {
            // Integer Range excludes its upper bound, so 3 clips give 1, 2 or 3 and never 0; only
            // the array's length is used.
            currentAnimation = UnityEngine.Random.Range(1, animations.Length + 1);
            animator.SetInteger("currentAnimation", currentAnimation);
        }
    }
}
