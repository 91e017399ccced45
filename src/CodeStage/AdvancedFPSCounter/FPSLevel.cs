namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Represents warning levels of the counter.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Normal FPS level.
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Warning level: low FPS.
		/// </summary>
		Warning,

		/// <summary>
		/// Critical level: very low FPS.
		/// </summary>
		Critical
	}
}
