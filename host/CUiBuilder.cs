// Builds in code the UI objects a scene file would hold: panels, labels and controls, wired as the scene wires them.
namespace Host
{
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	public static class CUiBuilder
	{
		/// <summary>
		/// A scene root, inactive while it is filled: the scene's objects wake only once their
		/// serialized fields are set.
		/// </summary>
		public static GameObject Root(string pName)
		{
			GameObject lRoot = new GameObject(pName);
			lRoot.SetActive(false);
			return lRoot;
		}

		public static GameObject Node(GameObject pParent, string pName, bool pActive = true)
		{
			GameObject lNode = new GameObject(pName);
			lNode.AddComponent<RectTransform>();
			lNode.transform.SetParent(pParent.transform, false);
			lNode.SetActive(pActive);
			return lNode;
		}

		public static T Add<T>(GameObject pObject, params object[] pNamesAndValues) where T : Component
		{
			return CSerialized.Set(pObject.AddComponent<T>(), pNamesAndValues);
		}

		/// <summary>A panel registered by name with its menu manager; pParentMenu reopens when it closes.</summary>
		public static GameObject Menu(GameObject pParent, string pName, GameObject pParentMenu)
		{
			GameObject lMenu = Node(pParent, pName, pParentMenu == null);
			Add<CAddMenuComponent>(lMenu, "nameMenu", pName, "parentGameObject", pParentMenu);
			return lMenu;
		}

		/// <summary>A Text; with a key, its CTextTranslation fills it in the current language.</summary>
		public static Text Label(GameObject pParent, string pName, string pKey)
		{
			GameObject lNode = Node(pParent, pName);
			Text lText = lNode.AddComponent<Text>();
			if (pKey != null)
			{
				lNode.AddComponent<CTextTranslation>().key = pKey;
			}
			return lText;
		}

		public static Button Button(GameObject pParent, string pName, string pKey, UnityAction pOnClick)
		{
			GameObject lNode = Node(pParent, pName);
			Button lButton = lNode.AddComponent<Button>();
			Add<CButtonSound>(lNode, "sound", CPrefabs.clickSound);
			if (pKey != null)
			{
				Label(lNode, "Text", pKey);
			}
			if (pOnClick != null)
			{
				lButton.onClick.AddListener(pOnClick);
			}
			return lButton;
		}

		public static Slider Slider(GameObject pParent, string pName, string pKey, float pMin, float pMax, UnityAction<float> pOnChange)
		{
			Label(pParent, pName + "Label", pKey);
			Slider lSlider = Node(pParent, pName).AddComponent<Slider>();
			lSlider.minValue = pMin;
			lSlider.maxValue = pMax;
			lSlider.onValueChanged.AddListener(pOnChange);
			return lSlider;
		}

		public static Toggle Toggle(GameObject pParent, string pName, string pKey, bool pOn)
		{
			GameObject lNode = Node(pParent, pName);
			Toggle lToggle = lNode.AddComponent<Toggle>();
			lToggle.isOn = pOn;
			Add<CToogleSound>(lNode, "sound", CPrefabs.clickSound);
			Label(lNode, "Label", pKey);
			return lToggle;
		}
	}
}
