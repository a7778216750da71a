// Stand-in for DxImageProc.dll, which cannot be had here: the entry points of src/DxImageFunc.cs,
// handing the pixel work on to OpenCV.
#include <opencv2/imgproc.hpp>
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

API DxBrightness(void *in, void *out, U n, int f) try
{
	M(1, n, CV_8U, in).convertTo(M(1, n, CV_8U, out), -1, 1, f);
	return 0;
} END

static Mat contrast(int f)
{
	Mat t(1, 256, CV_8U);
	for (int v = 0; v < 256; v++)
		t.data[v] = saturate_cast<uchar>(128 + (v - 128) * (100 + f) / 100.);
	return t;
}

API DxContrast(void *in, void *out, U n, int f) try
{
	LUT(M(1, n, CV_8U, in), contrast(f), M(1, n, CV_8U, out));
	return 0;
} END

API DxSaturation(void *in, void *out, U n, int f) try
{
	Mat i = M(1, n / 3, CV_8UC3, in), g;
	cvtColor(i, g, COLOR_RGB2GRAY);
	cvtColor(g, g, COLOR_GRAY2RGB);
	addWeighted(i, (100 + f) / 100., g, -f / 100., 0, M(1, n / 3, CV_8UC3, out));
	return 0;
} END

API DxSharpen24B(void *in, void *out, U w, U h, float f) try
{
	Mat i = M(h, w, CV_8UC3, in), m;
	boxFilter(i, m, CV_32F, Size(3, 3));
	addWeighted(i, 1 + f, m, -f, 0, M(h, w, CV_8UC3, out), CV_8U);
	return 0;
} END

API DxGetWhiteBalanceRatio(void *in, U w, U h, double *r, double *g, double *b) try
{
	Scalar m = mean(M(h, w, CV_8UC3, in));
	need(r && g && b && m[0] && m[2]);
	*r = m[1] / m[0], *g = 1, *b = m[1] / m[2];
	return 0;
} END

API DxAutoRawDefectivePixelCorrect(void *p, U w, U h, int bits) try
{
	need(bits >= 8 && bits <= 16);
	Mat i = M(h, w, bits > 8 ? CV_16U : CV_8U, p), hi, lo, avg, k = Mat::zeros(5, 5, CV_32F);
	k.at<float>(0, 2) = k.at<float>(4, 2) = k.at<float>(2, 0) = k.at<float>(2, 4) = .25f;
	dilate(i, hi, k > 0);
	erode(i, lo, k > 0);
	filter2D(i, avg, -1, k);
	double t = (1 << bits) / 8;
	avg.copyTo(i, (i > hi + t) | (i < lo - t));
	return 0;
} END

static int table(const Mat &t, uchar *lut, int *n)
{
	need(n);
	if (lut && *n < 256)
		return -2;
	if (lut)
		memcpy(lut, t.data, 256);
	*n = 256;
	return 0;
}

API DxGetContrastLut(int f, uchar *lut, int *n) try { return table(contrast(f), lut, n); } END

API DxGetGammatLut(double g, uchar *lut, int *n) try
{
	need(g > 0);
	Mat t(1, 256, CV_8U);
	for (int v = 0; v < 256; v++)
		t.data[v] = std::round(255 * std::pow(v / 255., 1 / g));
	return table(t, lut, n);
} END

API DxImageImprovment(void *in, void *out, U w, U h, int64_t cc, uchar *c, uchar *g) try
{
	Mat i = M(h, w, CV_8UC3, in), o = M(h, w, CV_8UC3, out), m(3, 3, CV_32F);
	for (int k = 0; k < 9; k++)
		m.at<float>(k) = (int8_t)(cc >> 7 * k << 1) / 64.f;	// 7-bit entries, sign-extended, in 1/32
	if (cc)
		transform(i, o, m);
	else
		i.copyTo(o);
	for (uchar *t : {c, g})
		if (t)
			LUT(o, Mat(1, 256, CV_8U, t), o);
	return 0;
} END
