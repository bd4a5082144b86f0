// Builds what the scene MainGame would hold: the game controller, the world, the player with his camera, and the HUD.
namespace Host
{
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using static CUiBuilder;

	public static class CMainGameScene
	{
		/// <summary>The player's eyes above his feet (the player's position is at his feet).</summary>
		private static readonly Vector3 cameraOffset = new Vector3(0f, 1.6f, 0f);

		/// <summary>The player's body, standing on his position.</summary>
		private static readonly Vector3 bodySize = new Vector3(0.6f, 1.85f, 0.6f);

		/// <summary>
		/// Builds the scene and returns its root objects, awake; the controller wakes first, as the
		/// others read it. pMapLoader adds the map loader of the map test scene.
		/// </summary>
		public static GameObject[] Build(bool pMapLoader = false)
		{
			GameObject lControllerRoot = Root("InGameController");
			GameObject lPrefabs = Root("Prefabs");
			// The HUD is made before the world and the player because both take its parts: the day
			// controller gets its clock text and night fade, and the player's components get its
			// joystick, sliders and texts.
			CMainGameHud lHud = new CMainGameHud(lPrefabs, pMapLoader);
			SWorldParts lWorld = BuildWorld(lPrefabs, lHud);
			CHandPicker lPicker;
			// The picker comes back through the out parameter so the controller below can take
			// both it and its handWeapon.
			GameObject lPlayerRoot = BuildPlayer(lPrefabs, lHud, lWorld, out lPicker);
			// Wire needs the CPlayerManager, which exists only once BuildPlayer has run, so the
			// HUD is finished last even though it was created first.
			lHud.Wire(lPlayerRoot.GetComponent<CPlayerManager>());

			// Each GetComponent on lWorld.world finds its part because BuildWorld adds CWorld and
			// all the other world components to the same World root object.
			Add<CInGameController>(lControllerRoot, "world", lWorld.world, "inGameManager", lHud.inGameManager,
				"playerManager", lPlayerRoot.GetComponent<CPlayerManager>(), "crossMenu", lHud.crossMenu, "bottomBar", lHud.bottomBar,
				"tooltipController", lHud.tooltipController, "chunkRecycler", lWorld.world.GetComponent<CChunkRecycler>(), "npcManager", lWorld.world.GetComponent<CNpcManager>(),
				"playerTransform", lPlayerRoot.transform, "dayController", lWorld.world.GetComponent<CDayController>(), "chestMenu", lHud.chestMenu,
				"levelGenerator", lWorld.world.GetComponent<CLevelGenerator>(), "uItemPickedManager", lHud.itemPickedManager, "spriteCache", lWorld.world.GetComponent<CSpriteCache>(),
				"handPicker", lPicker, "handItemController", lPicker.handWeapon,
				"commercialBreakScreen", lHud.commercialBreak, "loadingScreen", lHud.loadingScreen, "hudMenu", lHud.hudMenu,
				"firstPersonController", lPlayerRoot.GetComponent<CDFpsController>(), "autosave", lWorld.world.GetComponent<CAutosaveController>());
			if (pMapLoader)
			{
				// Only the map test build gets this loader, and it starts with isLoading set.
				Add<CMapLoader>(lControllerRoot, "isLoading", true);
			}

			// The array order is the wake order, since each root is activated in turn. Moving the
			// controller after the others would wake them before the object they read.
			GameObject[] lRoots = { lControllerRoot, lWorld.world.gameObject, lPlayerRoot, lHud.root };
			foreach (GameObject lRoot in lRoots)
			{
				lRoot.SetActive(true);
			}
			return lRoots;
		}

		/// <summary>The world's parts that the player and the HUD refer to.</summary>
		private struct SWorldParts
		{
			public CWorld world;
			public CBloodParticleManager blood;
			public COutlineCube outlineBox;
			public GameObject blockParticles;
			public Material blockParticleMaterial;
			public Material inHandMaterial;
			public Material inHandTransparentMaterial;
		}

