// Stand-in for LeanTweenType (LeanTween tweening library), written from the project's call sites.

/// <summary>Easing curves; linear is the default of every tween.</summary>
public enum LeanTweenType
{
	linear,
	easeInOutQuad,
	easeInCirc
}
