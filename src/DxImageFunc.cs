/*
 * Declares static P/Invoke bindings into the native DxImageProc library for converting, rotating,
 * adjusting and correcting camera image buffers. Each call takes unmanaged buffers as IntPtr,
 * which the caller allocates and keeps alive, plus image dimensions. Each returns a DX_STATUS that
 * the caller must check. DxImageImprovment takes contrast and gamma table pointers of the kind the
 * two LUT getters fill.
 */
using System;
using System.Runtime.InteropServices;	// for dll import
namespace DxImageProcNET
{
	/// <summary>
	/// DxImageProc DLL functions
	/// </summary>
	public class DxImageFunc
	{
		/// <summary>
		/// By default the bool flag is marshaled as a four-byte Win32 BOOL. The RGB24 output takes
		/// three bytes per pixel, so 640×480 needs 921,600 bytes.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRaw8toRGB24(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight, DX_BAYER_CONVERT_TYPE emCvtype, DX_PIXEL_COLOR_FILTER emBayerType, bool bFlip
			);

		/// <summary>
		/// The Raw16 output takes two bytes per pixel, so 640×480 needs 614,400 bytes.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRaw12PackedToRaw16(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRaw10PackedToRaw16(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight
			);

		/// <summary>
		/// A 90-degree turn swaps width and height in the output but keeps the same byte count.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRotate90CW8B(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRotate90CCW8B(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxBrightness(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nImagesize, Int32 nFactor
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxContrast(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nImagesize, Int32 nFactor
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxSharpen24B(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight, float fFactor
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxSaturation(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nImagesize, Int32 nFactor
			);

		/// <summary>
		/// The ratios come back through ref, so C# requires all three variables to be assigned
		/// before the call.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxGetWhiteBalanceRatio(IntPtr pInputBuffer,
			UInt32 nWidth, UInt32 nHeight, 
			ref Double dRatioR, ref Double dRatioG, ref Double dRatioB);

		/// <summary>
		/// No output buffer is passed, so the raw buffer itself is the one corrected.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxAutoRawDefectivePixelCorrect(IntPtr pRawImgBuf, UInt32 nWidth, UInt32 nHeight, int nBitNum);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRaw16toRaw8(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			UInt32 nWidth, UInt32 nHeight, DX_VALID_BIT emValidBits
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRGB48toRGB24(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			 UInt32 nWidth, UInt32 nHeight, DX_VALID_BIT emValidBits
			);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxRaw16toRGB48(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			 UInt32 nWidth, UInt32 nHeight, DX_ACTUAL_BITS emActualBits, DX_BAYER_CONVERT_TYPE emCvtype, DX_PIXEL_COLOR_FILTER emBayerType, bool bFlip
			);

		/// <summary>
		/// The length is passed by reference so the native side can write it back.
		/// </summary>
		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxGetContrastLut(int nContrastParam, IntPtr pContrastLut, ref int pLutLength);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxGetGammatLut(double dGammaParam, IntPtr pGammaLut, ref int pLutLength);

		[DllImport("DxImageProc.dll")]
		public static extern DX_STATUS DxImageImprovment(IntPtr pInputBuffer, IntPtr pOutputBuffer,
			 UInt32 nWidth, UInt32 nHeight, Int64 nColorCorrectionParam, IntPtr pContrastLut, IntPtr pGammaLut
			);
	}
}
