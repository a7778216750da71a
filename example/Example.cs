#:project ../src/DxImageProcNET.csproj
using System.Runtime.InteropServices;
using DxImageProcNET;

// A 3×3 Bayer frame of R G / G B cells: red 200, green 100, blue 50.
byte[] raw = [200, 100, 200, 100, 50, 100, 200, 100, 200], rgb = new byte[27];
var pins = new[] { raw, rgb }.Select(a => GCHandle.Alloc(a, GCHandleType.Pinned)).ToArray();
Console.WriteLine(DxImageFunc.DxRaw8toRGB24(pins[0].AddrOfPinnedObject(), pins[1].AddrOfPinnedObject(), 3, 3,
	DX_BAYER_CONVERT_TYPE.RAW2RGB_NEIGHBOUR, DX_PIXEL_COLOR_FILTER.BAYERRG, false));
foreach (var pin in pins)
	pin.Free();
Console.WriteLine(string.Join(" ", rgb.Chunk(3).Select(pixel => string.Join(",", pixel))));
