// Builds the NPC prefabs of the scene MainGame and their pool, indexed by (int)ENpcType.
namespace Host
{
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using static CUiBuilder;

	public static class CNpcPrefabs
	{
		/// <summary>The types that have a prefab (the numbering of ENpcType); later names have none yet.</summary>
		private const ENpcType C_LAST_TYPE = ENpcType.Camel;

		/// <summary>The pool of NPC prefabs, pool id = (int)ENpcType.</summary>
		public static CPoolControllerBase Pool(GameObject pParent, GameObject pPrefabs)
		{
			Material lMaterial = CMainGameScene.Blank("NpcMaterial");
			object[] lItems = new object[2 * (int)C_LAST_TYPE];
			for (ENpcType lType = ENpcType.None + 1; lType <= C_LAST_TYPE; lType++)
			{
				lItems[2 * ((int)lType - 1)] = (int)lType;
				lItems[2 * ((int)lType - 1) + 1] = Prefab(pPrefabs, lType, lMaterial);
			}
			return CMainGameScene.Pool(pParent, "NpcPool", lItems);
		}

		/// <summary>
		/// One NPC: body collider, renderer, Rigidbody, Animator and the behaviour of its kind.
		/// The stats are the inspector values of the prefab: all kinds share one set, enemies add
		/// their attack (the archer shoots from farther). Animals drop raw meat and hide, enemies
		/// a half heart and a little rock.
		/// </summary>
		private static GameObject Prefab(GameObject pPrefabs, ENpcType pType, Material pMaterial)
		{
			GameObject lNpc = CMainGameScene.Object3D(pPrefabs, pType.ToString(), Layer.NPC);
			lNpc.tag = "NPC";
			lNpc.AddComponent<Rigidbody>();
			lNpc.AddComponent<Animator>();
			BoxCollider lBody = lNpc.AddComponent<BoxCollider>();
			lBody.center = new Vector3(0f, 0.9f, 0f);
			lBody.size = new Vector3(0.8f, 1.8f, 0.8f);
			lNpc.AddComponent<CNpcCollider>();
			GameObject lModel = CMainGameScene.Object3D(lNpc, "Model", Layer.NPC);
			lModel.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = pType.ToString() };
			MeshRenderer lRenderer = lModel.AddComponent<MeshRenderer>();
			lRenderer.sharedMaterial = pMaterial;
			lNpc.AddComponent<CNpcPoolId>();

			CNpcBase lBehaviour;
			switch (pType)
			{
				case ENpcType.Skeleton:
					lBehaviour = lNpc.AddComponent<CShootingEnemy>();
					break;
				case ENpcType.ZombieBee:
					BoxCollider lDeath = CMainGameScene.Object3D(lNpc, "DeathCollider", Layer.NPCDead).AddComponent<BoxCollider>();
					lBehaviour = Add<CBee>(lNpc, "deathCollider", lDeath, "maxHeight", 20f, "movingType", EMovingType.Flying);
					break;
				case ENpcType.ZombieSpider:
					lBehaviour = lNpc.AddComponent<CSpider>();
					break;
				case ENpcType.Chicken:
					lBehaviour = lNpc.AddComponent<CChicken>();
					break;
				default:
					lBehaviour = CConfigNPC.GetCategory(pType) == ENpcCategory.Enemy ? (CNpcBase)lNpc.AddComponent<CEnemyNpc>() : lNpc.AddComponent<CFriendlyNpc>();
					break;
			}
			CSerialized.Set(lBehaviour, "npcType", pType, "maxHealth", (short)20, "walkMovement", 0.03f, "runMovement", 0.06f, "baseSpeedAnim", 1f,
				"runningSpeedAnim", 1f, "jumpSpeed", 1.1f, "size", new CPosition3(1, 1, 1), "raycastPivot", new Vector3(0f, 0.5f, 0.5f),
				"meshRenderer", lRenderer, "mainCollider", lBody,
				"rewards", lBehaviour is CEnemyNpc ? Rewards(EBlockType.HalfHeart, EBlockType.LittleRock) : Rewards(EBlockType.ITEM_MEAT_RAW, EBlockType.HIDE));
			if (pType != ENpcType.ZombieBee)
			{
				CSerialized.Set(lBehaviour, "movingType", EMovingType.FourLegs);
			}
			if (lBehaviour is CEnemyNpc)
			{
				CSerialized.Set(lBehaviour, "nightSpeedRate", 1.5f, "visibilityRange", 10f, "visibilityIncreaseAtNight", 5f, "visibilityAngle", 120f,
					"damagePause", 1f, "damageDelay", 0.3f, "damageHeight", 1f, "damageRange", pType == ENpcType.Skeleton ? 8f : 1f,
					"damageInfo", new DamageInfo(10, EWeaponType.Hand), "playerRayOffset", new Vector3(0f, 1.5f, 0f));
				// The attack clip of its animator: it repeats every damagePause and strikes at damageDelay.
				AnimationClip lAttack = new AnimationClip { name = "Attack", length = 1f };
				lAttack.AddEvent(new AnimationEvent { functionName = "OnAttackAnimation", time = 0.3f });
				lNpc.GetComponent<Animator>().SetStateClip("Attack", lAttack);
			}
			return lNpc;
		}

		/// <summary>One of each item, always.</summary>
		private static SReward[] Rewards(params EBlockType[] pTypes)
		{
			return System.Array.ConvertAll(pTypes, pType => new SReward { type = pType, amount = 1, probability = 1f });
		}
	}
}
