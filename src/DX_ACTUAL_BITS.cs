namespace DxImageProcNET
{
	/// <summary>
	/// DX_ACTUAL_BITS definition.Original data valid bit width
	/// </summary>
	public enum DX_ACTUAL_BITS
	{
		/// <summary>
		/// Each value equals its bit count, so a cast to int gives the width directly.
		/// </summary>
		DX_ACTUAL_BITS_10 = 10,
		DX_ACTUAL_BITS_12 = 12,
		DX_ACTUAL_BITS_14 = 14,
		DX_ACTUAL_BITS_16 = 16,
	}
}
