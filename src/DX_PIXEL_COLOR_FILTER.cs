/*
 * Names the Bayer color-filter layouts passed to the raw conversion imports.
 */
namespace DxImageProcNET
{
	/// <summary>
	/// DX_PIXEL_COLOR_FILTER
	/// </summary>
	public enum DX_PIXEL_COLOR_FILTER
	{
		NONE,
		BAYERRG,
		BAYERGB,
		BAYERGR,
		BAYERBG
	}
}
