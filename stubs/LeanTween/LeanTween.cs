// Stand-in for LeanTween (tweening library, global namespace), written from the project's call sites.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens run from the value found when they start to the target, stepped once a frame by
/// Engine.Tick with the scaled Time.deltaTime (so a time scale of 0 holds them).
/// </summary>
public static class LeanTween
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	#region Transform tweens

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform trans = gameObject.transform;
		Vector3 from = Vector3.zero;
		return Add(gameObject, time, () => from = trans.localScale, r => trans.localScale = Lerp(from, to, r));
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform trans = gameObject.transform;
		Vector3 from = Vector3.zero;
		return Add(gameObject, time, () => from = trans.position, r => trans.position = Lerp(from, to, r));
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return MoveLocal(gameObject, 0, to, time);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return MoveLocal(gameObject, 1, to, time);
	}

	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
	{
		return MoveLocal(gameObject, 2, to, time);
	}

	/// <summary>Interpolates the local Euler angles component by component.</summary>
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform trans = gameObject.transform;
		Vector3 from = Vector3.zero;
		return Add(gameObject, time, () => from = trans.localEulerAngles, r => trans.localEulerAngles = Lerp(from, to, r));
	}

	#endregion

	#region Colour tweens

	/// <summary>Fades the alpha of the object's Renderer material colour.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		Renderer renderer = gameObject.GetComponent<Renderer>();
		Material material = null;
		float from = 0f;
		return Add(gameObject, time,
			() =>
			{
				material = (renderer != null) ? renderer.material : null;
				from = (material != null) ? material.color.a : 0f;
			},
			r =>
			{
				if (material != null)
				{
					Color c = material.color;
					c.a = Lerp(from, to, r);
					material.color = c;
				}
			});
	}

	/// <summary>Fades the alpha of the UI Image on the RectTransform.</summary>
	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		return GraphicAlpha(rectTrans, rectTrans.GetComponent<Image>(), to, time);
	}

	/// <summary>Fades the alpha of the UI Text on the RectTransform.</summary>
	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
	{
		return GraphicAlpha(rectTransform, rectTransform.GetComponent<Text>(), to, time);
	}

	/// <summary>Tweens the colour of the UI Image on the RectTransform.</summary>
	public static LTDescr color(RectTransform rectTrans, Color to, float time)
	{
		return GraphicColor(rectTrans, rectTrans.GetComponent<Image>(), to, time);
	}

	/// <summary>Tweens the colour of the UI Text on the RectTransform.</summary>
	public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
	{
		return GraphicColor(rectTransform, rectTransform.GetComponent<Text>(), to, time);
	}

	#endregion

	/// <summary>Calls callOnUpdate every frame with the value between from and to; the object only owns the tween.</summary>
	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(gameObject, time, () => { }, r => callOnUpdate(Lerp(from, to, r)));
	}

	/// <summary>Stops every tween of the object without calling their onComplete.</summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (ReferenceEquals(tween.Owner, gameObject))
			{
				Remove(tween);
			}
		}
	}

	#region Frame loop

	internal static void Remove(LTDescr pTween)
	{
		if (!pTween.finished)
		{
			pTween.finished = true;
			tweens.Remove(pTween);
		}
	}

	private static LTDescr Add(GameObject pOwner, float pTime, Action pCaptureStart, Action<float> pApply)
	{
		LTDescr tween = new LTDescr(pOwner, pTime, pCaptureStart, pApply);
		tweens.Add(tween);
		// Removing first keeps exactly one subscription, also after Engine.Reset.
		Engine.Tick -= Step;
		Engine.Tick += Step;
		return tween;
	}

	/// <summary>
	/// Steps the tweens that existed when the frame began; tweens created by a completion start
	/// next frame. Tweens whose object was destroyed are dropped silently.
	/// </summary>
	private static void Step()
	{
		if (tweens.Count == 0)
		{
			return;
		}

		float deltaTime = Time.deltaTime;
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.finished)
			{
				continue;
			}

			if (tween.OwnerDestroyed)
			{
				Remove(tween);
				continue;
			}

			if (tween.Step(deltaTime))
			{
				Remove(tween);
				if (tween.onComplete != null)
				{
					tween.onComplete();
				}
			}
		}
	}

	#endregion

	#region Helpers

	private static LTDescr MoveLocal(GameObject pGameObject, int pAxis, float pTo, float pTime)
	{
		Transform trans = pGameObject.transform;
		float from = 0f;
		return Add(pGameObject, pTime,
			() => from = Axis(trans.localPosition, pAxis),
			r =>
			{
				Vector3 position = trans.localPosition;
				float value = Lerp(from, pTo, r);
				if (pAxis == 0) { position.x = value; }
				else if (pAxis == 1) { position.y = value; }
				else { position.z = value; }
				trans.localPosition = position;
			});
	}

	private static float Axis(Vector3 pVector, int pAxis)
	{
		return (pAxis == 0) ? pVector.x : (pAxis == 1) ? pVector.y : pVector.z;
	}

	private static LTDescr GraphicAlpha(RectTransform pRect, Graphic pGraphic, float pTo, float pTime)
	{
		float from = 0f;
		return Add(pRect.gameObject, pTime,
			() => from = (pGraphic != null) ? pGraphic.color.a : 0f,
			r =>
			{
				if (pGraphic != null)
				{
					Color c = pGraphic.color;
					c.a = Lerp(from, pTo, r);
					pGraphic.color = c;
				}
			});
	}

	private static LTDescr GraphicColor(RectTransform pRect, Graphic pGraphic, Color pTo, float pTime)
	{
		Color from = pTo;
		return Add(pRect.gameObject, pTime,
			() => from = (pGraphic != null) ? pGraphic.color : pTo,
			r =>
			{
				if (pGraphic != null)
				{
					pGraphic.color = new Color(Lerp(from.r, pTo.r, r), Lerp(from.g, pTo.g, r), Lerp(from.b, pTo.b, r), Lerp(from.a, pTo.a, r));
				}
			});
	}

	private static float Lerp(float pFrom, float pTo, float pRatio)
	{
		return pFrom + (pTo - pFrom) * pRatio;
	}

	private static Vector3 Lerp(Vector3 pFrom, Vector3 pTo, float pRatio)
	{
		return new Vector3(Lerp(pFrom.x, pTo.x, pRatio), Lerp(pFrom.y, pTo.y, pRatio), Lerp(pFrom.z, pTo.z, pRatio));
	}

	#endregion
}