		/// <summary>
		/// Builds the World root with its pools, level generator, NPCs, day cycle, sprite cache,
		/// blood and autosave, and hands back the parts that BuildPlayer needs.
		/// </summary>
		private static SWorldParts BuildWorld(GameObject pPrefabs, CMainGameHud pHud)
		{
			GameObject lRoot = Root("World");
			// These two chunk materials are single instances shared by the chunk prefab's
			// renderers, the day controller and the sprite cache, so a change made through one of
			// them shows on every chunk.
			Material lChunkMaterial = Blank("ChunkMaterial");
			Material lChunkTransparentMaterial = Blank("ChunkTransparentMaterial");

			// The light prefab sits under Prefabs and carries a CObjectsPoolId; the pool below
			// holds it under id 68.
			GameObject lLight = Object3D(pPrefabs, "Light", Layer.Light);
			lLight.AddComponent<Light>();
			lLight.AddComponent<CObjectsPoolId>();
			CPoolControllerBase lObjects = Pool(lRoot, "ObjectsPool", 68, lLight);

			SWorldParts lWorld = new SWorldParts();
			lWorld.world = Add<CWorld>(lRoot, "chunkPrefabGO", ChunkPrefab(pPrefabs, lChunkMaterial, lChunkTransparentMaterial),
				"chunkContainer", Object3D(lRoot, "Chunks", Layer.Default).transform, "poolManager", lObjects);
			// The recycler starts disabled, so Unity sends it no Update until something enables
			// it.
			lRoot.AddComponent<CChunkRecycler>().enabled = false;

			GameObject lEditorHelpers = Object3D(lRoot, "EditorHelpers", Layer.Default);
			// The helpers' holder is deactivated before its three children are added, so they stay
			// inactive with it.
			lEditorHelpers.SetActive(false);
			Object3D(lEditorHelpers, "Centre", Layer.Default);
			Object3D(lEditorHelpers, "LineX", Layer.Default);
			Object3D(lEditorHelpers, "LineZ", Layer.Default);
			// The ground and the four borders are made inline; each border is a thin, tall box
			// from Border.
			Add<CLevelGenerator>(lRoot, "editorHelpers", lEditorHelpers, "groundCollider", Object3D(lRoot, "Ground", Layer.Default),
				"northCollider", Border(lRoot, "BorderNorth"), "southCollider", Border(lRoot, "BorderSouth"),
				"eastCollider", Border(lRoot, "BorderEast"), "westCollider", Border(lRoot, "BorderWest"), "terrainType", ETerrainType.Dynamic);

			// NPC spawning is limited to these four block types, and the NPC pool is built from
			// the same Prefabs root.
			Add<CNpcManager>(lRoot, "spawningTimer", 10f, "spawningBlocks", new[] { EBlockType.Grass, EBlockType.Ground, EBlockType.Sand, EBlockType.SnowGround },
				"poolManager", CNpcPrefabs.Pool(lRoot, pPrefabs));

			GameObject lSun = Object3D(lRoot, "Sun", Layer.Default);
			// The sun is deactivated before its Light is added, so that light starts off.
			lSun.SetActive(false);
			lSun.AddComponent<Light>();
			Add<CDayController>(lRoot, "skybox", Blank("Skybox"), "chunkMaterial", lChunkMaterial, "chunkTransparentMaterial", lChunkTransparentMaterial,
				"uiText", pHud.clockText, "nightBeginsFadeComponent", pHud.nightBegins, "sun", lSun.AddComponent<CSun>());

			// The assignments inside the argument list store the two in-hand materials in lWorld
			// as they are passed, so the hand renderers in BuildPlayer share the very instances
			// the sprite cache holds. Resources.Load returns null if an atlas is missing.
			Add<CSpriteCache>(lRoot, "atlasTexture", Resources.Load<Texture2D>("TexturePacks/Normal/AtlasBlocks"),
				"atlasSpriteTexture", Resources.Load<Texture2D>("TexturePacks/Normal/AtlasIcons"),
				"chunkMaterialNonTransparent", lChunkMaterial, "chunkMaterialTransparent", lChunkTransparentMaterial,
				"inHandMaterialNonTransparent", lWorld.inHandMaterial = Blank("InHandMaterial"), "inHandMaterialTransparent", lWorld.inHandTransparentMaterial = Blank("InHandTransparentMaterial"));

			GameObject lBloodLarge = Object3D(pPrefabs, "BloodLarge", Layer.Default);
			lBloodLarge.AddComponent<ParticleSystem>();
			lBloodLarge.AddComponent<CBloodParticlePoolId>();
			GameObject lBloodSmall = Object3D(pPrefabs, "BloodSmall", Layer.Default);
			lBloodSmall.AddComponent<ParticleSystem>();
			lBloodSmall.AddComponent<CBloodParticlePoolId>();
			// The pool takes id and prefab pairs: the large blood effect under id 1 and the small
			// one under id 2.
			lWorld.blood = Add<CBloodParticleManager>(lRoot, "poolManager", Pool(lRoot, "BloodPool", 1, lBloodLarge, 2, lBloodSmall));

			// Autosave is set to a 120 second timer but starts disabled.
			Add<CAutosaveController>(lRoot, "autoSaveTimer", 120f).enabled = false;

			// The outline box and the block particles sit on IgnoreRaycast, and the box starts
			// inactive; both are kept in lWorld for the hand picker.
			GameObject lOutline = Object3D(lRoot, "OutlineBox", Layer.IgnoreRaycast);
			lOutline.SetActive(false);
			lWorld.outlineBox = lOutline.AddComponent<COutlineCube>();
			lWorld.blockParticles = Object3D(lRoot, "BlockParticles", Layer.IgnoreRaycast);
			lWorld.blockParticles.AddComponent<ParticleSystem>();
			lWorld.blockParticleMaterial = Blank("BlockParticleMaterial");
			return lWorld;
		}

