/*
 * Holds the block atlas and the icon atlas for the active texture pack, and cuts sprites and
 * textures out of them. SetTexturePack swaps both atlases by loading them from Resources and
 * points all four block materials at the new block atlas. The icon atlas feeds only GetSprite and
 * GetTexture. Both cutters take a rectangle in normalized 0..1 atlas coordinates and scale it to
 * pixels using the current atlas size, so their results follow whichever pack was loaded last.
 */
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class CSpriteCache : CMonoBehaviour
    {
        [Tooltip("Povinne. Atlas textur")]
        [SerializeField]
        private Texture2D atlasTexture;

        [Tooltip("Povinne. Atlas ikon")]
        [SerializeField]
        private Texture2D atlasSpriteTexture;

        [SerializeField]
        [Tooltip("Material na nontransparentni bloky chunku")]
        Material chunkMaterialNonTransparent;

        [SerializeField]
        [Tooltip("Material na transparentni bloky chunku")]
        Material chunkMaterialTransparent;

        [SerializeField]
        [Tooltip("Material na nontransparentni blok v ruce hrace")]
        Material inHandMaterialNonTransparent;

        [SerializeField]
        [Tooltip("Material na transparentni blok v ruce hrace")]
        Material inHandMaterialTransparent;

        /// <summary>
        /// This starts as None in Awake, so the first SetTexturePack call always loads, even for
        /// the default Normal pack.
        /// </summary>
        public CTexturePackManager.ETexturePack ActualTexturePack { get; private set; }

        void Awake()
        {
            CAssert.AutoCheck( this, EObjectsToCheck.All, EPublicFieldsSettings.All );

            ActualTexturePack = CTexturePackManager.ETexturePack.None;
        }

        public void SetTexturePack(CTexturePackManager.ETexturePack pTexturePack = CTexturePackManager.ETexturePack.Normal)
        {
            if(ActualTexturePack == pTexturePack)
            {
                return; //ved, ze jsi to jiz nahral
            }

            // The previous atlases are unloaded before the new ones load. If a pack folder lacks
            // an asset, Resources.Load returns null, and that null goes to the materials.
            Resources.UnloadAsset(atlasTexture);
            Resources.UnloadAsset(atlasSpriteTexture);

            // The path is built from the enum name, so the Resources folder for each pack must be
            // named exactly like its ETexturePack value.
            atlasTexture = Resources.Load<Texture2D>("TexturePacks/" + pTexturePack + "/AtlasBlocks");
            atlasSpriteTexture = Resources.Load<Texture2D>("TexturePacks/" + pTexturePack + "/AtlasIcons");
            ActualTexturePack = pTexturePack;

            chunkMaterialNonTransparent.mainTexture = atlasTexture;
            chunkMaterialTransparent.mainTexture = atlasTexture;
            inHandMaterialNonTransparent.mainTexture = atlasTexture;
            inHandMaterialTransparent.mainTexture = atlasTexture;
        }

        /// <summary>
        /// The normalized rect is scaled to pixels. For example, (0.25, 0.5, 0.125, 0.125) on a
        /// 1024 by 1024 atlas becomes x 256, y 512, width 128 and height 128. The sprite uses 100
        /// pixels per unit and no extrusion.
        /// </summary>
        public Sprite GetSprite(Rect pSpriteRect, SpriteMeshType pMeshType)
        {
            pSpriteRect.x *= atlasSpriteTexture.width;
            pSpriteRect.y *= atlasSpriteTexture.height;
            pSpriteRect.width *= atlasSpriteTexture.width;
            pSpriteRect.height *= atlasSpriteTexture.height;

            return Sprite.Create( atlasSpriteTexture, pSpriteRect, CVector2.half, 100f,0u, pMeshType);
        }
        
        /// <summary>
        /// The rect is scaled by whichever atlas is chosen, then its pixels are copied into a new
        /// Texture2D. Each call allocates a fresh texture that the caller owns.
        /// </summary>
        public virtual Texture2D GetTexture(Rect pTextureRect, bool pUseSpriteAtlas = false)
        {
            if (pUseSpriteAtlas)
            {
                pTextureRect.x *= atlasSpriteTexture.width;
                pTextureRect.y *= atlasSpriteTexture.height;
                pTextureRect.width *= atlasSpriteTexture.width;
                pTextureRect.height *= atlasSpriteTexture.height;
            }
            else
            {
                pTextureRect.x *= atlasTexture.width;
                pTextureRect.y *= atlasTexture.height;
                pTextureRect.width *= atlasTexture.width;
                pTextureRect.height *= atlasTexture.height;
            }

            // The int casts truncate fractional pixel values, so a rect that does not land on
            // whole pixels loses its fractional part. GetPixels needs the source atlas to be
            // imported as readable.
            Texture2D texture = new Texture2D((int)pTextureRect.width, (int)pTextureRect.height);
            Color[] colors = pUseSpriteAtlas ? atlasSpriteTexture.GetPixels((int)pTextureRect.x, (int)pTextureRect.y, (int)pTextureRect.width, (int)pTextureRect.height) :
                                               atlasTexture.GetPixels((int)pTextureRect.x, (int)pTextureRect.y, (int)pTextureRect.width, (int)pTextureRect.height);
            texture.SetPixels(colors);
            texture.Apply();
            return texture;
        }
    }
}
