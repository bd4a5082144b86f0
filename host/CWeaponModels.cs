// Builds the held weapons under the player's camera: a model per weapon type and material, and the arrow prefab.
namespace Host
{
	using CraftingDead;
	using UnityEngine;
	using static CUiBuilder;

	public static class CWeaponModels
	{
		/// <summary>The weapon types that have a model; the index into the controllers is (int)EWeaponType.</summary>
		private static readonly EWeaponType[] modelled =
		{
			EWeaponType.Hand, EWeaponType.Pickaxe, EWeaponType.Axe, EWeaponType.Shovel, EWeaponType.Hammer, EWeaponType.Knife, EWeaponType.Bow, EWeaponType.Spear,
		};

		/// <summary>Models per type, in CWeaponController's order: wooden, stone, iron, gold.</summary>
		private const int C_MATERIAL_MODELS = 4;

		public static CHandItemController Build(GameObject pCamera, GameObject pPrefabs)
		{
			GameObject lHand = CMainGameScene.Object3D(pCamera, "HandWeapon", Layer.Player);
			CWeaponController[] lControllers = new CWeaponController[(int)EWeaponType.BowWithoutArrow + 1];
			foreach (EWeaponType lType in modelled)
			{
				GameObject lTypeObject = CMainGameScene.Object3D(lHand, "Weapon" + lType, Layer.Player);
				lTypeObject.SetActive(false);
				GameObject[] lModels = new GameObject[C_MATERIAL_MODELS];
				for (int i = 0; i < lModels.Length; i++)
				{
					lModels[i] = CMainGameScene.Object3D(lTypeObject, lType + "Model" + i, Layer.Player);
					lModels[i].SetActive(false);
					lModels[i].AddComponent<Animator>();
					if (lType == EWeaponType.Bow)
					{
						// One UV offset per EWeaponMaterial value.
						Add<CWeapon2>(lModels[i], "offsetUV", new Vector2[5], "offsetUV2", new Vector2[5]);
					}
					else
					{
						lModels[i].AddComponent<CWeapon>();
					}
				}
				lControllers[(int)lType] = Add<CWeaponController>(lTypeObject, "weapons", lModels);
			}

			GameObject lArrow = CMainGameScene.Object3D(pPrefabs, "Arrow", Layer.Default);
			lArrow.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Arrow" };
			lArrow.AddComponent<MeshRenderer>();
			return Add<CHandItemController>(lHand, "weaponControllers", lControllers, "arrowPrefab", lArrow);
		}
	}
}
