namespace DxImageProcNET
{
	/// <summary>
	/// DX_VALID_BIT definition.
	/// </summary>
	public enum DX_VALID_BIT
	{
		/// <summary>
		/// Each value picks an 8-bit window; DX_BIT_2_9 keeps bits 2 to 9 of each sample.
		/// </summary>
		DX_BIT_0_7,
		DX_BIT_1_8,
		DX_BIT_2_9,
		DX_BIT_3_10,
		DX_BIT_4_11,
	}
}
