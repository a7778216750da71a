// Stand-in for DxImageProc.dll, which cannot be had here: the entry points that
// src/DxImageFunc.cs declares, as ../shared/stand-in.md describes them, handing the pixel work on to OpenCV.
#include <opencv2/imgproc.hpp>
#include <cstdint>
using namespace cv;
typedef uint32_t U;
#define API extern "C" int
#define END catch (...) { return -1; }

static void need(bool ok)
{
	if (!ok)
		throw 0;
}

static Mat M(U h, U w, int type, void *p)
{
	need(p && w && h);
	return Mat(h, w, type, p);
}

static int demosaic(Mat i, void *out, int type, int bayer, int flip)
{
	static const int code[] = {COLOR_BayerBG2RGB, COLOR_BayerGR2RGB, COLOR_BayerGB2RGB, COLOR_BayerRG2RGB};
	need(type >= 0 && type <= 1 && bayer >= 0 && bayer <= 4);
	Mat o = M(i.rows, i.cols, CV_MAKETYPE(i.depth(), 3), out);
	cvtColor(i, o, bayer ? code[bayer - 1] + type * (COLOR_BayerBG2RGB_EA - COLOR_BayerBG2RGB) : COLOR_GRAY2RGB);
	if (flip)
		cv::flip(o, o, 0);
	return 0;
}

API DxRaw8toRGB24(void *in, void *out, U w, U h, int type, int bayer, int flip) try
{
	return demosaic(M(h, w, CV_8U, in), out, type, bayer, flip);
} END

API DxRaw16toRGB48(void *in, void *out, U w, U h, int bits, int type, int bayer, int flip) try
{
	need(bits >= 10 && bits <= 16 && !(bits & 1));
	return demosaic(M(h, w, CV_16U, in) & Scalar((1 << bits) - 1), out, type, bayer, flip);
} END

static int unpack(const uint8_t *in, uint16_t *o, U w, U h, int s)
{
	need(in && o && w && h);
	for (size_t i = 0, n = (size_t)w * h, m = (1 << s) - 1; i < n; i++) {
		const uint8_t *b = in + i / 2 * 3;
		o[i] = i & 1 ? b[2] << s | (b[1] >> 4 & m) : b[0] << s | (b[1] & m);
	}
	return 0;
}

API DxRaw12PackedToRaw16(uint8_t *in, uint16_t *out, U w, U h) try { return unpack(in, out, w, h, 4); } END
API DxRaw10PackedToRaw16(uint8_t *in, uint16_t *out, U w, U h) try { return unpack(in, out, w, h, 2); } END

static int window(const uint16_t *in, uint8_t *o, size_t n, int k)
{
	need(in && o && n && k >= 0 && k <= 4);
	for (size_t i = 0; i < n; i++)
		o[i] = in[i] >> k;
	return 0;
}

API DxRaw16toRaw8(uint16_t *in, uint8_t *out, U w, U h, int k) try { return window(in, out, (size_t)w * h, k); } END
API DxRGB48toRGB24(uint16_t *in, uint8_t *out, U w, U h, int k) try { return window(in, out, (size_t)w * h * 3, k); } END

API DxRotate90CW8B(void *in, void *out, U w, U h) try
{
	rotate(M(h, w, CV_8U, in), M(w, h, CV_8U, out), ROTATE_90_CLOCKWISE);
	return 0;
} END

API DxRotate90CCW8B(void *in, void *out, U w, U h) try
{
	rotate(M(h, w, CV_8U, in), M(w, h, CV_8U, out), ROTATE_90_COUNTERCLOCKWISE);
	return 0;
} END
