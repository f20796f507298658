/*
 * Stand-in for the handheld device's native camera library, CameraLib.dll, for machines that
 * have no such camera. It keeps the settings in memory, checks them, answers with the codes of
 * CameraLibNet.Def and writes plain mid-grey pictures (BMP, or JPEG through libjpeg). It drives no
 * camera, draws no preview, encodes no video and never stops a capture by itself.
 * Built by CameraLib.targets: gcc -shared -fPIC -o CameraLib.dll CameraLib.c -ljpeg
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <jpeglib.h>

#define CAM_SUCCESS			0
#define CAM_NOTOPENED		-1
#define CAM_INVALID_PARAM	-2
#define CAM_OPENERROR		-11
#define CAM_NOT_STARTED		-31
#define CAM_FILE_ERROR		-41

#define OPEN		if (!cam.open) return CAM_NOTOPENED
#define CHECK(c)	if (!(c)) return CAM_INVALID_PARAM
#define PREVIEW		if (!cam.preview) return CAM_NOT_STARTED
#define IN(v, lo, hi)	((v) >= (lo) && (v) <= (hi))

typedef struct
{
	int nQuality;
	int nJpegOpt;
} CAM_IMAGE_SET;

static struct
{
	int open, preview, video, led;
	CAM_IMAGE_SET image;
	int light, zoom, sensitivity, brightness, iris, flicker, flash;
	int dfMode, dfNumber, dfCaptureType;
	int focus, focusStatus, previewMode;
	int videoFormat, videoQuality, audio, stillFps, videoFps;
	int resMode, captureMode;
	char videoFile[4096];
} cam;

static const int widths[] = { 214, 320, 426, 640, 800, 1024, 1152, 1280, 1600 };
static const int heights[] = { 160, 240, 320, 480, 600, 768, 864, 960, 1200 };

/* Width and height of a resolution code, alone or OR-ed with one rotation; 0 if it is none. */
static int size(int res, int *w, int *h)
{
	int base = res & 0xFFF, rot = res & ~0xFFF;
	if (base % 10 || !IN(base, 10, 90) || (rot && rot != 0x1000 && rot != 0x2000 && rot != 0x4000))
		return 0;
	*w = widths[base / 10 - 1];
	*h = heights[base / 10 - 1];
	if (rot == 0x1000 || rot == 0x4000)
	{
		int t = *w;
		*w = *h;
		*h = t;
	}
	return 1;
}

static void put32(unsigned char *p, int v)
{
	p[0] = v;
	p[1] = v >> 8;
	p[2] = v >> 16;
	p[3] = v >> 24;
}

/* Writes one grey picture of resolution res (already checked) to name as BMP or JPEG. */
static int save(const char *name, int format, int res)
{
	static unsigned char row[1600 * 3 + 3];
	int w, h, y, stride, ok;
	FILE *f = fopen(name, "wb");
	if (!f)
		return CAM_FILE_ERROR;
	size(res, &w, &h);
	stride = (w * 3 + 3) & ~3;
	memset(row, 0, sizeof row);
	memset(row, 128, w * 3);
	if (format == 0)
	{
		unsigned char hd[54] = { 'B', 'M' };
		put32(hd + 2, 54 + stride * h);
		put32(hd + 10, 54);
		put32(hd + 14, 40);
		put32(hd + 18, w);
		put32(hd + 22, h);
		hd[26] = 1;
		hd[28] = 24;
		put32(hd + 34, stride * h);
		fwrite(hd, 1, sizeof hd, f);
		for (y = 0; y < h; y++)
			fwrite(row, 1, stride, f);
	}
	else
	{
		struct jpeg_compress_struct c;
		struct jpeg_error_mgr err;
		JSAMPROW rows[1] = { row };
		c.err = jpeg_std_error(&err);
		jpeg_create_compress(&c);
		jpeg_stdio_dest(&c, f);
		c.image_width = w;
		c.image_height = h;
		c.input_components = 3;
		c.in_color_space = JCS_RGB;
		jpeg_set_defaults(&c);
		jpeg_set_quality(&c, cam.image.nQuality, TRUE);
		if (cam.image.nJpegOpt == 2)
			jpeg_simple_progression(&c);
		jpeg_start_compress(&c, TRUE);
		while (c.next_scanline < c.image_height)
			jpeg_write_scanlines(&c, rows, 1);
		jpeg_finish_compress(&c);
		jpeg_destroy_compress(&c);
	}
	ok = !ferror(f);
	return fclose(f) == 0 && ok ? CAM_SUCCESS : CAM_FILE_ERROR;
}

