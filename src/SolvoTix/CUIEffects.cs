/*
 * Builds pools of copies of configured UI images and flies them across the screen with LeanTween,
 * or instead fast-forwards an attached particle system. Start calls Init, which instantiates each
 * type's pool as hidden children of this object into listOfParticles, a list created in Awake.
 * CallParticleEffect picks the mode from tweenEffect. The tween modes launch every pooled copy at
 * once from its start transform to its end transform, optionally after a random burst. Each copy
 * hides itself and returns to its start when its move completes.
 */
namespace SolvoTix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class CUIEffects : CExtendedMonoBehaviour {
        private enum Effect {
            none,
            tweenStraight,
            tweenExplosionThanStraight,
            playParticleSimulation
        }

        /// <summary>
        /// One pooled copy with the transforms and offsets of its path. The endpoints are read when
        /// a flight starts, so moved endpoints are followed.
        /// </summary>
        class Particle {
        
            private readonly GameObject objectToPool;
            private readonly Transform fromPosition;
            private readonly Transform toPosition;
            private readonly Vector3 beginningOffset;
            private readonly Vector3 destinationOffset;
            private Transform particleTransform;
        
            public Particle(GameObject objectToPool, Transform fromPosition, Vector3 beginningOffset, Transform toPosition, Vector3 destinationOffset) {
                this.objectToPool = objectToPool;
                this.fromPosition = fromPosition;
                this.toPosition = toPosition;
                this.beginningOffset = beginningOffset;
                this.destinationOffset = destinationOffset;

                particleTransform = this.objectToPool.transform;
            }

            public Transform ParticleTransform {
                get { return particleTransform; }
                set { particleTransform = value; }
            }

            public GameObject ObjectToPool {
                get { return objectToPool; }
            }

            public Transform FromPosition {
                get { return fromPosition; }
            }

            public Transform ToPosition {
                get { return toPosition; }
            }

            public Vector3 BeginningOffset {
                get { return beginningOffset; }
            }

            public Vector3 DestinationOffset {
                get { return destinationOffset; }
            }
        }

        /// <summary>
        /// Inspector entry for one kind of particle: the image to copy, how many copies to pool,
        /// and the path they fly.
        /// </summary>
        [Serializable]
        class ParticleType {
            [SerializeField] [Tooltip ("Povinné! One of objects to pool ")]
            private Image sourceImageToPool;

            [SerializeField][Tooltip ("Povinné! Size of pool for this particle ")] 
            private int localPoolSize;

            [Space (10)] [SerializeField] [Tooltip ("Povinné! Beginning position ")]
            private Transform fromPosition;
        
            [SerializeField] [Tooltip ("Povinné! End position ")] 
            private Transform toPosition;

            [SerializeField] [Tooltip ("Povinné! Beginning position offset")]
            private Vector3 beginningOffset = Vector3.zero;

            [SerializeField] [Tooltip ("Povinné! End position offset")] 
            private Vector3 destinationOffset = Vector3.zero;

            public Image GetSourceImageToPool {
                get { return sourceImageToPool; }
            }

            public int GetLocalPoolSize {
                get { return localPoolSize; }
            }

            public Transform GetFromPosition {
                get { return fromPosition; }
            }

            public Vector3 GetBeginningOffset {
                get { return beginningOffset; }
            }

            public Transform GetToPosition {
                get { return toPosition; }
            }

            public Vector3 GetDestinationOffset {
                get { return destinationOffset; }
            }
        }

        [Space(10)]
        [SerializeField] [Tooltip("Povinné! ak chceme nejaky effect okrem particle systemu, Choose behaviour for all particles")] 
        private Effect tweenEffect;
        
        [Space(10)]
        [SerializeField] [Tooltip("Nepovinne! Play particle system")] 
        private ParticleSystem particleSystemEffect;

        [Header ("PARTICLE SETTINGS:")]
        [Space (10)]
        [SerializeField] [Tooltip ("Povinné! - Array of particle types, Nepovinne ak tweenEffect je nastaveny na -playParticleSystem a mame vlozeny nejaky particle system")]
        private ParticleType[] particleTypes;

        /// <summary>
        /// Only Init fills this list. It stays empty before Start has run, so the tween modes do
        /// nothing until then.
        /// </summary>
        private List<Particle> listOfParticles;

        /// <summary>
        /// Base flight time in seconds. Each copy varies it by up to a fifth either way.
        /// </summary>
        [SerializeField] [Tooltip ("Povinné! Time of tween")]
        private float tweenTime = 1f;
        
        /// <summary>
        /// Simulate fast-forwards the system by this many seconds in one call and then pauses it.
        /// </summary>
        [SerializeField] [Tooltip ("Nepovinne! Time of particle simulation")]
        private float particleSimulationTime = 1f;

        private void Awake() {
            listOfParticles = new List<Particle>();
        }

        private void Start()
        {
            Init();
        }

        /// <summary>
        /// Hides the particle system object. PlayParticleSimulation switches it back on.
        /// </summary>
        private void OnDisable() {
            if (particleSystemEffect != null) particleSystemEffect.gameObject.SetActive(false);
        }

