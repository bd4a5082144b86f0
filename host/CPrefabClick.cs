// A prefab button's click calls, as the prefab file stores them: a target and a method name, then the click sound.
namespace Host
{
	using System;
	using CraftingDead;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;

	/// <summary>
	/// Instantiate points target at the clone's own component; Awake then wires the clone's
	/// button to it.
	/// </summary>
	[RequireComponent(typeof(CPlayClickSound))]
	public class CPrefabClick : MonoBehaviour
	{
		[SerializeField]
		private Component target;

		[SerializeField]
		private string method;

		private void Awake()
		{
			Button lButton = GetComponent<Button>();
			lButton.onClick = new Button.ButtonClickedEvent();
			lButton.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method));
			lButton.onClick.AddListener(GetComponent<CPlayClickSound>().PlayButtonSound);
		}
	}
}
