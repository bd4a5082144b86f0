using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Static trida s konstatnami animacemi
    /// </summary>
    public static class Animations
    {
        /// <summary>
        /// Hash animace necinnosti.
        /// </summary>
        public static readonly int Idle = Animator.StringToHash("Idle");
        /// <summary>
        /// Hash animace chuze.
        /// </summary>
        public static readonly int Walk = Animator.StringToHash("Walk");
        /// <summary>
        /// Hash animace utoku.
        /// </summary>
        public static readonly int Attack = Animator.StringToHash("Attack");
        /// <summary>
        /// Hash animace behu.
        /// </summary>
        public static readonly int Run = Animator.StringToHash("Run");
        /// <summary>
        /// Hash animace jezeni.
        /// </summary>
        public static readonly int Eat = Animator.StringToHash("Eat");
        /// <summary>
        /// Hash animace mavnuti.
        /// </summary>
        public static readonly int Swing = Animator.StringToHash("Swing");
        /// <summary>
        /// Hash animace kopani.
        /// </summary>
        public static readonly int Dig = Animator.StringToHash("Dig");
        /// <summary>
        /// Nazev animace strelby.
        /// </summary>
        public static readonly string ShootS = "Shoot";
        /// <summary>
        /// Hash animace strelby.
        /// </summary>
        public static readonly int Shoot = Animator.StringToHash(ShootS);
        /// <summary>
        /// Hash animace zacatku strelby.
        /// </summary>
        public static readonly int StartShoot = Animator.StringToHash("StartShoot");
        /// <summary>
        /// Hash animace hodu.
        /// </summary>
        public static readonly int Throw = Animator.StringToHash("Throw");
        /// <summary>
        /// Hash animace zacatku splhani.
        /// </summary>
        public static readonly int Climb = Animator.StringToHash("Climb");
        /// <summary>
        /// Hash animace splhani.
        /// </summary>
        public static readonly int Climbing = Animator.StringToHash("Climbing");
    }
}
