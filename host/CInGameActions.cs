// The player's in-game actions as typed lines: the touch screen's stand-in (look drag, joystick, tap, hold) and a status line.
namespace Host
{
	using System;
	using System.Globalization;
	using System.IO;
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;

	public static class CInGameActions
	{
		/// <summary>Fingers: the look and hand finger, and the joystick's.</summary>
		private const int C_LOOK_FINGER = 0;
		private const int C_JOYSTICK_FINGER = 1;

		/// <summary>Largest drag step in pixels, so the finger stays on the screen.</summary>
		private const float C_MAX_DRAG = 300f;

		/// <summary>A first move past CTouchController's threshold, so the drag counts as moving.</summary>
		private const float C_DRAG_START = 15f;

		/// <summary>The joystick's deflection in pixels for full speed (CDFpsController.joystickRadius).</summary>
		private const float C_JOYSTICK_RADIUS = 100f;

		private const int C_SETTLE_FRAMES = 15;

		private static Vector2 centre
		{
			get { return new Vector2(Screen.width / 2f, Screen.height / 2f); }
		}

		/// <summary>
		/// Runs look YAW PITCH, move RIGHT FORWARD SECONDS, tap, hold SECONDS or where; false when the
		/// line is none of these.
		/// </summary>
		public static bool Execute(CHost pHost, string pLine, TextWriter pOut)
		{
			string[] lWords = pLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0 || Array.IndexOf(new[] { "look", "move", "tap", "hold", "where" }, lWords[0]) < 0)
			{
				return false;
			}
			if (CSingleton<CInGameController>.IsNull)
			{
				pOut.WriteLine("Not in a game.");
				return true;
			}
			float[] lArgs = new float[lWords.Length - 1];
			for (int i = 0; i < lArgs.Length; i++)
			{
				lArgs[i] = float.Parse(lWords[i + 1], CultureInfo.InvariantCulture);
			}
			CInGameController lGame = CSingleton<CInGameController>.Instance;
			switch (lWords[0])
			{
				case "look":
					Look(pHost, lGame, lArgs[0], lArgs[1]);
					break;
				case "move":
					Move(pHost, lArgs[0], lArgs[1], lArgs[2]);
					break;
				case "tap":
					Press(pHost, C_LOOK_FINGER, centre, centre, 1);
					break;
				case "hold":
					Press(pHost, C_LOOK_FINGER, centre, centre, Seconds(lArgs[0]));
					break;
				case "where":
					Where(lGame, pOut);
					return true;
			}
			pHost.Frames(C_SETTLE_FRAMES);
			CWorkerThread.WaitIdle();
			return true;
		}

		/// <summary>
		/// Turns to a yaw (degrees clockwise from +z) and a pitch (degrees above the horizon) by
		/// dragging on the look area, as many drags as it takes.
		/// </summary>
		private static void Look(CHost pHost, CInGameController pGame, float pYaw, float pPitch)
		{
			Transform lPlayer = pGame.playerTransform;
			Transform lCamera = pGame.handPicker.transform;
			float lPitch = Mathf.Clamp(-pPitch, -84f, 84f);
			for (int i = 0; i < 20; i++)
			{
				float lDegreesPerPixel = pGame.firstPersonController.sensitivity * 4f / Screen.width;
				float lCurrentPitch = lCamera.localEulerAngles.x > 180f ? lCamera.localEulerAngles.x - 360f : lCamera.localEulerAngles.x;
				float lYawStep = ((pYaw - lPlayer.eulerAngles.y) % 360f + 540f) % 360f - 180f;
				float lPitchStep = lPitch - lCurrentPitch;
				if (Math.Abs(lYawStep) < 0.5f && Math.Abs(lPitchStep) < 0.5f)
				{
					return;
				}
				Vector2 lDrag = new Vector2(Mathf.Clamp(lYawStep / lDegreesPerPixel, -C_MAX_DRAG, C_MAX_DRAG), Mathf.Clamp(-lPitchStep / lDegreesPerPixel, -C_MAX_DRAG, C_MAX_DRAG));
				Vector2 lStart = new Vector2(Screen.width * 0.75f, Screen.height * 0.5f);
				SetTouch(C_LOOK_FINGER, lStart, TouchPhase.Began);
				pHost.Frames(1);
				SetTouch(C_LOOK_FINGER, lStart + new Vector2(C_DRAG_START, 0f), TouchPhase.Moved);
				pHost.Frames(1);
				SetTouch(C_LOOK_FINGER, lStart + lDrag, TouchPhase.Moved);
				pHost.Frames(1);
				SetTouch(C_LOOK_FINGER, lStart + lDrag, TouchPhase.Ended);
				pHost.Frames(1);
				Input.SetTouches(null);
				pHost.Frames(1);
			}
		}