		/// <summary>
		/// The chunk prefab: solid faces on the object, transparent faces on a child, the collider
		/// on the Chunk layer.
		/// </summary>
		private static GameObject ChunkPrefab(GameObject pPrefabs, Material pMaterial, Material pTransparentMaterial)
		{
			// Like the other prefabs, the chunk is a child of the Prefabs root.
			GameObject lChunk = Object3D(pPrefabs, "Chunk", Layer.Chunk);
			MeshFilter lFilter = lChunk.AddComponent<MeshFilter>();
			MeshRenderer lRenderer = lChunk.AddComponent<MeshRenderer>();
			lRenderer.sharedMaterial = pMaterial;
			GameObject lTransparent = Object3D(lChunk, "Transparent", Layer.Chunk);
			MeshFilter lTransparentFilter = lTransparent.AddComponent<MeshFilter>();
			MeshRenderer lTransparentRenderer = lTransparent.AddComponent<MeshRenderer>();
			lTransparentRenderer.sharedMaterial = pTransparentMaterial;
			Add<CChunk>(lChunk, "meshFilter", lFilter, "meshRenderer", lRenderer, "meshFilterTransparent", lTransparentFilter,
				"meshRendererTransparent", lTransparentRenderer, "meshCollider", lChunk.AddComponent<MeshCollider>());
#pragma warning disable 618
			// Warning 618, the C# obsolete-member warning, is silenced only around this call.
			Add<CChunkCulling>(lChunk, "meshRenderer", lRenderer, "meshRendererTransparent", lTransparentRenderer);
#pragma warning restore 618
			return lChunk;
		}