int CAMOpen(void)
{
	if (cam.open)
		return CAM_OPENERROR;
	memset(&cam, 0, sizeof cam);
	cam.open = 1;
	cam.image.nQuality = 75;
	cam.image.nJpegOpt = 1;
	cam.zoom = 1;
	cam.iris = 1;
	cam.resMode = 40;
	cam.stillFps = cam.videoFps = 1;
	cam.videoQuality = 1;
	return CAM_SUCCESS;
}

int CAMClose(void)
{
	OPEN;
	cam.open = cam.preview = cam.video = 0;
	return CAM_SUCCESS;
}

int CAMStartPreview(void *hWnd, int nX, int nY, int nResSize)
{
	int w, h;
	OPEN;
	CHECK(size(nResSize, &w, &h));
	cam.preview = 1;
	return CAM_SUCCESS;
}

int CAMStopPreview(void)
{
	OPEN;
	PREVIEW;
	cam.preview = 0;
	return CAM_SUCCESS;
}

int CAMRedrawPreview(void)
{
	OPEN;
	PREVIEW;
	return CAM_SUCCESS;
}

int CAMGetPreviewMode(int *pPreviewMode, int *pReserved)
{
	OPEN;
	*pPreviewMode = cam.previewMode;
	return CAM_SUCCESS;
}

int CAMSetPreviewMode(int dwPreviewMode, int dwReserved)
{
	OPEN;
	CHECK(dwPreviewMode == 0 || dwPreviewMode == 0x0301);
	cam.previewMode = dwPreviewMode;
	return CAM_SUCCESS;
}

int CAMGetImageSettings(CAM_IMAGE_SET *lpImageSettings)
{
	OPEN;
	*lpImageSettings = cam.image;
	return CAM_SUCCESS;
}

int CAMSetImageSettings(CAM_IMAGE_SET *lpImageSettings)
{
	int q = lpImageSettings->nQuality;
	OPEN;
	CHECK(q == 50 || q == 75 || q == 85 || q == 95);
	CHECK(IN(lpImageSettings->nJpegOpt, 1, 4));
	cam.image = *lpImageSettings;
	return CAM_SUCCESS;
}

int CAMSingleCapture(const char *lpszFileName, int nImageFormat, int nResSize)
{
	int w, h;
	OPEN;
	CHECK(IN(nImageFormat, 0, 1) && size(nResSize, &w, &h));
	PREVIEW;
	return save(lpszFileName, nImageFormat, nResSize);
}

int CAMContinuousCapture(const char *lpszFileName, int nImageFormat, int nNumOfFiles, int nFrameRate)
{
	char name[4096];
	const char *dot = strrchr(lpszFileName, '.'), *slash = strrchr(lpszFileName, '/');
	int i, ret = CAM_SUCCESS;
	OPEN;
	CHECK(IN(nImageFormat, 0, 1) && nNumOfFiles >= 1);
	CHECK(nFrameRate == 5 || nFrameRate == 10 || nFrameRate == 15);
	PREVIEW;
	if (!dot || (slash && dot < slash))
		dot = lpszFileName + strlen(lpszFileName);
	for (i = 1; i <= nNumOfFiles && ret == CAM_SUCCESS; i++)
	{
		snprintf(name, sizeof name, "%.*s%d%s", (int)(dot - lpszFileName), lpszFileName, i, dot);
		ret = save(name, nImageFormat, cam.resMode);
	}
	return ret;
}

