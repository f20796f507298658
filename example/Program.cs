using System;

namespace Obbetia
{
	/// <summary>
	/// Takes one VGA JPEG picture to the file named as the argument, printing each status code.
	/// </summary>
	class Example
	{
		static void Main(string[] args)
		{
			CameraLibNet.CAM_IMAGE_SET settings = new CameraLibNet.CAM_IMAGE_SET();
			settings.nQuality = CameraLibNet.Def.CAM_JPEG_HIGH;
			settings.nJpegOpt = CameraLibNet.Def.CAM_JPEG_BASELINE;

			Console.WriteLine("CAMOpen: " + CameraLibNet.Api.CAMOpen());
			Console.WriteLine("CAMStartPreview: " + CameraLibNet.Api.CAMStartPreview(IntPtr.Zero, 0, 0, CameraLibNet.Def.CAM_QVGA));
			Console.WriteLine("CAMSetImageSettings: " + CameraLibNet.Api.CAMSetImageSettings(ref settings));
			Console.WriteLine("CAMSingleCapture: " + CameraLibNet.Api.CAMSingleCapture(args[0], CameraLibNet.Def.CAM_JPEG, CameraLibNet.Def.CAM_VGA));
			Console.WriteLine("CAMStopPreview: " + CameraLibNet.Api.CAMStopPreview());
			Console.WriteLine("CAMClose: " + CameraLibNet.Api.CAMClose());
		}
	}
}