		/// <summary>
		/// Builds the player root: body, camera, compass, hand chunk, weapons and hand picker, then
		/// the lights, the FPS controller and the player manager. The hand picker comes back
		/// through pPicker.
		/// </summary>
		private static GameObject BuildPlayer(GameObject pPrefabs, CMainGameHud pHud, SWorldParts pWorld, out CHandPicker pPicker)
		{
			GameObject lPlayer = Root("Player");
			lPlayer.layer = Layer.Player;
			lPlayer.tag = "Player";
			lPlayer.AddComponent<Animator>();
			// The player moves himself by sweeps (CDFpsController): the physics step leaves him be.
			lPlayer.AddComponent<Rigidbody>().isKinematic = true;
			BoxCollider lBody = lPlayer.AddComponent<BoxCollider>();
			lBody.size = bodySize;
			// With bodySize.y at 1.85 the centre sits at 0.925, so the box spans from the feet at
			// 0 up to 1.85.
			lBody.center = new Vector3(0f, bodySize.y / 2f, 0f);

			GameObject lCameraObject = Object3D(lPlayer, "Camera", Layer.Player);
			lCameraObject.tag = "MainCamera";
			// At a local height of 1.6 the eyes sit inside the body box, below its 1.85 top.
			lCameraObject.transform.localPosition = cameraOffset;
			Camera lCamera = lCameraObject.AddComponent<Camera>();
			lCamera.fieldOfView = 85f;
			CCameraShaker lShaker = lCameraObject.AddComponent<CCameraShaker>();
			lCameraObject.AddComponent<CCameraCulling>();
			CFilterController lFilter = Add<CFilterController>(lCameraObject, "filter", pHud.filterImage, "cam", lCamera);

			GameObject lCompass = Object3D(lCameraObject, "Compass", Layer.Player);
			// The compass gets a new, empty mesh named Compass, with a blank material.
			lCompass.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Compass" };
			lCompass.AddComponent<MeshRenderer>().sharedMaterial = Blank("CompassMaterial");
			Add<CCompass>(lCompass, "bedIcon", Object3D(lCompass, "BedIcon", Layer.Player));

			GameObject lHand = Object3D(lCameraObject, "HandChunk", Layer.Player);
			GameObject lHandTransparent = Object3D(lHand, "Transparent", Layer.Player);
			GameObject lTorchLight = Object3D(lHand, "TorchLight", Layer.Light);
			lTorchLight.AddComponent<Light>();
			// The torch light under the hand starts inactive.
			lTorchLight.SetActive(false);
			CInHandChunk lHandChunk = Add<CInHandChunk>(lHand, "meshFilter", lHand.AddComponent<MeshFilter>(), "meshRenderer", lHand.AddComponent<MeshRenderer>(),
				"meshFilterTransparent", lHandTransparent.AddComponent<MeshFilter>(), "meshRendererTransparent", lHandTransparent.AddComponent<MeshRenderer>(),
				"torchLightGO", lTorchLight);
			// The sprite cache puts the pack's atlas on these materials.
			lHand.GetComponent<MeshRenderer>().sharedMaterial = pWorld.inHandMaterial;
			lHandTransparent.GetComponent<MeshRenderer>().sharedMaterial = pWorld.inHandTransparentMaterial;

			CHandItemController lHandWeapon = CWeaponModels.Build(lCameraObject, pPrefabs);
			// The chained assignment fills the out parameter and the local with the same picker.
			CHandPicker lPicker = pPicker = Add<CHandPicker>(lCameraObject, "outlineBox", pWorld.outlineBox, "handChunk", lHandChunk, "joystick", pHud.joystick,
				"handWeapon", lHandWeapon, "healthSlider", pHud.healthSlider, "InfoPlayerManager", pHud.infoPlayer,
				"blockParticleSystem", pWorld.blockParticles, "blockParticleMaterial", pWorld.blockParticleMaterial, "guiBuild", pHud.guiBuild,
				"cameraTransform", lCameraObject.transform, "bloodParticleManager", pWorld.blood);
			// The hand chunk's back-reference is set only now, because the picker had to be built
			// with the hand chunk first.
			CSerialized.Set(lHandChunk, "handPicker", lPicker);

			GameObject lLight = Object3D(lPlayer, "PlayerLight", Layer.Light);
			SphereCollider lLightSphere = lLight.AddComponent<SphereCollider>();
			lLightSphere.isTrigger = true;
			CPlayerLight lPlayerLight = lLight.AddComponent<CPlayerLight>();
			// The player light is deactivated after its trigger sphere and CPlayerLight are added,
			// so it starts off.
			lLight.SetActive(false);
			GameObject lCollision = Object3D(lPlayer, "Collision", Layer.Player);
			// This trigger sphere and the light's sit under the player's Rigidbody, so Unity
			// counts them as part of that body.
			lCollision.AddComponent<SphereCollider>().isTrigger = true;
			lCollision.AddComponent<CPlayerCollisionController>();

			Add<CDFpsController>(lPlayer, "touchController", pHud.touchController, "joystick", pHud.joystick, "cameraTransform", lCameraObject.transform);
			// The LiveCoroutines child is made inline to hold the CLiveCoroutines component.
			Add<CPlayerManager>(lPlayer, "handChunk", lHandChunk, "healthText", pHud.healthText, "armorText", pHud.armorText, "painHud", pHud.painHud,
				"hudFilterController", lFilter, "healthAdButtonController", pHud.adHealth, "liveCoroutines", Object3D(lPlayer, "LiveCoroutines", Layer.Player).AddComponent<CLiveCoroutines>(),
				"cameraShaker", lShaker, "blackScreen", pHud.blackScreen, "playerLight", lPlayerLight);
			// The pain HUD was made with the HUD, before this camera existed, so its camera
			// transform is set afterwards.
			CSerialized.Set(pHud.painHud, "cameraTransform", lCameraObject.transform);
			return lPlayer;
		}

