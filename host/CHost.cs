// The engine's part of a run: registers the prefabs and scenes, steps the frames and turns typed lines into the player's actions.
namespace Host
{
	using System;
	using System.Globalization;
	using System.IO;
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public class CHost
	{
		/// <summary>The steady frame step, in seconds.</summary>
		public const float C_STEP = 1f / 30f;

		/// <summary>Frames run after each action, so that what it started can settle.</summary>
		private const int C_FRAMES_PER_ACTION = 15;

		private GameObject[] sceneRoots = new GameObject[0];

		/// <summary>The game asked to quit.</summary>
		public bool quit
		{
			get { return Application.quitRequested; }
		}

		/// <summary>
		/// Registers the prefabs and scenes, loads the main menu and runs its first frames. A scene
		/// name starts that scene instead, as the editor plays the scene open in it.
		/// </summary>
		public void Boot(string pScene = null)
		{
			CPrefabs.Register();
			SceneManager.RegisterScene(CCraftingDead.mainMenuSceneName, () => sceneRoots = CMainMenuScene.Build());
			// The game scene (helper INGAME): its assets, its builder.
			CGameAssets.Register();
			SceneManager.RegisterScene(CCraftingDead.mainGameSceneName, () => sceneRoots = CMainGameScene.Build());
			// The map test scene (helper EDITOR): the game scene with a map loader.
			SceneManager.RegisterScene(CCraftingDead.mainCSGameSceneName, () => sceneRoots = CMainGameScene.Build(true));
			SceneManager.LoadScene(pScene ?? CCraftingDead.mainMenuSceneName);
			Frames(C_FRAMES_PER_ACTION);
		}

		public void Frames(int pCount)
		{
			for (int i = 0; i < pCount && !quit; i++)
			{
				Engine.Frame(C_STEP);
			}
		}

		/// <summary>
		/// Runs one typed action: click NAME [POSITION], type NAME TEXT, toggle NAME on|off, slide NAME VALUE,
		/// key KEYCODE, frames N, screen, quit.
		/// </summary>
		public void Execute(string pLine, TextWriter pOut)
		{
			string[] lWords = pLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0)
			{
				return;
			}
			string lName = lWords.Length > 1 ? lWords[1] : string.Empty;
			string lValue = lWords.Length > 2 ? lWords[2] : string.Empty;
			switch (lWords[0])
			{
				case "screen":
					foreach (GameObject lRoot in sceneRoots)
					{
						Print(lRoot, 0, pOut);
					}
					return;
				case "frames":
					Frames(int.Parse(lName, CultureInfo.InvariantCulture));
					return;
				case "quit":
					Application.Quit();
					return;
				case "key":
					KeyCode lKey = Enum.Parse<KeyCode>(lName, true);
					Input.SetKey(lKey, true);
					Frames(1);
					Input.SetKey(lKey, false);
					break;
				case "click":
				case "type":
				case "toggle":
				case "slide":
					if (!Act(lWords[0], lName, lValue))
					{
						pOut.WriteLine("Nothing to " + lWords[0] + " named '" + lName + "' on the screen.");
						return;
					}
					break;
				default:
					// In-game actions (helper INGAME): look, move, tap, hold, where.
					// The A* test (helper EDITOR): astar Z HEIGHT.
					if (!CInGameActions.Execute(this, pLine, pOut) && !CAStarAction.Execute(pLine, pOut))
					{
						pOut.WriteLine("Unknown action: " + lWords[0]);
					}
					return;
			}
			Frames(C_FRAMES_PER_ACTION);
			// The worker thread's saves and loads end before the next action (helper INGAME).
			CWorkerThread.WaitIdle();
		}

		/// <summary>Stops the run as the app closes: focus lost, quit, and the worker thread ends after its queue.</summary>
		public void Shutdown()
		{
			Engine.ApplicationFocus(false);
			if (!quit)
			{
				Application.Quit();
			}
			// The saves queued so far are written before the run ends (helper MINEBUILD).
			CWorkerThread.WaitIdle();
			CThreadController lThreads = UnityEngine.Object.FindObjectOfType<CThreadController>();
			if (lThreads != null)
			{
				lThreads.StopAsyncThread();
			}
		}

		/// <summary>Acts on an active, interactable control of the screen (a click's value: its 1-based position among those of that name); false if there is none.</summary>
		private bool Act(string pAction, string pName, string pValue)
		{
			int lPosition;
			Selectable lControl = Find(pName, pAction == "click" && int.TryParse(pValue, out lPosition) ? lPosition : 1);
			try
			{
				if (pAction == "click" && lControl is Button)
				{
					((Button)lControl).onClick.Invoke();
				}
				else if (pAction == "type" && lControl is InputField)
				{
					InputField lField = (InputField)lControl;
					lField.text = pValue;
					lField.onEndEdit.Invoke(lField.text);
				}
				else if (pAction == "toggle" && lControl is Toggle)
				{
					((Toggle)lControl).isOn = pValue == "on";
				}
				else if (pAction == "slide" && lControl is Slider)
				{
					((Slider)lControl).value = float.Parse(pValue, CultureInfo.InvariantCulture);
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				// As the engine does with an exception in a UI event: logged, and the game goes on.
				Debug.LogException(e);
			}
			return true;
		}

		private Selectable Find(string pName, int pPosition)
		{
			foreach (GameObject lRoot in sceneRoots)
			{
				Selectable lFound = Find(lRoot, pName, ref pPosition);
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		private static Selectable Find(GameObject pObject, string pName, ref int pPosition)
		{
			if (pObject == null || !pObject.activeSelf)
			{
				return null;
			}
			Selectable lControl = pObject.GetComponent<Selectable>();
			if (lControl != null && lControl.interactable && pObject.name == pName && --pPosition == 0)
			{
				return lControl;
			}
			foreach (Transform lChild in pObject.transform)
			{
				lControl = Find(lChild.gameObject, pName, ref pPosition);
				if (lControl != null)
				{
					return lControl;
				}
			}
			return null;
		}

		/// <summary>Prints the active objects' texts and controls, indented by hierarchy.</summary>
		private static void Print(GameObject pObject, int pDepth, TextWriter pOut)
		{
			if (pObject == null || !pObject.activeSelf)
			{
				return;
			}
			string lShown = Describe(pObject);
			if (lShown != null)
			{
				pOut.WriteLine(new string(' ', 2 * pDepth) + lShown);
				pDepth++;
			}
			foreach (Transform lChild in pObject.transform)
			{
				Print(lChild.gameObject, pDepth, pOut);
			}
		}

		private static string Describe(GameObject pObject)
		{
			Text lText = pObject.GetComponent<Text>();
			if (lText != null)
			{
				return lText.text.Length == 0 ? null : lText.text.Replace("\n", " / ");
			}
			if (pObject.GetComponent<Button>() != null)
			{
				return "[" + pObject.name + "]";
			}
			Toggle lToggle = pObject.GetComponent<Toggle>();
			if (lToggle != null)
			{
				return "[" + (lToggle.isOn ? "x" : " ") + "] " + pObject.name;
			}
			Slider lSlider = pObject.GetComponent<Slider>();
			if (lSlider != null)
			{
				return string.Format(CultureInfo.InvariantCulture, "{0} <{1:0.##}> ({2:0.##}..{3:0.##})", pObject.name, lSlider.value, lSlider.minValue, lSlider.maxValue);
			}
			InputField lField = pObject.GetComponent<InputField>();
			if (lField != null)
			{
				return pObject.name + " \"" + lField.text + "\"";
			}
			return null;
		}
	}
}
