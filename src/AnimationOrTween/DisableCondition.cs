namespace AnimationOrTween
{
	/// <summary>
	/// Specify what should happen to the target when tween is completed, after being disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