        public void CallParticleEffect () {
            
            switch ( tweenEffect ) {
                
                // none does nothing, and the simulation mode does not touch the pooled images.
                case Effect.none:
                    break;
                case Effect.tweenStraight:
                    Straight ( false );
                    break;
                case Effect.tweenExplosionThanStraight:
                    Straight ( true );
                    break;
                case Effect.playParticleSimulation:
                    PlayParticleSimulation ();
                    break;
                default:
                    break;
            }
        }

        private void Init () {

            // Each type adds GetLocalPoolSize copies, so a size of 0 adds none. The copies are
            // parented to this object and start hidden.
            for ( var i = 0; i < particleTypes.Length; i++ ) {

                ParticleType particleType = particleTypes[ i ];

                for ( var j = 0; j < particleType.GetLocalPoolSize; j ++ ) {
                    GameObject particleObject = Instantiate ( particleType.GetSourceImageToPool.gameObject, gameObject.transform );
                    particleObject.SetActive ( false );

                    Particle newParticle = new Particle (
                            
                        particleObject,
                        particleType.GetFromPosition,
                        particleType.GetBeginningOffset,
                        particleType.GetToPosition,
                        particleType.GetDestinationOffset );

                    particleObject = null;
                    
                    listOfParticles.Add(newParticle);

                    newParticle = null;
                }

                particleType = null;
            }
        }

        private void Straight(bool explosion) {

            foreach ( var particle in listOfParticles )
            {
                // Stops any tween still running on this copy, so a repeated call restarts it from
                // the start instead of running two moves at once.
                LeanTween.cancel ( particle.ObjectToPool );
                particle.ParticleTransform.position = particle.FromPosition.position + particle.BeginningOffset;
                // The start position is saved before any tween so the completion callback can put
                // the copy back here.
                Vector3 startPosition = particle.ParticleTransform.position;

                if ( explosion ) {
                    // Burst copies start tiny and grow to 0.7 during the burst, while straight
                    // copies start at 0.7 directly.
                    particle.ParticleTransform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
                } else {
                    particle.ParticleTransform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
                }

                particle.ObjectToPool.SetActive ( true );

                // With tweenTime 1 the flight takes between 0.8 and 1.2 seconds, so the copies
                // arrive spread out.
                float flightTime = tweenTime + GetRandom(-(tweenTime/5), (tweenTime/5));
                // The burst takes half the flight time. With flightTime 1 the burst lasts 0.5 s and
                // the flight starts after 0.6 s.
                float delayExplosion = flightTime / 2;
                
                if ( explosion ) {
                
                    // The burst grows the copy to 0.7 and pushes it up to 100 units in x and y in
                    // a random direction, keeping z.
                    LeanTween.scale ( particle.ObjectToPool, new Vector3 ( 0.7f, 0.7f, 0.7f ), delayExplosion );
                    LeanTween.move (
                        particle.ObjectToPool, 
                        new Vector3 ( 
                            particle.ParticleTransform.position.x + GetRandom ( -100f, 100f ),
                            particle.ParticleTransform.position.y + GetRandom ( -100f, 100f ),
                            particle.ParticleTransform.position.z ), 
                        delayExplosion ).setEase ( LeanTweenType.easeInOutQuad );
                }
                else
                {
                    // Without a burst, both flight tweens start immediately.
                    delayExplosion = 0f;
                }
            
                // Shrinks the copy back to 0.1 over flightTime, while the move below lasts 10
                // percent longer.
                LeanTween.scale ( particle.ObjectToPool, new Vector3 ( 0.1f, 0.1f, 0.1f ), flightTime ).setDelay ( delayExplosion*1.2f ).setEase ( LeanTweenType.easeInCirc );
            
                // With flightTime 1 and a burst, the shrink ends at 1.6 s and the move at 1.7 s.
                // On completion the copy is hidden, its saved position is restored and its
                // rotation is cleared.
                LeanTween.move ( particle.ObjectToPool, particle.ToPosition.position + particle.DestinationOffset, flightTime*1.1f ).setEase ( LeanTweenType.easeInOutQuad ).setDelay ( delayExplosion*1.2f ).setOnComplete ( () => {
                    particle.ObjectToPool.SetActive ( false );
                    particle.ParticleTransform.position = startPosition;
                    particle.ParticleTransform.rotation = Quaternion.identity;
                } );

            }
        }

        private void PlayParticleSimulation () {

            // Does nothing when no particle system is assigned. Otherwise it activates the system
            // first, since OnDisable hides it.
            if ( particleSystemEffect != null ) {
                particleSystemEffect.gameObject.SetActive ( true );
                particleSystemEffect.Simulate ( particleSimulationTime );
            }
        }

        private void PauseParticleSimulation () {

            if ( particleSystemEffect != null ) {
                particleSystemEffect.Pause ();
            }
        }

        private float GetRandom(float leftInclusive, float rightInclusive)
        {
            // The float overload of Random.Range can return either bound.
            return UnityEngine.Random.Range ( leftInclusive, rightInclusive );
        }
    }
}
