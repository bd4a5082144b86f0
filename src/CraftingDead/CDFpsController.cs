using SolvoTix;
using SolvoTix.Mobile;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// First-person movement of the player: the joystick (or the Horizontal/Vertical axes) walks,
	/// a drag on the look area (the touch controller) turns the player and tilts the camera. The
	/// body is moved by sweeps against the world, with its own gravity, a hop onto a block in the
	/// way, and a fly mode without gravity.
	/// </summary>
	public class CDFpsController : CMonoBehaviour
	{
		#region Serialized Fields

		[Tooltip("Povinne. Dotyky na plose pro otaceni kamery")]
		public CTouchController touchController;

		[SerializeField]
		[Tooltip("Povinne. Joystick pro pohyb")]
		private Joystick joystick = null;

		[SerializeField]
		[Tooltip("Povinne. Kamera hrace (naklani se nahoru a dolu)")]
		private Transform cameraTransform = null;

		[SerializeField]
		[Tooltip("Vychyleni joysticku v pixelech pro plnou rychlost")]
		private float joystickRadius = 100f;

		[SerializeField]
		[Tooltip("Rychlost chuze (m/s)")]
		private float walkSpeed = 4f;

		[SerializeField]
		[Tooltip("Rychlost letu (m/s)")]
		private float flySpeed = 8f;

		[SerializeField]
		[Tooltip("Gravitace (m/s2)")]
		private float gravity = 20f;

		[SerializeField]
		[Tooltip("Rychlost vyskoku na blok v ceste (m/s)")]
		private float jumpSpeed = 7f;

		#endregion Serialized Fields

		private const float C_MAX_FALL_SPEED = 50f;
		private const float C_MAX_PITCH = 85f;
		private const float C_SKIN = 0.01f;

		/// <summary>
		/// Set from the game settings: degrees turned by a drag over a quarter of the screen width.
		/// </summary>
		public float sensitivity { get; set; } = 40f;

		/// <summary>
		/// While true (an inventory or chest menu is open) the player neither walks nor turns;
		/// gravity still works.
		/// </summary>
		public bool movementPaused { get; set; }

		private CInGameController inGameController;
		private Rigidbody body;
		private bool gravityActive;
		private bool flyMode;
		private bool grounded;
		private bool moving;
		private float verticalSpeed;
		private float lastTouchTime = -1f;
		private Vector2 lastTouchPosition;
		// -1 while no finger holds the joystick.
		private int joystickFinger = -1;
		private Vector2 joystickOrigin;

		#region Unity Callback Methods

		private void Awake()
		{
			CAssert.AutoCheck(this);
			inGameController = CInGameController.Instance;
			body = GetComponent<Rigidbody>();
		}

		private void Update()
		{
			if (inGameController.paused)
			{
				return;
			}

			bool canMove = !movementPaused && inGameController.playerManager.alive;
			Vector2 input = canMove ? ReadMoveInput() : Vector2.zero;
			if (canMove)
			{
				Look();
			}

			float deltaTime = Time.deltaTime;
			Vector3 step;
			if (flyMode)
			{
				Vector3 forward = cameraTransform != null ? cameraTransform.forward : transform.forward;
				step = (forward * input.y + transform.right * input.x) * (flySpeed * deltaTime);
				verticalSpeed = 0f;
			}
			else
			{
				step = (transform.forward * input.y + transform.right * input.x) * (walkSpeed * deltaTime);
				if (gravityActive)
				{
					verticalSpeed = System.Math.Max(verticalSpeed - gravity * deltaTime, -C_MAX_FALL_SPEED);
				}
				else
				{
					verticalSpeed = 0f;
				}
			}

			Move(step, verticalSpeed * deltaTime);

			bool nowMoving = input != Vector2.zero;
			if (nowMoving != moving)
			{
				moving = nowMoving;
				inGameController.handPicker.OnHandMove(moving ? 1 : 0);
			}
		}

		#endregion Unity Callback Methods

		#region Methods

		public void TurnFlyMode(bool pFlyMode)
		{
			flyMode = pFlyMode;
			verticalSpeed = 0f;
		}

		public void ActivateGravity()
		{
			gravityActive = true;
		}

		public void DeactivateGravity()
		{
			gravityActive = false;
			verticalSpeed = 0f;
		}

		/// <summary>
		/// The joystick's finger (a touch that began in its area) gives a direction relative to
		/// where it went down; the Horizontal and Vertical axes add to it. x is right, y forward.
		/// </summary>
		private Vector2 ReadMoveInput()
		{
			Vector2 input = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			if (joystick == null)
			{
				return Clamp(input);
			}

			Touch[] touches = Input.touches;
			bool fingerFound = false;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (touch.phase == TouchPhase.Began && touch.fingerId != joystickFinger && joystick.Contains(touch.position))
				{
					joystickFinger = touch.fingerId;
					joystickOrigin = touch.position;
				}

				if (touch.fingerId == joystickFinger && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{
					fingerFound = true;
					if (joystick.IsJoystickHolded())
					{
						input += (touch.position - joystickOrigin) * (1f / joystickRadius);
					}
				}
			}

			if (!fingerFound)
			{
				joystickFinger = -1;
			}

			return Clamp(input);
		}

		private static Vector2 Clamp(Vector2 pInput)
		{
			return pInput.magnitude > 1f ? pInput.normalized : pInput;
		}

		/// <summary>
		/// A moving drag on the look area turns the player (yaw) and tilts the camera (pitch).
		/// </summary>
		private void Look()
		{
			if (touchController == null || !touchController.isAnyTouch)
			{
				lastTouchTime = -1f;
				return;
			}

			Vector2 position = touchController.lastTouchPosition;
			// A new touch starts its time again: it has no previous position to turn from.
			bool sameTouch = lastTouchTime >= 0f && touchController.timeFromStart >= lastTouchTime;
			Vector2 delta = position - lastTouchPosition;
			lastTouchTime = touchController.timeFromStart;
			lastTouchPosition = position;
			if (!sameTouch || !touchController.hasMoved)
			{
				return;
			}

			float degreesPerPixel = sensitivity * 4f / Screen.width;
			transform.Rotate(Vector3.up, delta.x * degreesPerPixel);
			if (cameraTransform != null)
			{
				float pitch = cameraTransform.localEulerAngles.x;
				if (pitch > 180f)
				{
					pitch -= 360f;
				}
				pitch = Mathf.Clamp(pitch - delta.y * degreesPerPixel, -C_MAX_PITCH, C_MAX_PITCH);
				cameraTransform.localEulerAngles = new Vector3(pitch, 0f, 0f);
			}
		}

		/// <summary>
		/// Moves sideways, then up or down, each time only as far as the body can go. A walk into
		/// a block while on the ground makes a hop onto it.
		/// </summary>
		private void Move(Vector3 pStep, float pVertical)
		{
			if (flyMode)
			{
				transform.position += Sweep(pStep);
				return;
			}

			Vector3 horizontal = new Vector3(pStep.x, 0f, pStep.z);
			Vector3 moved = Sweep(horizontal);
			transform.position += moved;
			if (grounded && horizontal != Vector3.zero && moved.sqrMagnitude < horizontal.sqrMagnitude * 0.25f)
			{
				verticalSpeed = jumpSpeed;
				pVertical = jumpSpeed * Time.deltaTime;
			}

			Vector3 vertical = new Vector3(0f, pVertical, 0f);
			Vector3 movedVertical = Sweep(vertical);
			transform.position += movedVertical;
			bool blocked = vertical != Vector3.zero && movedVertical.sqrMagnitude < vertical.sqrMagnitude;
			grounded = blocked && pVertical < 0f;
			if (blocked)
			{
				verticalSpeed = 0f;
			}
		}

		/// <summary>
		/// The part of pStep the body can move without hitting a collider.
		/// </summary>
		private Vector3 Sweep(Vector3 pStep)
		{
			float distance = pStep.magnitude;
			if (distance <= 0f || body == null)
			{
				return pStep;
			}

			RaycastHit hit;
			if (body.SweepTest(pStep / distance, out hit, distance + C_SKIN, QueryTriggerInteraction.Ignore))
			{
				TryToGetDamage(hit);
				return pStep * (System.Math.Max(0f, hit.distance - C_SKIN) / distance);
			}

			return pStep;
		}

		/// <summary>
		/// Spikes that the body runs into or stands on hurt the player, at most once a second
		/// (CPlayerManager.canGetDamage). The block is the one at the centre of the box hit.
		/// </summary>
		private void TryToGetDamage(RaycastHit pHit)
		{
			CPlayerManager player = inGameController.playerManager;
			if (player.alive && player.canGetDamage && pHit.collider is BoxCollider box && pHit.IsBlock())
			{
				player.TryToGetDamage(inGameController.world.GetBlock((CPosition3)(box.center + pHit.transform.position), true));
			}
		}

		#endregion Methods
	}
}
