using System;
using System.IO;
using Xunit;
using Def = Obbetia.CameraLibNet.Def;
using Api = Obbetia.CameraLibNet.Api;

// The stand-in keeps one camera per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obbetia.Tests
{
	public class CameraTests : IDisposable
	{
		readonly string dir = Directory.CreateTempSubdirectory("camera").FullName;

		public void Dispose()
		{
			Api.CAMClose();
			Directory.Delete(dir, true);
		}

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
			int q0 = 0;
			for (int i = 2; i + 8 < b.Length; i += 2 + (b[i + 2] << 8 | b[i + 3]))
			{
				if (b[i + 1] == 0xDB && q0 == 0)
					q0 = b[i + 5];
				if (b[i + 1] == 0xC0 || b[i + 1] == 0xC2)
					return (b[i + 1], b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6], q0);
			}
			return (0, 0, 0, q0);
		}

		[Fact]
		public void OpensAndCloses()
		{
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_OPENERROR, Api.CAMOpen());
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMClose());
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMClose());
		}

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

			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(bmp, Def.CAM_BMP, Def.CAM_1PER9VGA));
			byte[] b = File.ReadAllBytes(bmp);
			Assert.Equal(54 + 644 * 160, b.Length);
			Assert.Equal((214, 160, 24), (BitConverter.ToInt32(b, 18), BitConverter.ToInt32(b, 22), (int)b[28]));
			Assert.Equal(128, b[54 + 641]);
		}

		[Fact]
		public void ClosedCameraRefusesEveryCall()
		{
			CameraLibNet.CAM_IMAGE_SET set = new CameraLibNet.CAM_IMAGE_SET();
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMStartPreview(IntPtr.Zero, 0, 0, 99));
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMGetImageSettings(ref set));
			Assert.Equal(Def.CAM_NOTOPENED, Api.CAMSingleCapture(Path.Combine(dir, "a.jpg"), 7, Def.CAM_VGA));
		}

		[Fact]
		public void InvalidValuesAreRefusedBeforeThePreviewIsChecked()
		{
			int mode = 0, reserved = 0;
			CameraLibNet.CAM_IMAGE_SET set = new CameraLibNet.CAM_IMAGE_SET { nQuality = 60, nJpegOpt = 1 };
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMOpen());
			Assert.Equal(Def.CAM_INVALID_PARAM, Api.CAMStartPreview(IntPtr.Zero, 0, 0, Def.CAM_VGA + 1));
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
			Assert.Equal(Def.CAM_FILE_ERROR, Api.CAMSingleCapture(Path.Combine(dir, "none", "a.jpg"), Def.CAM_JPEG, Def.CAM_VGA));
		}

		[Fact]
		public void Rotation90SwapsWidthAndHeight()
		{
			string jpeg = Path.Combine(dir, "a.jpg");
			OpenWithPreview(Def.CAM_VGA);
			Assert.Equal(Def.CAM_SUCCESS, Api.CAMSingleCapture(jpeg, Def.CAM_JPEG, Def.CAM_VGA | Def.CAM_ROTATE_90));
			Assert.Equal((0xC0, 480, 640, 8), ReadJpeg(jpeg));
		}
	}
}
