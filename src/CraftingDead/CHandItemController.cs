using System.Collections;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// The weapon held in the player's hand: shows its model, plays its animations, and makes the
	/// hit of a swing and the shot of a drawn bow happen when the animation reaches them. Also
	/// flies the arrows of the player and of the enemy archers.
	/// </summary>
	public class CHandItemController : CMonoBehaviour
	{
		#region Serialized Fields

		[SerializeField]
		[Tooltip("Povinne. Modely zbrani, index = (int)EWeaponType; null pro typ bez modelu")]
		private CWeaponController[] weaponControllers = null;

		[SerializeField]
		[Tooltip("Povinne. Prefab sipu")]
		private GameObject arrowPrefab = null;

		[SerializeField]
		[Tooltip("Sekundy od zacatku uderu do zasahu")]
		private float hitTime = 0.25f;

		[SerializeField]
		[Tooltip("Sekundy natahovani luku do vystrelu")]
		private float drawTime = 0.5f;

		[SerializeField]
		[Tooltip("Rychlost sipu (m/s)")]
		private float arrowSpeed = 30f;

		[SerializeField]
		[Tooltip("Sekundy, po ktere sip leti nebo zustane zapichnuty")]
		private float arrowLifeTime = 10f;

		#endregion Serialized Fields

		private static readonly int[] animations =
		{
			Animations.Idle, Animations.Run, Animations.Swing, Animations.Dig, Animations.Attack, Animations.StartShoot, Animations.Shoot
		};

		private static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private CInGameController inGameController;
		private EBlockType handedWeapon = EBlockType.None;
		private CWeaponController activeController;
		private Animator animator;

		/// <summary>
		/// Time of the pending hit or shot; negative when none is pending.
		/// </summary>
		private float hitAt = -1f;
		private float shotAt = -1f;

		#region Properties

		public bool IsAnyWeaponInHand
		{
			get { return activeController != null; }
		}

		public bool IsBowInHand
		{
			get { return activeController != null && CConfigWeapons.IsWeaponType(handedWeapon, EWeaponType.Bow); }
		}

		/// <summary>
		/// The model that receives the animation's events: CWeapon2 (bows, shared models) or
		/// CWeapon.
		/// </summary>
		private CWeapon2 activeWeapon2
		{
			get { return animator != null ? animator.GetComponent<CWeapon2>() : null; }
		}

		private CWeapon activeWeapon
		{
			get { return animator != null ? animator.GetComponent<CWeapon>() : null; }
		}

		#endregion Properties

		#region Unity Callback Methods

		private void Awake()
		{
			CAssert.AutoCheck(this);
			inGameController = CInGameController.Instance;
		}

		/// <summary>
		/// A pending hit lands once the swing has run hitTime seconds, as the model's Attack and
		/// EnableDamage animation events do.
		/// </summary>
		private void Update()
		{
			if (hitAt < 0f || Time.time < hitAt || inGameController.paused)
			{
				return;
			}

			hitAt = -1f;
			CWeapon2 weapon2 = activeWeapon2;
			CWeapon weapon = activeWeapon;
			if (weapon2 != null)
			{
				weapon2.Attack();
				weapon2.EnableDamage();
			}
			else if (weapon != null)
			{
				weapon.Attack();
				weapon.EnableDamage();
			}
			else
			{
				// No model: CHandPicker has already attacked, only the next use is allowed.
				inGameController.handPicker.EnableDamage();
			}
		}

		#endregion Unity Callback Methods

		#region Methods

		/// <summary>
		/// Shows the model of the weapon type (the material is chosen by its controller). A weapon
		/// with no model leaves the hand empty.
		/// </summary>
		public void ShowWeapon(EBlockType pWeapon)
		{
			HideWeapon();
			handedWeapon = pWeapon;

			int index = (int)CConfigWeapons.GetWeaponInfo(pWeapon).type;
			if (index >= weaponControllers.Length || weaponControllers[index] == null)
			{
				return;
			}

			activeController = weaponControllers[index];
			activeController.gameObject.SetActive(true);
			activeController.SwitchType(pWeapon);
			animator = activeController.GetAnimator();
			ResetAnimations();
			SetAnimation(Animations.Idle);
		}

		public void HideWeapon()
		{
			if (activeController != null)
			{
				activeController.gameObject.SetActive(false);
			}

			activeController = null;
			animator = null;
			handedWeapon = EBlockType.None;
			hitAt = -1f;
			shotAt = -1f;
		}

		public EBlockType GetHandedWeapon()
		{
			return handedWeapon;
		}

		public void ResetAnimations()
		{
			if (animator == null)
			{
				return;
			}

			for (int i = 0; i < animations.Length; i++)
			{
				animator.ResetTrigger(animations[i]);
			}
		}

		/// <summary>
		/// Starts an animation (an Animations hash). Swing, Dig and Attack lead to a hit after
		/// hitTime; StartShoot on a bow leads to a shot after drawTime.
		/// </summary>
		public void SetAnimation(int pAnimation)
		{
			if (animator != null)
			{
				animator.SetTrigger(pAnimation);
			}

			if (pAnimation == Animations.Swing || pAnimation == Animations.Dig || pAnimation == Animations.Attack)
			{
				hitAt = Time.time + hitTime;
			}
			else if (pAnimation == Animations.StartShoot && IsBowInHand)
			{
				shotAt = Time.time + drawTime;
			}
		}

		/// <summary>
		/// Called every frame without a tap: a bow drawn for drawTime shoots, goes back to idle and
		/// allows the next shot, as its Shoot, ResetBow and EnableDamage animation events do.
		/// </summary>
		public void CheckBowAnimations()
		{
			if (shotAt < 0f || Time.time < shotAt)
			{
				return;
			}

			shotAt = -1f;
			CWeapon2 bow = activeWeapon2;
			if (bow != null)
			{
				bow.Shoot();
				bow.ResetBow();
				bow.EnableDamage();
			}
			else
			{
				CHandPicker handPicker = inGameController.handPicker;
				handPicker.Shoot(Vector2.zero);
				handPicker.ResetBow();
				handPicker.EnableDamage();
			}
		}

		/// <summary>
		/// The player's shot: an arrow of the bow's tier flies from the camera. False when no bow
		/// is in hand, so the caller gives the arrow back.
		/// </summary>
		public bool Shoot(Vector2 pOffsetUV)
		{
			Camera camera = Camera.main;
			if (!IsBowInHand || camera == null)
			{
				return false;
			}

			EBlockType arrow = CConfigWeapons.GetArrowType(CConfigBlocks.GetWeaponMaterial(handedWeapon));
			Transform cameraTransform = camera.transform;
			return LaunchArrow(inGameController.playerTransform, inGameController.playerManager,
				cameraTransform.position + cameraTransform.forward * 0.5f, cameraTransform.rotation, pOffsetUV, CConfigWeapons.GetWeaponInfo(arrow));
		}

		/// <summary>
		/// Cancels a shot not yet made and puts the bow back to idle.
		/// </summary>
		public void ResetBowWeapon()
		{
			shotAt = -1f;
			if (IsBowInHand)
			{
				ResetAnimations();
				SetAnimation(Animations.Idle);
			}
		}

		/// <summary>
		/// An enemy archer's shot: a stone arrow from pPosition in the direction pRotation.
		/// </summary>
		public void ShootArrow(Transform pShooter, Vector3 pPosition, Quaternion pRotation, Vector2 pOffsetUV)
		{
			LaunchArrow(pShooter, pShooter.GetComponent<CNpcBase>(), pPosition, pRotation, pOffsetUV, CConfigWeapons.GetWeaponInfo(EBlockType.StoneArrow));
		}

		private bool LaunchArrow(Transform pShooter, IDamageable pShooterDamageable, Vector3 pPosition, Quaternion pRotation, Vector2 pOffsetUV, WeaponInfo pWeaponInfo)
		{
			if (arrowPrefab == null)
			{
				return false;
			}

			GameObject arrow = Instantiate(arrowPrefab);
			arrow.transform.position = pPosition;
			arrow.transform.rotation = pRotation;
			arrow.SetActive(true);

			// The arrow's texture cell is chosen like a weapon material, by moving its UVs.
			MeshFilter meshFilter = arrow.GetComponentInChildren<MeshFilter>();
			if (meshFilter != null && pOffsetUV != Vector2.zero)
			{
				Vector2[] uv = meshFilter.mesh.uv;
				for (int i = 0; i < uv.Length; i++)
				{
					uv[i] += pOffsetUV;
				}
				meshFilter.mesh.uv = uv;
			}

			DamageInfo damageInfo = pWeaponInfo.CreateDamageInfo(pShooter, arrow.transform, pShooterDamageable);
			StartCoroutine(FlyArrow(arrow, pShooter, damageInfo));
			return true;
		}

		/// <summary>
		/// Moves the arrow along a falling curve. A live NPC hit takes the damage and keeps the
		/// arrow (it hides it when it dies); a hit player takes the damage and the arrow goes; a
		/// block keeps it stuck until arrowLifeTime is over.
		/// </summary>
		private IEnumerator FlyArrow(GameObject pArrow, Transform pShooter, DamageInfo pDamageInfo)
		{
			Transform arrowTransform = pArrow.transform;
			Vector3 velocity = arrowTransform.forward * arrowSpeed;
			float time = 0f;

			while (time < arrowLifeTime && pArrow != null)
			{
				yield return null;
				if (inGameController.paused)
				{
					continue;
				}

				float deltaTime = Time.deltaTime;
				time += deltaTime;
				Vector3 step = velocity * deltaTime;
				RaycastHit hit;
				if (Physics.Raycast(arrowTransform.position, step.normalized, out hit, step.magnitude, LayerMasks.Collidable, QueryTriggerInteraction.Ignore)
					&& !IsPartOf(hit.transform, pShooter) && !IsPartOf(hit.transform, arrowTransform))
				{
					arrowTransform.position = hit.point;
					CNpcBase npc = hit.transform.GetComponent<CNpcBase>();
					CPlayerManager player = hit.transform.GetComponent<CPlayerManager>();
					if (npc != null && npc.alive)
					{
						arrowTransform.SetParent(hit.transform, true);
						npc.AddArrow(arrowTransform);
						npc.GetDamage(pDamageInfo);
						yield break;
					}

					if (player != null)
					{
						if (player.alive)
						{
							player.GetDamage(pDamageInfo);
						}
						break;
					}

					// Stuck in a block: it stays until its life time is over.
					while (time < arrowLifeTime && pArrow != null)
					{
						yield return null;
						time += Time.deltaTime;
					}
					break;
				}

				arrowTransform.position += step;
				velocity += gravity * deltaTime;
				arrowTransform.rotation = Quaternion.LookRotation(velocity);
			}

			if (pArrow != null)
			{
				Destroy(pArrow);
			}
		}

		private static bool IsPartOf(Transform pTransform, Transform pRoot)
		{
			for (Transform t = pTransform; t != null; t = t.parent)
			{
				if (t == pRoot)
				{
					return true;
				}
			}
			return false;
		}

		#endregion Methods
	}
}
