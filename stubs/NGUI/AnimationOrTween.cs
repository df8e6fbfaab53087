// Stands in for NGUI's AnimationOrTween namespace: the play direction of an animation or tween.
namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
}
