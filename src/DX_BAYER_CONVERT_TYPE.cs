namespace DxImageProcNET
{
	/// <summary>
	/// DX_BAYER_CONVERT_TYPE definition.
	/// </summary>
	public enum DX_BAYER_CONVERT_TYPE
	{
		/// <summary>
		/// Neighbour interpolation is the first value, so a default-initialised field selects it.
		/// </summary>
		RAW2RGB_NEIGHBOUR,	//邻近插值法
		RAW2RGB_ADAPTIVE,	//自适应法
	}
}