int CAMSingleCaptureEx(unsigned char *pbImage, int nResSize, int nColorSpace, int nReserved)
{
	int w, h;
	OPEN;
	CHECK(IN(nColorSpace, 0, 1) && size(nResSize, &w, &h));
	PREVIEW;
	memset(pbImage, 128, (size_t)w * h * (nColorSpace == 0 ? 2 : 3));
	return CAM_SUCCESS;
}

int CAMGetLightMode(void)
{
	OPEN;
	return cam.light;
}

int CAMSetLightMode(int nLightMode)
{
	OPEN;
	CHECK(IN(nLightMode, 0, 3) || nLightMode == 16);
	cam.light = nLightMode;
	return CAM_SUCCESS;
}

int CAMGetDigitalZoom(void)
{
	OPEN;
	return cam.zoom;
}

int CAMSetDigitalZoom(int nZoom)
{
	OPEN;
	CHECK(IN(nZoom, 1, 4));
	cam.zoom = nZoom;
	return CAM_SUCCESS;
}

int CAMGetSensitivity(void)
{
	OPEN;
	return cam.sensitivity;
}

int CAMSetSensitivity(int nSensitivity)
{
	OPEN;
	CHECK(nSensitivity >= 0);
	cam.sensitivity = nSensitivity;
	return CAM_SUCCESS;
}

int CAMGetIris(int *pIris)
{
	OPEN;
	*pIris = cam.iris;
	return CAM_SUCCESS;
}

int CAMSetIris(int dwIris)
{
	OPEN;
	CHECK(IN(dwIris, 1, 2));
	cam.iris = dwIris;
	return CAM_SUCCESS;
}

int CAMGetFlickerless(int *lpFlickerMode)
{
	OPEN;
	*lpFlickerMode = cam.flicker;
	return CAM_SUCCESS;
}

int CAMSetFlickerless(int dwFlickerMode)
{
	OPEN;
	CHECK(IN(dwFlickerMode, 0, 2));
	cam.flicker = dwFlickerMode;
	return CAM_SUCCESS;
}

int CAMIlluminationOn(int bEnable)
{
	OPEN;
	cam.led = bEnable != 0;
	return CAM_SUCCESS;
}

int CAMGetIllumination(int *pBrightness)
{
	OPEN;
	*pBrightness = cam.brightness;
	return CAM_SUCCESS;
}

int CAMSetIllumination(int dwBrightness)
{
	OPEN;
	CHECK(dwBrightness >= 0);
	cam.brightness = dwBrightness;
	return CAM_SUCCESS;
}

int CAMGetFlash(int *pFlash, int *pReserved)
{
	OPEN;
	*pFlash = cam.flash;
	return CAM_SUCCESS;
}

int CAMSetFlash(int dwFlash, int dwReserved)
{
	OPEN;
	CHECK(IN(dwFlash, 0, 1));
	cam.flash = dwFlash;
	return CAM_SUCCESS;
}

int CAMGetDigitalFlashMode(int *lpDFMode, int *lpNumber, int *lpCaptureType, int *lpReserved)
{
	OPEN;
	*lpDFMode = cam.dfMode;
	*lpNumber = cam.dfNumber;
	*lpCaptureType = cam.dfCaptureType;
	return CAM_SUCCESS;
}

int CAMSetDigitalFlashMode(int bDFMode, int nNumber, int nCaptureType, int nReserved)
{
	OPEN;
	CHECK(nNumber >= 0 && IN(nCaptureType, 0, 1));
	cam.dfMode = bDFMode != 0;
	cam.dfNumber = nNumber;
	cam.dfCaptureType = nCaptureType;
	return CAM_SUCCESS;
}

int CAMGetFocus(int *pFocus, int *pReserved)
{
	OPEN;
	*pFocus = cam.focus;
	return CAM_SUCCESS;
}

