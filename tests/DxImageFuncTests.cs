/*
 * Checks DxImageFunc routines against tiny hand-computed images, passing pinned arrays as
 * pointers. Out and Gives allocate the output, require DX_OK and compare the results; the last
 * test expects bad arguments to return DX_PARAMETER_INVALID without writing any output.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DxImageProcNET;
using Xunit;
using static DxImageProcNET.DxImageFunc;
using static DxImageProcNET.DX_STATUS;
using static DxImageProcNET.DX_BAYER_CONVERT_TYPE;
using static DxImageProcNET.DX_PIXEL_COLOR_FILTER;

public class DxImageFuncTests
{
	// Pins the array for the rest of the test run.
	static IntPtr P<T>(params T[] a) => GCHandle.Alloc(a, GCHandleType.Pinned).AddrOfPinnedObject();

	/// <summary>
	/// Allocates n zeroed elements, pins them and fails the test unless the call returns DX_OK.
	/// </summary>
	static T[] Out<T>(int n, Func<IntPtr, DX_STATUS> call)
	{
		var output = new T[n];
		Assert.Equal(DX_OK, call(P(output)));
		return output;
	}

	static void Gives<T>(T[] expected, Func<IntPtr, DX_STATUS> call) => Assert.Equal(expected, Out<T>(expected.Length, call));
	/// <summary>
	/// Flattens n copies of one pixel, so Times&lt;byte&gt;(2, 1, 2) gives 1, 2, 1, 2.
	/// </summary>
	static T[] Times<T>(int n, params T[] pixel) => Enumerable.Repeat(pixel, n).SelectMany(p => p).ToArray();

	[Fact]
	public void Demosaic()
	{
		Gives(Times<byte>(9, 200, 100, 50), o => DxRaw8toRGB24(P<byte>(200, 100, 200, 100, 50, 100, 200, 100, 200), o, 3, 3, RAW2RGB_NEIGHBOUR, BAYERRG, false));
		// With no filter and the flag set, each value fills all three channels and the two rows
		// swap places.
		Gives<byte>([2, 2, 2, 1, 1, 1], o => DxRaw8toRGB24(P<byte>(1, 2), o, 1, 2, RAW2RGB_ADAPTIVE, NONE, true));
		// Bits above the 12 actual ones are cleared.
		Gives<ushort>([800, 800, 800], o => DxRaw16toRGB48(P<ushort>(0xF320), o, 1, 1, DX_ACTUAL_BITS.DX_ACTUAL_BITS_12, RAW2RGB_NEIGHBOUR, NONE, false));
	}

	[Fact]
	public void UnpackingAndBitWindows()
	{
		// 0xAB1 is 0xAB shifted left 4 plus the low nibble of 0x21; 0xCD2 is 0xCD shifted left 4
		// plus its high nibble.
		Gives<ushort>([0xAB1, 0xCD2], o => DxRaw12PackedToRaw16(P<byte>(0xAB, 0x21, 0xCD), o, 2, 1));
		Gives<ushort>([0x2AD, 0x336], o => DxRaw10PackedToRaw16(P<byte>(0xAB, 0x21, 0xCD), o, 1, 2));
		// 0x405 shifted right 2 is 0x101, and bit 8 is dropped, so the result is 1 rather than a
		// clamped 255.
		Gives<byte>([0xFF, 1], o => DxRaw16toRaw8(P<ushort>(0x3FC, 0x405), o, 2, 1, DX_VALID_BIT.DX_BIT_2_9));
		Gives<byte>([0x3F, 0x40, 0xFF], o => DxRGB48toRGB24(P<ushort>(0x3FC, 0x405, 0xFF0), o, 1, 1, DX_VALID_BIT.DX_BIT_4_11));
	}

	[Fact]
	public void Rotate()
	{
		// Clockwise, rows 1 2 3 / 4 5 6 become 4 1 / 5 2 / 6 3.
		Gives<byte>([4, 1, 5, 2, 6, 3], o => DxRotate90CW8B(P<byte>(1, 2, 3, 4, 5, 6), o, 3, 2));
		Gives<byte>([3, 6, 2, 5, 1, 4], o => DxRotate90CCW8B(P<byte>(1, 2, 3, 4, 5, 6), o, 3, 2));
	}

	[Fact]
	public void Adjustments()
	{
		Gives<byte>([15, 110, 255], o => DxBrightness(P<byte>(5, 100, 250), o, 3, 10));
		// Distances from 128 are doubled: 130 gives 132, while 200 and 20 clamp to 255 and 0.
		Gives<byte>([128, 132, 255, 0], o => DxContrast(P<byte>(128, 130, 200, 20), o, 4, 100));
		// Distances from 130 are doubled: 100 gives 70, and 200 clamps to 255.
		Gives<byte>([255, 70, 70], o => DxSaturation(P<byte>(200, 100, 100), o, 3, 100));
		var image = Times<byte>(9, 10, 10, 10);
		// Bytes 12 to 14 are the centre pixel.
		image[12] = image[13] = image[14] = 19;
		var sharp = Out<byte>(27, o => DxSharpen24B(P(image), o, 3, 3, 1));
		Assert.Equal<byte>([27, 8], [sharp[12], sharp[3]]);
	}

	[Fact]
	public void WhiteBalanceRatios()
	{
		double r = 0, g = 0, b = 0;
		Assert.Equal(DX_OK, DxGetWhiteBalanceRatio(P<byte>(50, 100, 200), 1, 1, ref r, ref g, ref b));
		Assert.Equal((2, 1, 0.5), (r, g, b));
		// A zero red channel is rejected, and r keeps its earlier 2.
		Assert.Equal(DX_PARAMETER_INVALID, DxGetWhiteBalanceRatio(P<byte>(0, 100, 200), 1, 1, ref r, ref g, ref b));
		Assert.Equal(2, r);
	}

	[Fact]
	public void DefectivePixels()
	{
		var raw = Times<byte>(36, 100);
		raw[15] = 120;
		var expected = raw.ToArray();
		// The planted 255 and 0 must return to 100, while the 120 stays as it is.
		raw[14] = 255;
		raw[21] = 0;
		Assert.Equal(DX_OK, DxAutoRawDefectivePixelCorrect(P(raw), 6, 6, 8));
		Assert.Equal(expected, raw);
	}

	[Fact]
	public void ImageImprovementWithTables()
	{
		int length = 10;
		// With a length of 10 the call fails; the zero-pointer call below returns the needed 256
		// instead.
		Assert.Equal(DX_PARAMETER_OUT_OF_BOUND, DxGetGammatLut(2, P(new byte[256]), ref length));
		Assert.Equal(DX_OK, DxGetContrastLut(100, IntPtr.Zero, ref length));
		Assert.Equal(256, length);
		var contrast = P(Out<byte>(256, t => DxGetContrastLut(100, t, ref length)));
		var gamma = P(Out<byte>(256, t => DxGetGammatLut(2, t, ref length)));
		// R' = B, G' = G, B' = R - G / 2, in steps of 1/32.
		Gives<byte>([197, 0, 55], o => DxImageImprovment(P<byte>(100, 60, 140), o, 1, 1, 32L << 14 | 32L << 28 | 32L << 42 | 112L << 49, contrast, gamma));
	}

	[Fact]
	public void InvalidArgumentsWriteNothing()
	{
		var output = new byte[48];
		int length = 0;
		Assert.All([
			DxRaw8toRGB24(IntPtr.Zero, P(output), 4, 4, RAW2RGB_NEIGHBOUR, BAYERRG, false),
			DxRaw8toRGB24(P(new byte[16]), P(output), 4, 4, RAW2RGB_NEIGHBOUR, (DX_PIXEL_COLOR_FILTER)5, false),
			DxAutoRawDefectivePixelCorrect(P(output), 4, 4, 7),
			DxGetGammatLut(0, IntPtr.Zero, ref length)], s => Assert.Equal(DX_PARAMETER_INVALID, s));
		// None of the rejected calls wrote to the output.
		Assert.Equal(new byte[48], output);
	}
}
