#:project ../src/DxImageProcNET.csproj
using System.Runtime.InteropServices;
using DxImageProcNET;

// A 4×4 Bayer frame of R G / G B cells: red 200, green 100, blue 50.
byte[] raw = [200, 100, 200, 100, 100, 50, 100, 50, 200, 100, 200, 100, 100, 50, 100, 50], rgb = new byte[48];
GCHandle inPin = GCHandle.Alloc(raw, GCHandleType.Pinned), outPin = GCHandle.Alloc(rgb, GCHandleType.Pinned);
Console.WriteLine(DxImageFunc.DxRaw8toRGB24(inPin.AddrOfPinnedObject(), outPin.AddrOfPinnedObject(), 4, 4,
	DX_BAYER_CONVERT_TYPE.RAW2RGB_NEIGHBOUR, DX_PIXEL_COLOR_FILTER.BAYERRG, false));
inPin.Free();
outPin.Free();
for (int i = 0; i < 48; i += 3)
	Console.Write($"({rgb[i]},{rgb[i + 1]},{rgb[i + 2]}){(i % 12 == 9 ? "\n" : " ")}");
