using System;
using System.Linq;
using System.Runtime.InteropServices;
using DxImageProcNET;
using Xunit;
using static DxImageProcNET.DxImageFunc;
using static DxImageProcNET.DX_BAYER_CONVERT_TYPE;
using static DxImageProcNET.DX_PIXEL_COLOR_FILTER;

public class DxImageFuncTests
{
	// Pins the array for the rest of the test run.
	static IntPtr P(Array a) => GCHandle.Alloc(a, GCHandleType.Pinned).AddrOfPinnedObject();
	static void Ok(DX_STATUS s) => Assert.Equal(DX_STATUS.DX_OK, s);
	static T[] Rggb<T>(T r, T g, T b) => Enumerable.Range(0, 16).Select(i => new[] { r, g, g, b }[i / 4 % 2 * 2 + i % 2]).ToArray();
	static T[] Times<T>(int n, params T[] pixel) => Enumerable.Repeat(pixel, n).SelectMany(p => p).ToArray();

	[Fact]
	public void Raw8ToRgb24()
	{
		var rgb = new byte[48];
		Ok(DxRaw8toRGB24(P(Rggb<byte>(200, 100, 50)), P(rgb), 4, 4, RAW2RGB_NEIGHBOUR, BAYERRG, false));
		Assert.Equal(Times<byte>(16, 200, 100, 50), rgb);
		Ok(DxRaw8toRGB24(P(new byte[] { 1, 2 }), P(rgb), 1, 2, RAW2RGB_ADAPTIVE, NONE, true));
		Assert.Equal(new byte[] { 2, 2, 2, 1, 1, 1 }, rgb[..6]);
	}

	[Fact]
	public void Raw16ToRgb48ClearsBitsAboveActual()
	{
		var rgb = new ushort[48];
		Ok(DxRaw16toRGB48(P(Rggb<ushort>(0xF320, 0xF190, 0xF0C8)), P(rgb), 4, 4, DX_ACTUAL_BITS.DX_ACTUAL_BITS_12, RAW2RGB_ADAPTIVE, BAYERRG, false));
		Assert.Equal(Times<ushort>(16, 800, 400, 200), rgb);
	}

	[Fact]
	public void PackedToRaw16()
	{
		var packed = P(new byte[] { 0xAB, 0x21, 0xCD });
		var raw = new ushort[2];
		Ok(DxRaw12PackedToRaw16(packed, P(raw), 2, 1));
		Assert.Equal(new ushort[] { 0xAB1, 0xCD2 }, raw);
		Ok(DxRaw10PackedToRaw16(packed, P(raw), 1, 2));
		Assert.Equal(new ushort[] { 0x2AD, 0x336 }, raw);
	}

	[Fact]
	public void BitWindows()
	{
		var raw8 = new byte[2];
		Ok(DxRaw16toRaw8(P(new ushort[] { 0x3FC, 0x405 }), P(raw8), 2, 1, DX_VALID_BIT.DX_BIT_2_9));
		Assert.Equal(new byte[] { 0xFF, 0x01 }, raw8);
		var rgb = new byte[3];
		Ok(DxRGB48toRGB24(P(new ushort[] { 0x3FC, 0x405, 0xFF0 }), P(rgb), 1, 1, DX_VALID_BIT.DX_BIT_4_11));
		Assert.Equal(new byte[] { 0x3F, 0x40, 0xFF }, rgb);
	}

	[Fact]
	public void RotateBothWays()
	{
		var image = P(new byte[] { 1, 2, 3, 4, 5, 6 });
		var turned = new byte[6];
		Ok(DxRotate90CW8B(image, P(turned), 3, 2));
		Assert.Equal(new byte[] { 4, 1, 5, 2, 6, 3 }, turned);
		Ok(DxRotate90CCW8B(image, P(turned), 3, 2));
		Assert.Equal(new byte[] { 3, 6, 2, 5, 1, 4 }, turned);
	}

	[Fact]
	public void InvalidArgumentsWriteNothing()
	{
		var output = new byte[48];
		var bad = DX_STATUS.DX_PARAMETER_INVALID;
		Assert.Equal(bad, DxRaw8toRGB24(IntPtr.Zero, P(output), 4, 4, RAW2RGB_NEIGHBOUR, BAYERRG, false));
		Assert.Equal(bad, DxRaw8toRGB24(P(new byte[16]), P(output), 4, 4, RAW2RGB_NEIGHBOUR, (DX_PIXEL_COLOR_FILTER)5, false));
		Assert.Equal(bad, DxRaw16toRGB48(P(new ushort[4]), P(output), 2, 2, (DX_ACTUAL_BITS)11, RAW2RGB_NEIGHBOUR, BAYERRG, false));
		Assert.All(output, b => Assert.Equal(0, b));
	}
}
