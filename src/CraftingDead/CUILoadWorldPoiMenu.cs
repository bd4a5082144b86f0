/*
 * Builds a scrolling two-column list of load buttons each time the menu is shown, one per saved
 * map in map-editor mode or per saved POI otherwise. The buttons are destroyed when the menu is
 * hidden. Buttons alternate left and right of startPosition and step down one row per pair. The
 * container height tracks the row count, so ScrollBarValueChanged can map the scrollbar value onto
 * it.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUILoadWorldPoiMenu : CMonoBehaviour
    {
        [Tooltip("Povinne. Prefab tlacitka pro nahrani pozice/POI")]
        [SerializeField]
        public GameObject loadButtonPrefab;

        [Tooltip("Povinne. Kam se budou prefaby tlacitek vkladat")]
        [SerializeField]
        public RectTransform containerTransform;

        [Tooltip("Offset, o ktery se tlacitko posune na +-x ose")]
        [SerializeField]
        public float buttonXPosition;

        [Tooltip("Odkud se zacnou tlacitka vkladat do prostoru")]
        [SerializeField]
        public Vector2 startPosition;

        [Tooltip("Posuvnik")]
        [SerializeField]
        public Scrollbar scrollBarGameObject;

        private GameObject[] buttons;
        /// <summary>
        /// Scrolling is enabled only when there are more than four entries.
        /// </summary>
        private readonly int MAX_BUTTON_VISIBLE = 4;
        private readonly int BUTTON_HEIGHT = 90;

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        private void OnEnable()
        {
            List<string> poiNames;
            if (CSingleton<CCraftingDead>.Instance.gameMode == CCraftingDead.EGameMode.EditorMap)
            {
                poiNames = CSingleton<CCraftingDead>.Instance.storage.GetSavedMaps();
            }
            else
            {
                poiNames = CSingleton<CCraftingDead>.Instance.storage.GetSavedPOI();
            }
            int poiCount = poiNames.Count;
            // With no saves, buttons stays null, which OnDisable checks before destroying.
            if (poiCount > 0)
            {
                buttons = new GameObject[poiCount];
                for (int i = 0; i < poiCount; i++)
                { 
                    CreateButton(poiNames[i], i);
                }
            }
            scrollBarGameObject.interactable = poiCount > MAX_BUTTON_VISIBLE;
        }

        private void OnDisable()
        {
            if (buttons != null)
            {
                for (int i = 0, buttonCount = buttons.Length; i < buttonCount; i++)
                {
                    Destroy(buttons[i]);
                }
                buttons = null;
            }
        }

        private void CreateButton(string pPoiName, int pPoiIndex)
        {
            GameObject button = Instantiate(loadButtonPrefab);
            button.name = "ButtonLoadWorldPoi_" + pPoiName;
            button.transform.SetParent(this.containerTransform, false);
            // Even indexes go left and odd ones go right: index 0 sits at x minus the offset, 1 at
            // x plus it, and 2 back on the left.
            float xPosition = startPosition.x + (pPoiIndex % 2 == 0 ? -buttonXPosition : buttonXPosition);
            // Integer division pairs indexes into rows: 0 and 1 sit at startPosition.y, 2 and 3
            // sit 90 lower, and 4 and 5 sit 180 lower.
            float yPosition = startPosition.y - ((pPoiIndex / 2) * BUTTON_HEIGHT);
            button.transform.localPosition = new Vector3(xPosition, yPosition);

            CUILoadWorldPoiButton loadWorldButton = button.GetComponent<CUILoadWorldPoiButton>();
            loadWorldButton.SetPoi(pPoiName);

            Vector2 sizeOfContainer = containerTransform.sizeDelta;
            // Recomputed for every button, so the last one decides the height. For example, 5
            // entries end at index 4, giving 2*90 plus the parent rect's y minus 90.
            sizeOfContainer.y = (pPoiIndex / 2) * (BUTTON_HEIGHT) + ((RectTransform)containerTransform.parent).rect.y - BUTTON_HEIGHT;
            containerTransform.sizeDelta = sizeOfContainer;
            buttons[pPoiIndex] = button;
        }

        public void ScrollBarValueChanged(float pValue)
        {
            Vector3 anchoredPosition = containerTransform.anchoredPosition;
            // A value of 0 puts the container at y 0, and a value of 1 shifts it by its full
            // height.
            anchoredPosition.y = pValue * containerTransform.sizeDelta.y;
            containerTransform.anchoredPosition = anchoredPosition;
        }
    }
}
