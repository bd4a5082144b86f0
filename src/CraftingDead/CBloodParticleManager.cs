/*
 * Plays pooled blood particle effects at hit points, as a coroutine the caller must start. Awake
 * initialises the pool. Each call takes an instance from the pool (id 2 when small, 1 otherwise),
 * places it and aims it along the hit direction, and restarts it. It returns the instance to the
 * pool after the system's main duration.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CBloodParticleManager : CMonoBehaviour
    {
        #region Serialized Fields

        [SerializeField]
        private CPoolControllerBase poolManager;

        #endregion Serialized Fields

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);
            this.poolManager.Init();
        }

        #endregion Unity Callback Methods

        #region Methods

        public System.Collections.IEnumerator ShowBloodParticle(Vector3 pPos, Vector3 pDir, bool pIsSmall = false)
        {
            // If blood is disable, does not show the particle
            if (!CSingleton<CCraftingDead>.Instance.settings.BloodEnabled)
            {
                yield break;
            }

            CBloodParticlePoolId blood;
            if (pIsSmall == true)
            {
                blood = this.poolManager.Get<CBloodParticlePoolId>(2);
            }
            else
            {
                blood = this.poolManager.Get<CBloodParticlePoolId>(1);
            }

            var bloodParticle = blood.GetComponent<ParticleSystem>();

            blood.transform.position = pPos;
            // LookRotation points the particle's forward axis along pDir.
            blood.transform.rotation = Quaternion.LookRotation(pDir);

            // Stopping and clearing first keeps a reused pooled instance from showing particles
            // left over from its previous use.
            bloodParticle.Stop();
            bloodParticle.Clear();
            bloodParticle.Play();

            // The main duration decides when the instance is returned to the pool.
            yield return new WaitForSeconds(bloodParticle.main.duration);
            this.poolManager.Return(blood.gameObject);
        }

        #endregion Methods
    }
}
