namespace AnimationOrTween
{
	/// <summary>
	/// Specify what happens when its time to enable the target.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
