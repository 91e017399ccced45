namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// Determines anchored position of the FPS label.
	/// </summary>
	public enum LabelAnchor : byte
	{
		/// <summary>
		/// Upper Left corner.
		/// </summary>
		UpperLeft,
		/// <summary>
		/// Upper Right corner.
		/// </summary>
		UpperRight,
		/// <summary>
		/// Lower Left corner.
		/// </summary>
		LowerLeft,
		/// <summary>
		/// Lower Right corner.
		/// </summary>
		LowerRight,
		/// <summary>
		/// Upper center.
		/// </summary>
		UpperCenter,
		/// <summary>
		/// Lower center.
		/// </summary>
		LowerCenter
	}
}
