/*
 * Save-side list: on show it creates one button per saved map in map-editor mode, or per saved POI
 * otherwise, and wires each to the shared name field. The buttons are destroyed when the menu is
 * hidden. Saved names fill indexes 1 to count, so slot 0 of the array is never filled here. Rows
 * are 120 high, and scrolling needs more than three entries.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUISaveWorldPoiMenu : CMonoBehaviour
    {
        [Tooltip("Povinne. Prefab tlacitka pro ukladani sveta/POI")]
        [SerializeField]
        public GameObject saveButtonPrefab;

        [Tooltip("Povinne. Vstup nazvu pozice/POI")]
        [SerializeField]
        public InputField poiNameInputField;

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
        private readonly int MAX_BUTTON_VISIBLE = 3;
        private readonly int BUTTON_HEIGHT = 120;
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
            if (poiCount > 0)
            {
                // One extra slot: index 0 is never assigned and stays null, and names go into
                // indexes 1 to count.
                buttons = new GameObject[poiCount + 1];
                for (int i = 1; i < poiCount + 1; i++)
                {
                    CreateButton(poiNames[i - 1], i);
                }
            }
            // Compares the number of saves, not the array length, with three.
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
            GameObject button = Instantiate(saveButtonPrefab);
            button.name = "ButtonSavePOI_" + pPoiName;
            button.transform.SetParent(this.containerTransform, false);
            // Starting at index 1 puts the first save on the right of row 0 with the left half
            // empty; indexes 2 and 3 then form the row 120 lower.
            float xPosition = startPosition.x + (pPoiIndex % 2 == 0 ? -buttonXPosition : buttonXPosition);
            float yPosition = startPosition.y - ((pPoiIndex / 2) * BUTTON_HEIGHT);
            button.transform.localPosition = new Vector3(xPosition, yPosition);

            CUISaveWorldPoiButton saveWorldButton = button.GetComponent<CUISaveWorldPoiButton>();
            saveWorldButton.SetPoi(pPoiName, poiNameInputField);

            Vector2 sizeOfContainer = containerTransform.sizeDelta;
            // Uses (index+1)/2 rows. For example, 4 saves end at index 4, giving 2*120 plus the
            // parent rect's y minus 120.
            sizeOfContainer.y = ((pPoiIndex + 1) / 2) * (BUTTON_HEIGHT) + ((RectTransform)containerTransform.parent).rect.y - BUTTON_HEIGHT;
            containerTransform.sizeDelta = sizeOfContainer;
            buttons[pPoiIndex] = button;
        }

        /// <summary>
        /// A value of 0 puts the container at y 0, and a value of 1 shifts it by its full height.
        /// </summary>
        public void ScrollBarValueChanged(float pValue)
        {
            Vector3 anchoredPosition = containerTransform.anchoredPosition;
            anchoredPosition.y = pValue * containerTransform.sizeDelta.y;
            containerTransform.anchoredPosition = anchoredPosition;
        }
    }
}
