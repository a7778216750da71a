/*
 * Status codes every import returns: zero for success, negatives for errors.
 */
namespace DxImageProcNET
{
	/// <summary>
	/// DX_STATUS definition.
	/// </summary>
	public enum DX_STATUS
	{
		DX_OK  = 0,
		DX_PARAMETER_INVALID  = -1,
		DX_PARAMETER_OUT_OF_BOUND  = -2,
		DX_NOT_ENOUGH_SYSTEM_MEMORY  = -3,
	}
}
