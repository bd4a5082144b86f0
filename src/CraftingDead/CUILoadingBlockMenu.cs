using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Obsluhuje UI pro nahrani jiz vytvorene pozice.
    /// </summary>
    public class CUILoadingBlockMenu : CMonoBehaviour
    {
        /// <summary>
        /// Povinne. Prefab tlacitka pro nahrani pozice
        /// </summary>
        [TooltipAttribute("Povinne. Prefab tlacitka pro nahrani pozice")]
        [SerializeField]
        public GameObject loadButtonPrefab;

        /// <summary>
        /// Povinne. Kam se budou prefaby tlacitek vkladat
        /// </summary>
        [TooltipAttribute("Povinne. Kam se budou prefaby tlacitek vkladat")]
        [SerializeField]
        public RectTransform containerTransform;

        /// <summary>
        /// Offset, o ktery se tlacitko posune na +-x ose
        /// </summary>
        [TooltipAttribute("Offset, o ktery se tlacitko posune na +-x ose")]
        [SerializeField]
        public float buttonXPosition;

        /// <summary>
        /// Odkud se zacnou tlacitka vkladat do prostoru
        /// </summary>
        [TooltipAttribute("Odkud se zacnou tlacitka vkladat do prostoru")]
        [SerializeField]
        public Vector2 startPosition;

        /// <summary>
        /// Posuvnik
        /// </summary>
        [TooltipAttribute("Posuvnik")]
        [SerializeField]
        public Scrollbar scrollBarGameObject;

        /// <summary>
        /// Maximalni pocet tlacitek, ktere se mohou vypsat, pokud je v mape vic tlacitek, zobrazi se posuvnik
        /// </summary>
        private readonly int MAX_BUTTON_VISIBLE = 4;
        /// <summary>
        /// Vyska tlacitka, o kterou zmeni pozici pri vkladani
        /// </summary>
        private readonly int BUTTON_HEIGHT = 100;
        /// <summary>
        /// Pomocna promenna pro vypocet realne velikosti mapy na ose y.
        /// </summary>
        [TooltipAttribute("TODO: dopsat")]
        [SerializeField]
        private float containerAnchoredDeltaY;

        /// <summary>
        /// Reference na info grafiku, ze hrac nema zadny save nebo mapu
        /// </summary>
        [TooltipAttribute("Reference na info grafiku, ze hrac nema zadny save nebo mapu")]
        [SerializeField]
        private GameObject emptyInfoBlock;

        //! Reference na vsechny jiz vytvorene pozice tlacitek
        private List<GameObject> buttons;
        //! Reference na posledni kliknuty button
        private CUILoadGameButton lastClickedButton;
        //! Pocatek pozice containeru
        private float containerAnchoredY;

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        /// <summary>
        /// OnEnable
        /// </summary>
        private void OnEnable()
        {
            // Buttons are rebuilt each time the menu is enabled and destroyed in OnDisable, so the
            // list always matches storage.
            List<CStorage.SFileInfo> lWorldList = CSingleton<CCraftingDead>.Instance.storage.GetSavedWorlds();
            //vytvarim tlacitka
            int lWorldCount = lWorldList.Count;
            TestInfoBlock(lWorldCount);
            // The list is sorted after the count is taken; sorting does not change the count.
            lWorldList.Sort(new SFileInfoComparer());
            if (lWorldCount > 0)
            {
                buttons = new List<GameObject>();
                for (int i = 0; i < lWorldCount; i++)
                {
                    CreateButton(lWorldList[i].name,lWorldList[i].isSave, i);
                }
            }

            // Scrolling is enabled only when the count is more than MAX_BUTTON_VISIBLE (4).
            scrollBarGameObject.interactable = lWorldCount > MAX_BUTTON_VISIBLE;
        }

        /// <summary>
        /// OnDisable, znici veskere buttony
        /// </summary>
        private void OnDisable()
        {
            if (buttons != null)
            {
                foreach (GameObject button in buttons)
                {
                    Destroy(button);
                }
                // The container gives back the 120 of each row, so the next OnEnable starts from
                // its first height.
                Vector2 lSize = containerTransform.sizeDelta;
                lSize.y -= 120F * ((buttons.Count + 1) / 2);
                containerTransform.sizeDelta = lSize;
                // Setting the list to null marks that there are no buttons, which is the state
                // OnEnable leaves after finding no worlds.
                buttons = null;
            }
        }

        /// <summary>
        /// Vytvori jedno tlacitko do prostoru
        /// </summary>
        /// <param name="pWorldName">Nazev ulozeneho sveta</param>
        /// <param name="pWorldIndex">Index sveta v poli</param>
        private void CreateButton(string pWorldName,bool pIsSave, int pWorldIndex)
        {
            GameObject buttonGO = Instantiate(loadButtonPrefab);
            buttonGO.name = "ButtonLoadWorld_" + pWorldName;
            // The second argument false keeps the prefab's local scale and position instead of
            // keeping its world values.
            buttonGO.transform.SetParent(containerTransform, false);//musim tu byt, pokud ne znici mi to scale
            // Buttons go in two columns. Even indexes go left and odd indexes go right; index / 2
            // picks the row. For example, index 3 is in row 1 on the right, at y = startPosition.y
            // - 100.
            float x = startPosition.x + (pWorldIndex % 2 == 0 ? -buttonXPosition : buttonXPosition);
            float y = startPosition.y - (pWorldIndex / 2) * BUTTON_HEIGHT;
            buttonGO.transform.localPosition = new Vector3(x, y);
            CUILoadGameButton buttonMenu = buttonGO.GetComponent<CUILoadGameButton>();
            buttonMenu.Set(pWorldName, this, pWorldIndex,pIsSave);
            // Zvysim velikost containeru
            if (pWorldIndex % 2 == 0)
            {
                // The container grows by 120 once per row, at the row's first (even) button. The
                // scroll range is the height above 240 minus containerAnchoredDeltaY, and never
                // below 0.
                Vector2 lSize = containerTransform.sizeDelta;
                lSize.y += 120F;
                containerTransform.sizeDelta = lSize;
                // Prepocitam si posun containera, abych mohl skrolovat
                containerAnchoredY = System.Math.Max(lSize.y - 240F - containerAnchoredDeltaY, 0F);
            }
            buttons.Add(buttonGO);
        }

        /// <summary>
        /// Otestuje zda je v mape nejake save nebo zda je v mape pouze szena.
        /// </summary>
        /// <param name="pWorldsCount">Pocet vytvorenych save a map v systemu</param>
        private void TestInfoBlock(int pWorldsCount)
        {
            if (pWorldsCount > 0)
            {
                emptyInfoBlock.SetActive(false);
            }
            else
            {
                emptyInfoBlock.SetActive(true);
            }
        }

        /// <summary>
        /// Prenalouduje tlacitka (necha zmizet pomoci SetActive(false)).
        /// </summary>
        /// <param name="pStartIndex">Index tlacitka ktere se smaze.</param>
        private void ReloadButtons(int pStartIndex)
        {
            GameObject lButton;
            int lButtonsCount = buttons.Count;
            // Znepristupnim button ktery je jiz smazan.
            buttons[pStartIndex].SetActive(false);
            // Each later button moves back one slot, taking the position and index of the slot
            // before it. pStartIndex walks along as the target slot.
            for (int i = pStartIndex + 1;i < lButtonsCount;i++)
            {
                lButton = buttons[i];
                float x = startPosition.x + (pStartIndex % 2 == 0 ? -buttonXPosition : buttonXPosition);
                float y = startPosition.y - (pStartIndex / 2) * BUTTON_HEIGHT;
                lButton.transform.localPosition = new Vector3(x, y);

                lButton.GetComponent<CUILoadGameButton>().ButtonIndex -= 1;
                buttons[pStartIndex] = lButton;
                pStartIndex++;
            }
            // Zmensim velikost containeru
            if (pStartIndex % 2 == 0)
            {
                // The last slot, now empty, was alone in its row, so the container loses that
                // row's 120.
                Vector2 lSize = containerTransform.sizeDelta;
                lSize.y -= 120F;
                containerTransform.sizeDelta = lSize;
                // Prepocitam si posun containera, abych mohl skrolovat
                containerAnchoredY = System.Math.Max(lSize.y - 240F - containerAnchoredDeltaY, 0F);
            }
            // After the shift, the last slot holds a duplicate of the button before it, so only
            // that entry is dropped.
            buttons.RemoveAt(lButtonsCount - 1);
            scrollBarGameObject.interactable = buttons.Count > MAX_BUTTON_VISIBLE;
            if (!scrollBarGameObject.interactable)
            {
                // When scrolling is turned off, the bar is reset to 0 so the container returns to
                // the top.
                scrollBarGameObject.value = 0F;
            }
            TestInfoBlock(buttons.Count);
        }

        /// <summary>
        /// Posouva container pri skrolovani v nem.
        /// </summary>
        /// <param name="pValue">Hodnota z rozmezi 0-1.</param>
        public void ScrollBarValueChanged(float pValue)
        {
            Vector3 lAnchoredPos = containerTransform.anchoredPosition;
            // pValue runs from 0 to 1 across the range containerAnchoredY. For example, 0.5 with a
            // range of 360 moves the container up by 180.
            lAnchoredPos.y = pValue * containerAnchoredY;
            containerTransform.anchoredPosition = lAnchoredPos;
        }

        /// <summary>
        /// Nastaveni posledni kliknuteho buttonu.
        /// </summary>
        /// <param name="pLoadButton"></param>
        public void SetClickedButton(CUILoadGameButton pLoadButton)
        {
            lastClickedButton = pLoadButton;
        }

        /// <summary>
        /// Zavreni actual menu.
        /// </summary>
        public void CloseMenu()
        {
            CSingleton<CMainGameController>.Instance.MenuManager.CloseActualMenu();
        }

        /// <summary>
        /// Callback by FlyingMenu for remove button on Ok button.
        /// </summary>
        public void RemoveSave()
        {
            // Order matters: delete the file first, close the dialog, then shift the buttons using
            // the index of the button that was clicked.
            lastClickedButton.RemoveSaveMap();
            this.CloseMenu();
            ReloadButtons(lastClickedButton.ButtonIndex);
        }
    }
}