int CAMSetFocus(int dwFocus, int dwReserved)
{
	OPEN;
	CHECK(dwFocus >= 0);
	cam.focus = dwFocus;
	cam.focusStatus = 0;
	return CAM_SUCCESS;
}

int CAMAutoFocus(int dwAFMode, int *pReserved)
{
	OPEN;
	CHECK(dwAFMode == 0);
	PREVIEW;
	cam.focusStatus = 1;
	return CAM_SUCCESS;
}

int CAMGetFocusStatus(int *pFocusStatus)
{
	OPEN;
	*pFocusStatus = cam.focusStatus;
	return CAM_SUCCESS;
}

int CAMGetCaptureMode(int *pResMode, int *pCaptureMode)
{
	OPEN;
	*pResMode = cam.resMode;
	*pCaptureMode = cam.captureMode;
	return CAM_SUCCESS;
}

int CAMSetCaptureMode(int nResMode, int dwCaptureMode)
{
	int w, h;
	OPEN;
	CHECK(size(nResMode, &w, &h) && IN(dwCaptureMode, 0, 1));
	cam.resMode = nResMode;
	cam.captureMode = dwCaptureMode;
	return CAM_SUCCESS;
}

int CAMGetPreviewFrameRate(int *pStillCaptureMaxFps, int *pVideoCaptureMaxFps, int *pReserved1, int *pReserved2)
{
	OPEN;
	*pStillCaptureMaxFps = cam.stillFps;
	*pVideoCaptureMaxFps = cam.videoFps;
	return CAM_SUCCESS;
}

int CAMSetPreviewFrameRate(int dwStillCaptureMaxFps, int dwVideoCaptureMaxFps, int dwReserved1, int dwReserved2)
{
	OPEN;
	CHECK(IN(dwStillCaptureMaxFps, 0, 3) && IN(dwVideoCaptureMaxFps, 0, 3));
	cam.stillFps = dwStillCaptureMaxFps;
	cam.videoFps = dwVideoCaptureMaxFps;
	return CAM_SUCCESS;
}

int CAMGetVideoCaptureSettings(int *pVideoCaptureFormat, int *pQuality, int *pAudio, int *pReserved1, int *pReserved2)
{
	OPEN;
	*pVideoCaptureFormat = cam.videoFormat;
	*pQuality = cam.videoQuality;
	*pAudio = cam.audio;
	return CAM_SUCCESS;
}

int CAMSetVideoCaptureSettings(int dwVideoCaptureFormat, int dwQuality, int dwAudio, int dwReserved1, int dwReserved2)
{
	OPEN;
	CHECK(dwVideoCaptureFormat == 0 && IN(dwQuality, 0, 3) && IN(dwAudio, 0, 1));
	cam.videoFormat = dwVideoCaptureFormat;
	cam.videoQuality = dwQuality;
	cam.audio = dwAudio;
	return CAM_SUCCESS;
}

int CAMStartVideoCapture(const char *lpszFileName, int nResSize, int dwReserved)
{
	int w, h;
	FILE *f;
	OPEN;
	CHECK(size(nResSize, &w, &h));
	PREVIEW;
	if (!(f = fopen(lpszFileName, "wb")) || fclose(f))
		return CAM_FILE_ERROR;
	snprintf(cam.videoFile, sizeof cam.videoFile, "%s", lpszFileName);
	cam.video = 1;
	return CAM_SUCCESS;
}

int CAMStopVideoCapture(int dwReserved)
{
	OPEN;
	if (!cam.video)
		return CAM_NOT_STARTED;
	cam.video = 0;
	return CAM_SUCCESS;
}

int CAMWaitForVideoEncode(int dwMilliseconds, int *pReserved, int dwReserved)
{
	OPEN;
	return CAM_SUCCESS;
}

int CAMCancelVideoEncode(int dwReserved)
{
	OPEN;
	if (cam.videoFile[0])
		remove(cam.videoFile);
	return CAM_SUCCESS;
}
