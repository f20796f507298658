/*
 * Exercises the camera API through xUnit. Each test opens the camera, drives previews, captures
 * and settings, and checks the status codes returned and the files or buffers written. xUnit
 * builds a fresh instance for every test, so each test gets its own temporary folder, and Dispose
 * closes the camera and deletes that folder afterwards. JPEG and BMP output is checked by reading
 * header bytes directly. A second copy of the API assembly, whose native library cannot be found,
 * is reached through reflection to check the code returned when loading fails. Taken together, the
 * tests pin the order of checks: not opened first, then invalid values, then a missing preview.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using Xunit;
using Def = Obbetia.CameraLibNet.Def;
using Api = Obbetia.CameraLibNet.Api;

// The stand-in keeps one camera per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obbetia.Tests
{
	public class CameraTests : IDisposable
	{
		/// <summary>
		/// Created when xUnit builds the instance for a test, so directory listings see only that
		/// test's files.
		/// </summary>
		readonly string dir = Directory.CreateTempSubdirectory("camera").FullName;

		public void Dispose()
		{
			// The returned code is ignored, since a test that never opened the camera gets
			// CAM_NOTOPENED here; closing on every exit path leaves the next test with a closed
			// camera.
			Api.CAMClose();
			// Recursive, because capture tests leave files in the folder.
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Starts the preview with no window handle at position 0,0; nResSize sets only the preview
		/// size, and captures may ask for other resolutions afterwards.
		/// </summary>
		void OpenWithPreview(int nResSize)
		{
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMStartPreview(IntPtr.Zero, 0, 0, nResSize));
		}

		/// <summary>
		/// The JPEG's frame marker (0xC0 baseline, 0xC2 progressive), size and first luminance
		/// quantization value.
		/// </summary>
		static (int marker, int width, int height, int q0) ReadJpeg(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			// Stays 0 if no quantization table comes before the frame header.
			int q0 = 0;
			// Walks the segments after the two-byte start marker: b[i+1] is the marker and
			// b[i+2..i+3] is a big-endian length that counts itself but not the marker, so the
			// next segment is 2 + length further on. A DQT with one 8-bit table has length 2 + 1 +
			// 64 = 67, so from i = 2 the next marker is at 71. The i + 8 bound keeps every index
			// read below in range.
			for (int i = 2; i + 8 < b.Length; i += 2 + (b[i + 2] << 8 | b[i + 3]))
			{
				// b[i+4] holds the table's precision and id, so b[i+5] is its first value; the q0
				// == 0 test keeps only the first table.
				if (b[i + 1] == 0xDB && q0 == 0)
					q0 = b[i + 5];
				// A frame header stores precision at b[i+4], then height and width as big-endian
				// 16-bit numbers, returned width first; scanning stops here, before any compressed
				// data.
				if (b[i + 1] == 0xC0 || b[i + 1] == 0xC2)
					return (b[i + 1], b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6], q0);
			}
			// Marker 0 makes any size assertion fail when no baseline or progressive frame header
			// is found.
			return (0, 0, 0, q0);
		}

		/// <summary>
		/// Loads a second copy of CameraLibNet that looks for CameraLib.dll in a missing folder.
		/// </summary>
		class WithoutCameraLib : AssemblyLoadContext
		{
			/// <summary>
			/// NativeLibrary.Load throws DllNotFoundException for a path that does not exist, so
			/// native calls from this context cannot bind; the tests expect Api to report that as
			/// CAM_INTERNAL_ERROR.
			/// </summary>
			protected override IntPtr LoadUnmanagedDll(string name) => NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "none", name));
		}

		/// <summary>
		/// Loading the same assembly file into a second context gives separate types with their own
		/// static state, so this copy of Api shares nothing with the one the other tests use.
		/// </summary>
		static readonly Type apiWithoutCameraLib = new WithoutCameraLib().LoadFromAssemblyPath(typeof(Api).Assembly.Location).GetType(typeof(Api).FullName);

		/// <summary>
		/// Reflection is needed because the copy's type is not the compile-time Api; the status
		/// code comes back boxed and Assert.Equal compares it by value.
		/// </summary>
		static object CallWithoutCameraLib(string name, params object[] args) => apiWithoutCameraLib.GetMethod(name).Invoke(null, args);

		/// <summary>
		/// Open and close do not nest: a second open is CAM_OPENERROR and a second close is
		/// CAM_NOTOPENED.
		/// </summary>
		[Fact]
		public void OpensAndCloses()
		{
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_OPENERROR, Api.CAMOpen());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMClose());
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMClose());
			Assert.Equal(Def.CAM_INTERNAL_ERROR, CallWithoutCameraLib("CAMOpen"));
		}

		/// <summary>
		/// mode starts at -1 so the check shows the getter wrote it; after stopping, both redraw
		/// and a second stop report CAM_NOT_STARTED.
		/// </summary>
		[Fact]
		public void PreviewStartsRedrawsAndStops()
		{
			int mode = -1, reserved = 0;
			OpenWithPreview(Def.CAM_VGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetPreviewMode(Def.CAM_PREVIEW_FOCUSFRAME, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetPreviewMode(ref mode, ref reserved));
			Assert.Equal(Def.CAM_PREVIEW_FOCUSFRAME, mode);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMRedrawPreview());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMStopPreview());
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMRedrawPreview());
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMStopPreview());
		}

		/// <summary>
		/// The preview runs at QVGA while captures ask for VGA, so 640 by 480 shows the capture
		/// size is independent of the preview. Changed settings carry over to later captures:
		/// highest quality drops the first quantization value from 8 to 2, and progressive coding
		/// turns marker 0xC0 into 0xC2.
		/// </summary>
		[Fact]
		public void SingleCaptureWritesJpegAtTheSettingsAndBmp()
		{
			CameraLibNet.CAM_IMAGE_SET set = new CameraLibNet.CAM_IMAGE_SET();
			OpenWithPreview(Def.CAM_QVGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetImageSettings(ref set));
			Assert.Equal((Def.CAM_JPEG_NORMAL, Def.CAM_JPEG_BASELINE), (set.nQuality, set.nJpegOpt));
			string jpeg = Path.Combine(dir, "a.jpg"), bmp = Path.Combine(dir, "b.bmp");
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(jpeg, Def.CAM_JPEG, Def.CAM_VGA));
			Assert.Equal((0xC0, 640, 480, 8), ReadJpeg(jpeg));

			set.nQuality = Def.CAM_JPEG_HIGHEST;
			set.nJpegOpt = Def.CAM_JPEG_PROGRESSIVE;
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetImageSettings(ref set));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(jpeg, Def.CAM_JPEG, Def.CAM_VGA));
			Assert.Equal((0xC2, 640, 480, 2), ReadJpeg(jpeg));
			Assert.Equal(Def.CAM_INTERNAL_ERROR, CallWithoutCameraLib("CAMSingleCapture", jpeg, Def.CAM_JPEG, Def.CAM_VGA));

			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(bmp, Def.CAM_BMP, Def.CAM_1PER9VGA));
			byte[] b = File.ReadAllBytes(bmp);
			// A 54-byte header (14-byte file header plus 40-byte info header), then 160 rows whose
			// 214 * 3 = 642 pixel bytes are padded to a multiple of four, 644.
			Assert.Equal(54 + 644 * 160, b.Length);
			// Width, height and bits per pixel sit at offsets 18, 22 and 28.
			Assert.Equal((214, 160, 24), (BitConverter.ToInt32(b, 18), BitConverter.ToInt32(b, 22), (int)b[28]));
			// Offset 641 is the last pixel byte of the first row, just before its two padding
			// bytes.
			Assert.Equal(128, b[54 + 641]);
		}

		/// <summary>
		/// Even the out-of-range resolution 99 and format 7 give CAM_NOTOPENED, so the open check
		/// comes before any value check.
		/// </summary>
		[Fact]
		public void ClosedCameraRefusesEveryCall()
		{
			CameraLibNet.CAM_IMAGE_SET set = new CameraLibNet.CAM_IMAGE_SET();
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMStartPreview(IntPtr.Zero, 0, 0, 99));
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMGetImageSettings(ref set));
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMSingleCapture(Path.Combine(dir, "a.jpg"), 7, Def.CAM_VGA));
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMGetLightMode());
		}

		/// <summary>
		/// The camera is open without a preview, so each CAM_INVALID_PARAM shows values are checked
		/// first, and the final valid capture shows the preview check still follows. The refused
		/// CAMSetPreviewMode leaves the mode at CAM_PREVIEW_NORMAL.
		/// </summary>
		[Fact]
		public void InvalidValuesAreRefusedBeforeThePreviewIsChecked()
		{
			int mode = 0, reserved = 0;
			CameraLibNet.CAM_IMAGE_SET set = new CameraLibNet.CAM_IMAGE_SET { nQuality = 60, nJpegOpt = 1 };
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMStartPreview(IntPtr.Zero, 0, 0, Def.CAM_VGA + 1));
			// Two rotation flags together are refused even with a valid resolution.
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMStartPreview(IntPtr.Zero, 0, 0, Def.CAM_VGA | Def.CAM_ROTATE_90 | Def.CAM_ROTATE_180));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSingleCapture(Path.Combine(dir, "a.jpg"), 2, Def.CAM_VGA));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetImageSettings(ref set));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetPreviewMode(1, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetPreviewMode(ref mode, ref reserved));
			Assert.Equal(Def.CAM_PREVIEW_NORMAL, mode);
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMSingleCapture(Path.Combine(dir, "a.jpg"), Def.CAM_JPEG, Def.CAM_VGA));
		}

		[Fact]
		public void CaptureToAMissingFolderIsAFileError()
		{
			OpenWithPreview(Def.CAM_VGA);
			// The test never creates dir/none, so the write fails with CAM_FILE_ERROR.
			Assert.Equal(Def.CAM_FILE_ERROR, Api.CAMSingleCapture(Path.Combine(dir, "none", "a.jpg"), Def.CAM_JPEG, Def.CAM_VGA));
		}

		[Fact]
		public void Rotation90SwapsWidthAndHeight()
		{
			string jpeg = Path.Combine(dir, "a.jpg");
			OpenWithPreview(Def.CAM_VGA);
			// Rotating by 90 degrees swaps the header's size to 480 by 640.
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(jpeg, Def.CAM_JPEG, Def.CAM_VGA | Def.CAM_ROTATE_90));
			Assert.Equal((0xC0, 480, 640, 8), ReadJpeg(jpeg));
		}

		/// <summary>
		/// The capture size comes from CAMSetCaptureMode, not the VGA preview: QVGA rotated by 270
		/// gives 240 by 320. A count of 3 turns shot.jpg into shot1.jpg to shot3.jpg; names are
		/// sorted because Directory.GetFiles has no fixed order.
		/// </summary>
		[Fact]
		public void ContinuousCaptureNumbersTheFilesAtTheCaptureModesResolution()
		{
			OpenWithPreview(Def.CAM_VGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetCaptureMode(Def.CAM_QVGA | Def.CAM_ROTATE_270, Def.CAM_STILLCAPTURE_MODE));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMContinuousCapture(Path.Combine(dir, "shot.jpg"), Def.CAM_JPEG, 3, Def.CAM_10FPS));
			Assert.Equal(new[] { "shot1.jpg", "shot2.jpg", "shot3.jpg" }, Array.ConvertAll(Directory.GetFiles(dir), Path.GetFileName).OrderBy(n => n));
			Assert.Equal((0xC0, 240, 320, 8), ReadJpeg(Path.Combine(dir, "shot3.jpg")));
		}

		/// <summary>
		/// The buffer fits a QVGA RGB888 picture plus one guard byte. Each pass prefills 7 and
		/// expects 128 in exactly 320 * 240 * 2 = 153600 bytes for YUV422 or 230400 for RGB888,
		/// with every later byte still 7, so nothing is written past the picture.
		/// </summary>
		[Fact]
		public void SingleCaptureExFillsExactlyThePictureInEachColorSpace()
		{
			byte[] image = new byte[320 * 240 * 3 + 1];
			OpenWithPreview(Def.CAM_VGA);
			foreach (int colorSpace in new[] { Def.CAM_YUV422, Def.CAM_RGB888 })
			{
				int length = 320 * 240 * (colorSpace == Def.CAM_YUV422 ? 2 : 3);
				Array.Fill(image, (byte)7);
				// ref image[0] passes the address of the array's first element.
				Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCaptureEx(ref image[0], Def.CAM_QVGA, colorSpace, 0));
				Assert.All(image[..length], b => Assert.Equal(128, b));
				Assert.All(image[length..], b => Assert.Equal(7, b));
			}
		}

		/// <summary>
		/// Only CAMOpen is called, so these settings need no preview; defaults are automatic light
		/// and no zoom.
		/// </summary>
		[Fact]
		public void PictureSettingsAreKept()
		{
			int iris = 0, flicker = 0;
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal((Def.CAM_LIGHT_AUTO, Def.CAM_ZOOM_NONE), (Api.CAMGetLightMode(), Api.CAMGetDigitalZoom()));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetLightMode(Def.CAM_DIMLIGHT));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetDigitalZoom(Def.CAM_ZOOM_30));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetSensitivity(200));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetIris(Def.CAM_IRIS_70));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetFlickerless(Def.CAM_FLICKER_60));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetIris(ref iris));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetFlickerless(ref flicker));
			Assert.Equal((Def.CAM_DIMLIGHT, Def.CAM_ZOOM_30, 200, Def.CAM_IRIS_70, Def.CAM_FLICKER_60),
				(Api.CAMGetLightMode(), Api.CAMGetDigitalZoom(), Api.CAMGetSensitivity(), iris, flicker));
		}

		/// <summary>
		/// reserved takes every unused out argument; values set without a preview read back
		/// unchanged.
		/// </summary>
		[Fact]
		public void LightsAreKept()
		{
			int brightness = 0, flash = 0, number = 0, captureType = 0, reserved = 0;
			bool digitalFlash = false;
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMIlluminationOn(true));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetIllumination(3));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetFlash(Def.CAM_FLASH_ENABLE, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetDigitalFlashMode(true, 4, Def.CAM_CAP_MSHUTTER, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetIllumination(ref brightness));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetFlash(ref flash, ref reserved));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetDigitalFlashMode(ref digitalFlash, ref number, ref captureType, ref reserved));
			Assert.Equal((3, Def.CAM_FLASH_ENABLE, true, 4, Def.CAM_CAP_MSHUTTER), (brightness, flash, digitalFlash, number, captureType));
		}

		/// <summary>
		/// Auto focus leaves status 1, and setting focus 5 by hand brings it to 0; status starts at
		/// -1 so an unwritten value would fail.
		/// </summary>
		[Fact]
		public void FocusIsSetOrFoundAutomatically()
		{
			int focus = 0, status = -1, reserved = 0;
			OpenWithPreview(Def.CAM_VGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMAutoFocus(Def.CAM_AF_NORMAL, ref reserved));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetFocusStatus(ref status));
			Assert.Equal(1, status);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetFocus(5, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetFocus(ref focus, ref reserved));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetFocusStatus(ref status));
			Assert.Equal((5, 0), (focus, status));
		}

		/// <summary>
		/// r1 and r2 take every reserved argument. A started recording creates an empty file at
		/// once, a second stop is CAM_NOT_STARTED, and cancelling the encode removes the file.
		/// </summary>
		[Fact]
		public void VideoSettingsAndCapture()
		{
			int res = 0, mode = -1, still = 0, video = 0, format = -1, quality = 0, audio = -1, r1 = 0, r2 = 0;
			string file = Path.Combine(dir, "movie.wmv");
			OpenWithPreview(Def.CAM_VGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetCaptureMode(ref res, ref mode));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetPreviewFrameRate(ref still, ref video, ref r1, ref r2));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetVideoCaptureSettings(ref format, ref quality, ref audio, ref r1, ref r2));
			Assert.Equal((Def.CAM_VGA, Def.CAM_STILLCAPTURE_MODE, Def.CAM_MAXFRAMERATE_NORMAL, Def.CAM_MAXFRAMERATE_NORMAL),
				(res, mode, still, video));
			Assert.Equal((Def.CAM_VIDEOFORMAT_WMV, Def.CAM_VIDEO_NORMAL, Def.CAM_VIDEO_AUDIO), (format, quality, audio));

			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetCaptureMode(Def.CAM_QVGA, Def.CAM_VIDEOCAPTURE_MODE));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetPreviewFrameRate(Def.CAM_MAXFRAMERATE_LOW, Def.CAM_MAXFRAMERATE_HIGHEST, 0, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetVideoCaptureSettings(Def.CAM_VIDEOFORMAT_WMV, Def.CAM_VIDEO_HIGH, Def.CAM_VIDEO_NOAUDIO, 0, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetCaptureMode(ref res, ref mode));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetPreviewFrameRate(ref still, ref video, ref r1, ref r2));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMGetVideoCaptureSettings(ref format, ref quality, ref audio, ref r1, ref r2));
			Assert.Equal((Def.CAM_QVGA, Def.CAM_VIDEOCAPTURE_MODE, Def.CAM_MAXFRAMERATE_LOW, Def.CAM_MAXFRAMERATE_HIGHEST),
				(res, mode, still, video));
			Assert.Equal((Def.CAM_VIDEO_HIGH, Def.CAM_VIDEO_NOAUDIO), (quality, audio));

			Assert.Equal(Def.CAM_SUCCESS, Api.CAMStartVideoCapture(file, Def.CAM_QVGA, 0));
			Assert.Equal(0, new FileInfo(file).Length);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMStopVideoCapture(0));
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMStopVideoCapture(0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMWaitForVideoEncode(1000, ref r1, 0));
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMCancelVideoEncode(0));
			Assert.False(File.Exists(file));
			Assert.Equal(Def.CAM_INTERNAL_ERROR, CallWithoutCameraLib("CAMStartVideoCapture", file, Def.CAM_QVGA, 0));
		}

		/// <summary>
		/// The refused light mode 4 leaves CAM_DIMLIGHT in place; each other setter refuses -1.
		/// </summary>
		[Fact]
		public void SettingsRefuseValuesOutsideTheirRange()
		{
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSetLightMode(Def.CAM_DIMLIGHT));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetLightMode(4));
			Assert.Equal(Def.CAM_DIMLIGHT, Api.CAMGetLightMode());
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetSensitivity(-1));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetIllumination(-1));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetFocus(-1, 0));
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMSetDigitalFlashMode(true, -1, 0, 0));
		}

		/// <summary>
		/// With no preview, these four calls return CAM_NOT_STARTED, and the empty folder shows
		/// none of them wrote a file.
		/// </summary>
		[Fact]
		public void CapturesAndAutoFocusNeedThePreview()
		{
			int reserved = 0;
			byte[] image = new byte[320 * 240 * 3];
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMContinuousCapture(Path.Combine(dir, "shot.jpg"), Def.CAM_JPEG, 2, Def.CAM_5FPS));
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMSingleCaptureEx(ref image[0], Def.CAM_QVGA, Def.CAM_RGB888, 0));
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMAutoFocus(Def.CAM_AF_NORMAL, ref reserved));
			Assert.Equal(Def.CAM_NOT_STARTED, Api.CAMStartVideoCapture(Path.Combine(dir, "movie.wmv"), Def.CAM_QVGA, 0));
			Assert.Empty(Directory.GetFiles(dir));
		}
	}
}
