namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Operation modes of the counter.
	/// </summary>
	public enum AFPSCounterOperationMode : byte
	{
		/// <summary>
		/// Disabled is 0, so an unset field of this enum means Disabled.
		/// </summary>
		Disabled = 0,

		Background,

		Normal

	}

	/// <summary>
	/// Operation modes.
	/// </summary>
	public enum OperationMode : byte
	{
		Disabled = 0,

		Background,

		Normal
	}
}
