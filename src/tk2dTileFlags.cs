using System;

/// <summary>
/// Individual flags per tile (per layer)
/// </summary>
[Flags]
public enum tk2dTileFlags {
	None = 0,
	/// <summary>
	/// Flags start at bit 24 (1 &lt;&lt; 24 = 16777216), so the low 24 bits stay clear.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}