		/// <summary>A wall of the world; ComputeBorders places and sizes it.</summary>
		private static BoxCollider Border(GameObject pParent, string pName)
		{
			BoxCollider lBorder = Object3D(pParent, pName, Layer.Default).AddComponent<BoxCollider>();
			// The border is 1 unit thick and 1000 units tall.
			lBorder.size = new Vector3(1f, 1000f, 1f);
			return lBorder;
		}

		/// <summary>A pool of prefabs by id: pairs of id and prefab.</summary>
		public static CPoolControllerBase Pool(GameObject pParent, string pName, params object[] pIdsAndPrefabs)
		{
			// The item count is the length divided by two, so an odd trailing argument is dropped:
			// five arguments give two items.
			CPoolControllerBase.CPoolItem[] lItems = new CPoolControllerBase.CPoolItem[pIdsAndPrefabs.Length / 2];
			for (int i = 0; i < lItems.Length; i++)
			{
				// The ids are at even indexes and the prefabs at odd ones, so ("BloodPool" call)
				// 1, large, 2, small gives the items {1, large} and {2, small}. The cast to int
				// throws if an id is not boxed as an int.
				lItems[i] = new CPoolControllerBase.CPoolItem { id = (int)pIdsAndPrefabs[2 * i], prefab = (GameObject)pIdsAndPrefabs[2 * i + 1] };
			}
			return Add<CPoolControllerBase>(Object3D(pParent, pName, Layer.Default), "items", lItems);
		}

		/// <summary>A plain scene object (no RectTransform) on a layer.</summary>
		public static GameObject Object3D(GameObject pParent, string pName, int pLayer)
		{
			GameObject lObject = new GameObject(pName);
			lObject.layer = pLayer;
			// With worldPositionStays false the new object keeps a zero local position and
			// rotation under its parent.
			lObject.transform.SetParent(pParent.transform, false);
			return lObject;
		}

		/// <summary>A material with no shader or texture: the art is a blank placeholder.</summary>
		public static Material Blank(string pName)
		{
			return new Material((Shader)null) { name = pName };
		}
	}
}
