/*
 * Starts a map session from a debug-configured map name. When isLoading is set, the first Start
 * registers a new editor-map game on the CCraftingDead singleton and requests the CS game scene.
 * It then sets up world generation and starts it.
 */
using SolvoTix;
using CraftingDead;
using UnityEngine;
public class CMapLoader : CMonoBehaviour
{
    #region VARIABLES
    [SerializeField]
    private bool isLoading = false;
    #endregion
    #region VARIABLES INTERNAL
    private CWorld world;
    private CCraftingDead craftingDead;
    #endregion
    #region PROPERTIES
    /// <summary>
    /// Falls back to "de_dust2" only when the configured name is an empty string; a null MapNameCS
    /// is returned as null.
    /// </summary>
    public static string mapName
    {
        get
        {
            var mapName = CConfigDebug.Instance.MapNameCS;
            if (mapName == string.Empty)
                return "de_dust2";
            return mapName;
        }
    }
    #endregion
    #region FUNCTIONS MONOBEHAVIOUR
    private void Awake()
    {
        craftingDead = CSingleton<CCraftingDead>.Instance;
    }

    void Start()
    {
        if (isLoading)
        {
            // wasLoadingMapSet lives on the CCraftingDead singleton rather than on this object, so
            // the game setup and scene request are skipped once it has been set.
            if (!craftingDead.wasLoadingMapSet)
            {
                SetLoadingMap();
            }

            world = CSingleton<CInGameController>.Instance.world;
            var size = new CPosition3(32, 32, 32);
            world.SetGeneratorInfo(size, EBlockType.Sand, EBlockType.Sand);
            world.StartGenerate(true);
        }
    }
    #endregion
    #region FUNCTIONS PUBLIC
    public void SetLoadingMap()
    {
        craftingDead.SetNewGame(CCraftingDead.EGameMode.EditorMap, mapName, CTexturePackManager.ETexturePack.Normal);
        // LoadGame runs after SetNewGame, so loadAtStartup ends up true and firstStartHelpShown
        // true, overriding the false that SetNewGame wrote.
        craftingDead.LoadGame(mapName);
        craftingDead.LoadCSGameScene();
        craftingDead.wasLoadingMapSet = true;
    }
    #endregion
}