		/// <summary>Holds the joystick deflected right and forward (each -1..1) for some seconds.</summary>
		private static void Move(CHost pHost, float pRight, float pForward, float pSeconds)
		{
			Vector2 lOrigin = new Vector2(Screen.width * 0.2f, Screen.height * 0.25f);
			Press(pHost, C_JOYSTICK_FINGER, lOrigin, lOrigin + new Vector2(pRight, pForward) * C_JOYSTICK_RADIUS, Seconds(pSeconds));
		}

		/// <summary>A finger down at pFrom, kept at pTo for pFrames frames, then lifted.</summary>
		private static void Press(CHost pHost, int pFinger, Vector2 pFrom, Vector2 pTo, int pFrames)
		{
			SetTouch(pFinger, pFrom, TouchPhase.Began);
			pHost.Frames(1);
			for (int i = 1; i < pFrames; i++)
			{
				SetTouch(pFinger, pTo, pTo == pFrom ? TouchPhase.Stationary : TouchPhase.Moved);
				pHost.Frames(1);
			}
			SetTouch(pFinger, pTo, TouchPhase.Ended);
			pHost.Frames(1);
			Input.SetTouches(null);
		}

		private static void SetTouch(int pFinger, Vector2 pPosition, TouchPhase pPhase)
		{
			Input.SetTouches(new[] { new Touch { fingerId = pFinger, position = pPosition, phase = pPhase } });
		}

		private static int Seconds(float pSeconds)
		{
			return Math.Max(1, (int)Math.Round(pSeconds / CHost.C_STEP));
		}

		/// <summary>Prints the player's position and view, the block in the middle of the screen, the held item, health and the day time.</summary>
		private static void Where(CInGameController pGame, TextWriter pOut)
		{
			Transform lPlayer = pGame.playerTransform;
			Transform lCamera = pGame.handPicker.transform;
			float lPitch = lCamera.localEulerAngles.x > 180f ? 360f - lCamera.localEulerAngles.x : -lCamera.localEulerAngles.x;
			pOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "Position {0:0.##} {1:0.##} {2:0.##}, yaw {3:0}, pitch {4:0}",
				lPlayer.position.x, lPlayer.position.y, lPlayer.position.z, lPlayer.eulerAngles.y, lPitch));

			RaycastHit lHit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(centre), out lHit, CHandPicker.RAYCAST_DISTANCE, LayerMasks.WithoutLight))
			{
				CNpcBase lNpc = lHit.transform.GetComponent<CNpcBase>();
				CPosition3 lCell = new CPosition3(Mathf.RoundToInt(lHit.point.x - lHit.normal.x / 20), Mathf.RoundToInt(lHit.point.y - lHit.normal.y / 20), Mathf.RoundToInt(lHit.point.z - lHit.normal.z / 20));
				CBlock lBlock = pGame.world.GetBlock(lCell);
				string lTarget = lNpc != null ? lNpc.typeOfNpc.ToString() : lBlock != null ? lBlock.type + " at " + lCell.x + " " + lCell.y + " " + lCell.z : "nothing";
				pOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "Looking at {0}, {1:0.#} m away", lTarget, lHit.distance));
			}
			else
			{
				pOut.WriteLine("Looking at nothing within " + CHandPicker.RAYCAST_DISTANCE + " m");
			}

			EBlockType lHeld = pGame.handPicker.HandedBlock;
			pOut.WriteLine("Holding " + lHeld + (lHeld == EBlockType.None ? string.Empty : " (" + pGame.crossMenu.inventoryManager.GetItemAmount(lHeld) + ")"));
			CDamageEnemyHandler lHealth = pGame.playerManager.damageHandler;
			pOut.WriteLine(lHealth == null ? "Health -" : "Health " + lHealth.Health + ", armor " + lHealth.armor);
			CDayController lDay = pGame.dayController;
			pOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "Day {0}, {1:hh\\:mm}, {2}", lDay.dayCount, lDay.timeSpan, lDay.isDay ? "day" : "night"));
			pOut.WriteLine("Menu " + pGame.inGameManager.GetActualMenu());
		}
	}
}
