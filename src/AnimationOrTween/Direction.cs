namespace AnimationOrTween
{
	/// <summary>
	/// Direction-related enums are here.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
