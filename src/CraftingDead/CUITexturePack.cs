using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Serializable lets the texture pack array be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// Trida obsahujici texturepack.
    /// </summary>
    public class CTexturePack
    {
        /// <summary>
        /// Jmeno.
        /// </summary>
        public CTexturePackManager.ETexturePack namePack;
        /// <summary>
        /// Ilustrace pro menu.
        /// </summary>
        public Sprite ilustration;
    }

    /// <summary>
    /// Trida pro spravu texturepacků
    /// </summary>
    public class CTexturePackManager : CMonoBehaviour
    {
        /// <summary>
        /// Enumerator texture packů.
        /// </summary>
        [System.FlagsAttribute]
        public enum ETexturePack : byte
        {
            //! Normalni
            Normal = byte.MinValue,
            //! Realisticka
            Realistic = byte.MinValue + 1,
            //! Savana
            Savanna = byte.MinValue + 2,
            //! Neplatná hodnota
            None = byte.MaxValue
        }
        /// <summary>
        /// Prolisty dostupne textury
        /// </summary>
        [SerializeField]
        private CTexturePack[] texturePacks;
        /// <summary>
        /// Aktualni pack
        /// </summary>
        private int actualPack;

        /// <summary>
        /// Kontrola pri spusteni
        /// </summary>
        private void Awake()
        {
            // An empty array is only logged here; CUITexturePack hides its own object when the
            // count is 0.
            if (texturePacks.Length < 1) CDebug.LogError("Nejsou nasatevne zadne texture packy pro vyber !!");
        }

        /// <summary>
        /// Vrati actual texturepack s offsetem pPos.
        /// </summary>
        /// <param name="pPos">Posun actual texturepacku o pozici.</param>
        /// <returns>CTexturePack verze.</returns>
        public CTexturePack GetActualTexturePack(int pPos = 0)
        {
            // The offset wraps at most one step, so offsets of -1, 0 and +1 are safe. Larger
            // offsets are only checked on the upper side.
            int lPos = actualPack + pPos;

            // Past the end goes to the first pack. For example, with 3 packs, actualPack 2 and
            // offset +1 gives 0.
            if (lPos > texturePacks.Length - 1)
            {
                lPos = 0;
            }

            // Below zero goes to the last pack. For example, actualPack 0 and offset -1 gives
            // Length - 1.
            if (lPos < 0)
            {
                lPos = texturePacks.Length - 1;
            }

            // This is true only when the result is still past the end after the first wrap, and
            // then null is returned.
            if (lPos > texturePacks.Length - 1)
            {
                Debug.LogWarning("Spatne nasatvene textury.");
                return null;
            }

            return texturePacks[lPos];
        }

        /// <summary>
        /// Predchozi texturepack ukaze do zpety kruhove smycky.
        /// </summary>
        public void ActualPackPrev()
        {
            // Each button press moves one step and wraps around, so actualPack always stays in
            // 0..Length-1 when the array is not empty.
            actualPack--;

            if (actualPack < 0)
            {
                actualPack = texturePacks.Length - 1;
            }
        }

        /// <summary>
        /// Dalsi texturepack ukaza ven z kruhove smycky.
        /// </summary>
        public void ActualPackNext()
        {
            actualPack++;

            if (actualPack > texturePacks.Length - 1)
            {
                actualPack = 0;
            }
        }

        /// <summary>
        /// Vrati pocet texture packu.
        /// </summary>
        public int GetTextureCount()
        {
            return texturePacks.Length;
        }
    }

    /// <summary>
    /// Trida obsluhujici UI obrazku pro vyber texture packu.
    /// </summary>
    public class CUITexturePack : CMonoBehaviour
    {
        /// <summary>
        /// Rychlost emimace pri prechodech na difrentni obrazky.
        /// </summary>
        private const float C_SPEED_ANIM = 0.5F;

        /// <summary>
        /// Aktualni texture pack.
        /// </summary>
        private CTexturePackManager texturePackManager;

        #region Inspector
        /// <summary>
        /// Povinne. Ref na GO sipka vpravo
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na GO sipka vpravo")]
        private GameObject arrowRight = null;

        /// <summary>
        /// Povinne. Ref na GO sipka vlevo
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na GO sipka vlevo")]
        private GameObject arrowLeft = null;

        /// <summary>
        /// Povinne. Ref na obrazek ilustrace texture packu.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na obrazek ilustrace texture packu.")]
        private Image imageIlustration = null;

        /// <summary>
        /// Povinne. Ref na obrazek next ilustrace texture packu.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na obrazek next ilustrace texture packu.")]
        private Image imageIlustrationNext = null;

        /// <summary>
        /// Povinne. Ref na obrazek prev ilustrace texture packu.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na obrazek prev ilustrace texture packu.")]
        private Image imageIlustrationPrev = null;

        /// <summary>
        /// Povinne. Ref na text ilustrace texture packu.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Ref na text ilustrace texture packu.")]
        private Text textIlustration = null;

        /// <summary>
        /// Povinne. ref na container
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. ref na container")]
        private GameObject containerIlustration = null;

        /// <summary>
        /// Reference na material, ktery je pouzit u 3D modelu prostredi
        /// </summary>
        [SerializeField]
        [Tooltip("Reference na material, ktery je pouzit u 3D modelu prostredi")]
        private Material menuMaterial = null;

        #endregion

        /// <summary>
        /// Flag co rika zda je prave provadena animace.
        /// </summary>
        private bool nowAnimated;
        /// <summary>
        /// Default pozice obrazku.
        /// </summary>
        private Vector3 defaultImageIlustration;
        /// <summary>
        /// Sirka obrazku.
        /// </summary>
        private float defaultImageWidth;

        /// <summary>
        /// Kontrola pri spusteni
        /// </summary>
        private void Awake()
        {
            // Kontrola referenci
            this.IsAssigned(imageIlustration);
            this.IsAssigned(textIlustration);
            this.IsAssigned(imageIlustrationNext);
            this.IsAssigned(imageIlustrationPrev);
            this.IsAssigned(containerIlustration);
            this.IsAssigned(arrowRight);
            this.IsAssigned(arrowLeft);

            texturePackManager = GetComponent<CTexturePackManager>();

            // A single pack has nothing to flip through, so both arrows are hidden.
            if (texturePackManager.GetTextureCount() == 1)
            {
                arrowRight.SetActive(false);
                arrowLeft.SetActive(false);
            }

            // With no packs, the picker object is switched off and the rest of Awake is skipped.
            if (texturePackManager.GetTextureCount() == 0)
            {
                gameObject.SetActive(false);
                return;
            }

            // Bacha, kurva, tohle je dulezity, nemenit, nemazat ani neprekladat, nec udelas.
            defaultImageIlustration = containerIlustration.GetComponent<RectTransform>().localPosition;
            // The start position and the image width must be read before the first reload. Every
            // animation moves by this width, and every reload returns to this position.
            defaultImageWidth = imageIlustration.rectTransform.rect.width ;

            // Nactu osetrovany texture pack.
            ReloadIlustrationImage();
        }
        
        /// <summary>
        /// Button Left action.
        /// </summary>
        public void button_Left()
        {
            // Clicks during an animation are ignored. This keeps the index change and the slide in
            // step.
            if (nowAnimated)
            {
                return;
            }

            texturePackManager.ActualPackPrev();
            AnimToPrev();
        }

        /// <summary>
        /// Button Right action.
        /// </summary>
        public void button_Right()
        {
            if (nowAnimated)
            {
                return;
            }

            texturePackManager.ActualPackNext();
            AnimToNext();
            // Pressing the right arrow also turns off the help arrow for creating a new game.
            CSingleton<CMainGameController>.Instance.helpController.DeactiveCreateNewGameArrowHelp();
        }

        /// <summary>
        /// Nastavi nahled textury.
        /// </summary>
        /// <param name="pTexturePack">Texture pack.</param>
        private void SetPreviewTexturePack(CTexturePackManager.ETexturePack pTexturePack)
        {
            // The atlas path uses the enum name, for example "TexturePacks/Realistic/AtlasBlocks".
            // Renaming an enum value breaks this path.
            menuMaterial.mainTexture = Resources.Load<Texture2D>("TexturePacks/" + pTexturePack + "/AtlasBlocks");
        }

        /// <summary>
        /// Animace do lava.
        /// </summary>
        private void AnimToPrev()
        {
            nowAnimated = true;
            // Sliding right by one image width shows the previous image. On completion, the reload
            // snaps the container back and clears nowAnimated.
            LeanTween.moveLocalX(containerIlustration, containerIlustration.gameObject.transform.localPosition.x + defaultImageWidth, C_SPEED_ANIM).setOnComplete(ReloadIlustrationImage);
        }

        /// <summary>
        /// Animace do prava.
        /// </summary>
        private void AnimToNext()
        {
            nowAnimated = true;
            LeanTween.moveLocalX(containerIlustration, containerIlustration.gameObject.transform.localPosition.x - defaultImageWidth, C_SPEED_ANIM).setOnComplete(ReloadIlustrationImage);
        }

        /// <summary>
        /// Prenacte ilustacni obrazek a zmeni texturovani objektu prostredi lze pouzivat i bez animaci.
        /// </summary>
        private void ReloadIlustrationImage()
        {

            CTexturePack lTexturePack = texturePackManager.GetActualTexturePack();

            // The shared menu material is changed, so every 3D model in the menu that uses it
            // shows the chosen pack's atlas.
            SetPreviewTexturePack(lTexturePack.namePack);
            containerIlustration.GetComponent<RectTransform>().localPosition = defaultImageIlustration;
            imageIlustration.sprite = lTexturePack.ilustration;
            // The pack shown here is also stored as the selected pack on the game object, even
            // before a new game is started.
            CSingleton<CCraftingDead>.Instance.selectedTexturePack = lTexturePack.namePack;
            imageIlustrationNext.sprite = texturePackManager.GetActualTexturePack(1).ilustration;
            imageIlustrationPrev.sprite = texturePackManager.GetActualTexturePack(-1).ilustration;

            textIlustration.text = lTexturePack.namePack.ToString();

            nowAnimated = false;
        }
    }
}
