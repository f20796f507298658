/*
 * Exposes a native camera library to .NET as plain integer calls. Def holds the integer codes,
 * CAM_IMAGE_SET mirrors one native structure, dllApi binds each CameraLib.dll export through
 * P/Invoke, and Api wraps each dllApi method one to one. A call goes from the caller into an Api
 * method, then to the matching dllApi extern, and comes back as an int. No managed state is kept
 * between calls. Nothing on the managed side checks call order or argument ranges, so every
 * argument reaches the native side unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Obbetia
{
	/// <summary>
	/// A container only: it has no fields or instance members, just the nested types that group the
	/// constants, the struct and the two layers of calls.
	/// </summary>
	public class CameraLibNet 
	{
		/// <summary>
		/// Every member is a const, and C# copies const values into each assembly that uses them at
		/// compile time. A changed value here only reaches callers that are recompiled.
		/// </summary>
		public class Def
		{
			// Function error code
			public const int FUNCTION_UNSUPPORT				= -6;	// Function unsupport
			public const int CAM_SUCCESS					= 0;	// Success
			public const int CAM_NOTOPENED					= -1;	// Not open camera
			public const int CAM_INVALID_PARAM				= -2;	// Parameter error
			public const int CAM_INTERNAL_ERROR				= -3;	// Interior error
			public const int CAM_INVALID_ACCESS				= -4;	// Permission not enough
			public const int CAM_OPENERROR					= -11;	// Open camera failed
			public const int CAM_NOT_ENOUGH_MEMORY			= -12;	// memory lack
			public const int CAM_SHOW_ERROR					= -21;	// Preview image failed
			public const int CAM_NOT_STARTED				= -31;	// Not start preview
			public const int CAM_FILE_ERROR					= -41;	// Save image failed
			public const int CAM_NOT_SUPPORTED				= -51;	// Function not supported
			public const int CAM_AF_ERROR					= -61;	// Auto focus error

			// Resolution
			public const int CAM_1PER9VGA					= 10;	// 1/9VGA image size
			/// <summary>
			/// Resolution codes rise in steps of 10, from 10 to 90. The nResSize and nResMode
			/// parameters in Api are plain ints, and nothing on the managed side checks them
			/// against this list.
			/// </summary>
			public const int CAM_QVGA						= 20;	// QVGA image size
			public const int CAM_4PER9VGA					= 30;	// 4/9VGA image size
			public const int CAM_VGA						= 40;	// VGA image size
			public const int CAM_SVGA						= 50;	// SVGA image size
			public const int CAM_XGA						= 60;	// XGA image size
			public const int CAM_1M							= 70;	// 1M image size
			public const int CAM_QUADVGA					= 80;	// QUADVGA image size
			public const int CAM_UXGA						= 90;	// UXGA image size

			// Image rotate angle
			public const int	CAM_ROTATE_NONE				= 0x00000000;  // none rotation
			/// <summary>
			/// Each rotation value is a single bit (0x1000, 0x2000, 0x4000). All of them sit above
			/// the largest resolution code, 90 (0x5A), so none of them shares a bit with a
			/// resolution value.
			/// </summary>
			public const int	CAM_ROTATE_90				= 0x00001000;  // rotate 90 clockwise
			public const int	CAM_ROTATE_180				= 0x00002000;  // rotate 180 clockwise
			public const int	CAM_ROTATE_270				= 0x00004000;  // rotate 270 clockwise

			// Image type
			public const int CAM_BMP						= 0;	// BITMAP image type
			public const int CAM_JPEG						= 1;	// JPEG image type

			// Image quality
			public const int CAM_JPEG_LOW					= 50;	// Low quality
			/// <summary>
			/// Quality levels are spaced values, not indexes: 50, 75, 85 and 95. Code that steps
			/// through them cannot add 1 to move between levels.
			/// </summary>
			public const int CAM_JPEG_NORMAL				= 75;	// Nomral quality
			public const int CAM_JPEG_HIGH					= 85;	// High quality
			public const int CAM_JPEG_HIGHEST				= 95;	// Highest quality

			// Jpeg saving type
			public const int CAM_JPEG_BASELINE				= 1;	// Baseline JPEG
			/// <summary>
			/// JPEG saving types start at 1, so 0 is not a value in this group, unlike the image
			/// type group just above where 0 is CAM_BMP.
			/// </summary>
			public const int CAM_JPEG_PROGRESSIVE			= 2;	// Progressive JPEG
			public const int CAM_JPEG_THUMB_QQVGA			= 3;	// Thumbnail QQVGA
			public const int CAM_JPEG_THUMB_QVGA			= 4;	// Thumbnail QVGA

			// Continuous capture rate
			public const int CAM_5FPS						= 5;	// 5 frame per second
			/// <summary>
			/// Each frame rate constant equals the rate itself: 5, 10 and 15. They are declared out
			/// of numeric order, which has no effect on their values.
			/// </summary>
			public const int CAM_15FPS						= 15;	// 15 frame per second
			public const int CAM_10FPS						= 10;	// 10 frame per second

			// Light mode
			public const int CAM_LIGHT_AUTO					= 0;	// Auto light          
			public const int CAM_OUTDOOR					= 1;	// Outdoor light
			public const int CAM_FLUORESCENT				= 2;	// Fluorescent light
			public const int CAM_INCANDESCE					= 3;	// Incandesce light
			/// <summary>
			/// Light modes run 0 to 3 and then jump to 16 (0x10). A bound check such as mode &lt;=
			/// 3 would reject CAM_DIMLIGHT.
			/// </summary>
			public const int CAM_DIMLIGHT					= 16;	// Dim light

			// Zoom
			public const int CAM_ZOOM_NONE					= 1;	// No Zoom
			/// <summary>
			/// Zoom values are codes, not factors. For example, 1.5x is stored as 2, and no zoom is
			/// 1, not 0.
			/// </summary>
			public const int CAM_ZOOM_15					= 2;	// 1.5 Zoom
			public const int CAM_ZOOM_20					= 3;	// 2.0 Zoom
			public const int CAM_ZOOM_30					= 4;	// 3.0 Zoom

			// Sharpness
			public const int CAM_SHARPNESS_NONE				= 0;	// No Sharpness
			public const int CAM_SHARPNESS_WEAK				= 1;	// Weak Sharpness
			public const int CAM_SHARPNESS_MIDDLE			= 2;	// Middle Sharpness
			public const int CAM_SHARPNESS_STRONG			= 3;	// Strong Sharpness

			// Iris
			public const int CAM_IRIS_35					= 1;	// F3.5
			public const int CAM_IRIS_70					= 2;	// F7.0

			// Flicker type
			public const int	CAM_FLICKER_NONE			= 0;	// no flicker
			public const int	CAM_FLICKER_50				= 1;	// 50Hz
			public const int	CAM_FLICKER_60				= 2;	// 60Hz

			// Capture type
			public const int CAM_CAP_ESHUTTER				= 0;	// electronic shutter capture
			public const int CAM_CAP_MSHUTTER				= 1;	// mechanical shutter capture

			// Color space
			public const int CAM_YUV422					= 0;	// YUV422 color space
			public const int CAM_RGB888					= 1;	// RGB888 color space

			// flash
			public const int CAM_FLASH_DISABLE				= 0;	// Disable
			public const int CAM_FLASH_ENABLE					= 1;	// Enable

			//auto focus mode
			public const int CAM_AF_NORMAL					= 0;	// Normal AF 

			//preview mode
			public const int CAM_PREVIEW_NORMAL				= 0;	// cancel previe focus frame
			/// <summary>
			/// The focus-frame preview mode is 0x0301, not the next integer after
			/// CAM_PREVIEW_NORMAL (0). Code that toggles between the two must use these constants,
			/// not 0 and 1.
			/// </summary>
			public const int CAM_PREVIEW_FOCUSFRAME			= 0x0301;	// show previe focus frame

			//white led
			public const int CAM_LIGHT_OFF					= 0;	// turn off led
			public const int CAM_LIGHT_ON						= 1;	// turn on led

			// Video format
			public const int CAM_VIDEOFORMAT_WMV				= 0;	// WMV video format

			// Quality
			public const int CAM_VIDEO_LOW					= 0;	// Low quality
			public const int CAM_VIDEO_NORMAL				= 1;	// Normal quality
			public const int CAM_VIDEO_HIGH					= 2;	// High quality
			public const int CAM_VIDEO_HIGHEST				= 3;	// Highest quality

			// Audio
			public const int CAM_VIDEO_AUDIO					= 0;	// with Audio
			public const int CAM_VIDEO_NOAUDIO				= 1;	// no Audio

			// Capture mode
			public const int CAM_STILLCAPTURE_MODE			= 0;	// still capture mode
			public const int CAM_VIDEOCAPTURE_MODE			= 1;	// video capture mode

			// MaxFrameRate
			public const int CAM_MAXFRAMERATE_LOW				= 0;	// low
			public const int CAM_MAXFRAMERATE_NORMAL			= 1;	// nomral
			public const int CAM_MAXFRAMERATE_HIGH			= 2;	// high
			public const int CAM_MAXFRAMERATE_HIGHEST			= 3;	// highest

			//event name
			public const string CAM_NAME_EVENT = "CAMEventAutoStopVideoCapture";

			//window message 
			public const int CAM_WM_CAPTURE					= 0x0960;	// capture command
			/// <summary>
			/// Evaluated at compile time: 0x0960 + 0x0008 = 0x0968, which is 2400 + 8 = 2408 in
			/// decimal.
			/// </summary>
			public const int CAM_WM_AUTOSTOPVCAP				= (CAM_WM_CAPTURE + 0x0008);	// auto stop video capture

			//error code for video capture auto stop
			public const int CAM_VCAP_FILE_COMPLETED			= 0;	// capture success
			/// <summary>
			/// These auto-stop codes run from 0 to 3 and form their own set, apart from the
			/// negative function status codes. Their 0 has the same value as CAM_SUCCESS.
			/// </summary>
			public const int CAM_VCAP_DISKSHORTAGE			= 1;	// disk lack
			public const int CAM_VCAP_MEMORYSHORTAGE			= 2;	// memory lack
			public const int CAM_VCAP_INTERNALERROR			= 3;	// internal error
		}

		/// <summary>
		/// Passed by ref to the native image settings calls, so its memory layout is the contract.
		/// A C# struct is laid out sequentially by default, which gives two 4-byte ints in
		/// declaration order. Reordering, retyping or adding fields changes what the native side
		/// reads and writes.
		/// </summary>
		public struct CAM_IMAGE_SET
		{
			public int nQuality;
			public int nJpegOpt;
		}

		/// <summary>
		/// Public wrappers over dllApi. Each one returns the native status code, or CAM_INTERNAL_ERROR if
		/// the call threw.
		/// </summary>
		public class Api
		{
			/// <summary>
			/// If CameraLib.dll cannot be loaded or an export is missing, the call raises
			/// DllNotFoundException or EntryPointNotFoundException. The catch turns either one into
			/// CAM_INTERNAL_ERROR (-3), so by value alone it cannot be told apart from a -3 status
			/// returned by the native side.
			/// </summary>
			public static int CAMOpen() 
			{
				// The starting 0 never reaches the caller: the native return value or the catch
				// always overwrites it. Every wrapper below starts the same way.
				int ret = 0;
				try 
				{
					// Any exception from the native call is discarded and CAM_INTERNAL_ERROR is
					// returned, so a caller never takes a thrown exception for CAM_SUCCESS by the
					// return value alone. Every wrapper in Api follows this pattern.
					ret = dllApi.CAMOpen();
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// Forwards directly, with no managed record of whether CAMOpen was called or succeeded
			/// before this call.
			/// </summary>
			public static int CAMClose()
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMClose();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// hWnd is handed over as a raw handle, and nothing here keeps a reference to the
			/// window. nX, nY and nResSize go to the native call exactly as given.
			/// </summary>
			public static int CAMStartPreview(IntPtr hWnd, int nX, int nY, int nResSize)  
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMStartPreview(hWnd, nX, nY, nResSize);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMStopPreview() 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMStopPreview();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// lpszFileName is marshaled as a string using the runtime's default string marshaling,
			/// since the import gives no CharSet. A null string goes across as a null pointer, with
			/// no managed check first.
			/// </summary>
			public static int CAMSingleCapture(string lpszFileName, int nImageFormat, int nResSize)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSingleCapture(lpszFileName, nImageFormat, nResSize);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// Because lpImageSettings is passed by ref, the native call fills in the caller's own
			/// struct variable. The int return value is the status, and the struct holds the
			/// settings.
			/// </summary>
			public static int CAMGetImageSettings(ref CAM_IMAGE_SET lpImageSettings)  
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetImageSettings(ref lpImageSettings);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// Uses the same by-ref passing as the getter. The native side gets the address of the
			/// caller's struct even though this call sets values, so it could also write into it.
			/// </summary>
			public static int CAMSetImageSettings(ref CAM_IMAGE_SET lpImageSettings)  
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetImageSettings(ref lpImageSettings);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// nNumOfFiles and nFrameRate are forwarded as plain ints. Nothing checks nFrameRate
			/// against the CAM_5FPS, CAM_10FPS and CAM_15FPS values or checks nNumOfFiles for a
			/// positive count.
			/// </summary>
			public static int CAMContinuousCapture(string lpszFileName, int nImageFormat, int nNumOfFiles, int nFrameRate)  
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMContinuousCapture(lpszFileName, nImageFormat, nNumOfFiles, nFrameRate);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetLightMode()
			{
				int ret = 0;
				try 
				{
					// This getter returns the mode itself rather than a status, so 0 can mean
					// CAM_LIGHT_AUTO or CAM_SUCCESS alike. Negative values
					// line up with the Def error codes.
					ret = dllApi.CAMGetLightMode();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }
				return ret;
			}

			public static int CAMSetLightMode(int nLightMode) 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetLightMode(nLightMode);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// Like CAMGetLightMode, this returns the zoom itself, not a status. The Def zoom codes
			/// start at 1, so a return of 0 or a negative value matches none of them.
			/// </summary>
			public static int CAMGetDigitalZoom() 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetDigitalZoom();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }
				return ret;
			}

			public static int CAMSetDigitalZoom(int nZoom) 
			{
				int ret = 0;
				try 
				{
					ret =  dllApi.CAMSetDigitalZoom(nZoom);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetSensitivity() 
			{
				int ret = 0;
				try 
				{
					// The sensitivity comes back as the return value, and a caught
					// exception gives CAM_INTERNAL_ERROR in its place.
					ret = dllApi.CAMGetSensitivity();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetSensitivity(int nSensitivity) 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetSensitivity(nSensitivity);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMRedrawPreview() 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMRedrawPreview();
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// The native side receives only the address of pbImage, with no length. To pass a
			/// buffer, give ref to element 0 of a byte array; the size of that array is up to the
			/// caller to match to nResSize and nColorSpace.
			/// </summary>
			public static int CAMSingleCaptureEx(ref byte pbImage, int nResSize, int nColorSpace, int nReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSingleCaptureEx(ref pbImage, nResSize, nColorSpace, nReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMIlluminationOn(bool bEnable) 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMIlluminationOn(bEnable);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// Getters with ref parameters use two channels: the int return value is the status,
			/// and the values come back through the caller's own variables.
			/// </summary>
			public static int CAMGetIllumination(ref int pBrightness)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetIllumination(ref pBrightness);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetIllumination(int dwBrightness)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetIllumination(dwBrightness);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetIris(ref int pIris)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetIris(ref pIris);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetIris(int dwIris)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetIris(dwIris);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetFlickerless(ref int lpFlickerMode)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetFlickerless(ref lpFlickerMode);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetFlickerless(int dwFlickerMode)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetFlickerless(dwFlickerMode);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// Four values come back through refs in the order declared. lpDFMode is a bool that
			/// travels both ways as a 4-byte Win32 BOOL, as described at the bool import below.
			/// </summary>
			public static int CAMGetDigitalFlashMode(ref bool lpDFMode, ref int lpNumber, ref int lpCaptureType, ref int lpReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetDigitalFlashMode(ref lpDFMode, ref lpNumber, ref lpCaptureType, ref lpReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetDigitalFlashMode(bool bDFMode, int nNumber, int nCaptureType, int nReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetDigitalFlashMode(bDFMode, nNumber, nCaptureType, nReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetFlash(ref int pFlash, ref int pReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetFlash(ref pFlash, ref pReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetFlash(int dwFlash, int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetFlash(dwFlash, dwReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetFocus(ref int pFocus, ref int pReserved) 
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetFocus(ref pFocus, ref pReserved); 
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMSetFocus(int dwFocus, int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetFocus(dwFocus, dwReserved);
				}
				catch (Exception)
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetFocusStatus(ref int pFocusStatus)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetFocusStatus(ref pFocusStatus);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			/// <summary>
			/// CAM_AF_NORMAL (0) is the only auto focus mode in Def. pReserved is passed by ref, so
			/// the native side gets the address of the caller's variable.
			/// </summary>
			public static int CAMAutoFocus(int dwAFMode, ref int pReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMAutoFocus(dwAFMode, ref pReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}

			public static int CAMGetPreviewMode(ref int pPreviewMode, ref int pReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetPreviewMode(ref pPreviewMode, ref pReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMSetPreviewMode(int dwPreviewMode, int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetPreviewMode(dwPreviewMode, dwReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// All five refs are ints, so passing two of them in swapped order still compiles but
			/// silently swaps the values that come back. Only position links each argument to the
			/// native parameter.
			/// </summary>
			public static int CAMGetVideoCaptureSettings(ref int pVideoCaptureFormat, ref int pQuality, ref int pAudio, ref int pReserved1, ref int pReserved2)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetVideoCaptureSettings(ref pVideoCaptureFormat, ref pQuality, ref pAudio, ref pReserved1, ref pReserved2);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMSetVideoCaptureSettings(int dwVideoCaptureFormat, int dwQuality, int dwAudio, int dwReserved1, int dwReserved2)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetVideoCaptureSettings(dwVideoCaptureFormat, dwQuality, dwAudio, dwReserved1, dwReserved2);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// Same rule as the video settings getter: four ref ints matched by position only, so
			/// the still and video maximum frame rates must not be swapped.
			/// </summary>
			public static int CAMGetPreviewFrameRate(ref int pStillCaptureMaxFps, ref int pVideoCaptureMaxFps, ref int pReserved1, ref int pReserved2)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetPreviewFrameRate(ref pStillCaptureMaxFps, ref pVideoCaptureMaxFps, ref pReserved1, ref pReserved2);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMSetPreviewFrameRate(int dwStillCaptureMaxFps, int dwVideoCaptureMaxFps, int dwReserved1, int dwReserved2)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetPreviewFrameRate(dwStillCaptureMaxFps, dwVideoCaptureMaxFps, dwReserved1, dwReserved2);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMGetCaptureMode(ref int pResMode, ref int pCaptureMode)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMGetCaptureMode(ref pResMode, ref pCaptureMode);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMSetCaptureMode(int nResMode, int dwCaptureMode)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMSetCaptureMode(nResMode, dwCaptureMode);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// lpszFileName uses the same default string marshaling as CAMSingleCapture. nResSize
			/// and dwReserved are forwarded unchecked.
			/// </summary>
			public static int CAMStartVideoCapture(string lpszFileName, int nResSize, int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMStartVideoCapture(lpszFileName, nResSize, dwReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMStopVideoCapture(int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMStopVideoCapture(dwReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			/// <summary>
			/// Returns only when the native call returns, whatever wait that call performs with
			/// dwMilliseconds. If called on a UI thread, no window messages are handled until then.
			/// </summary>
			public static int CAMWaitForVideoEncode(int dwMilliseconds, ref int pReserved, int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMWaitForVideoEncode(dwMilliseconds, ref pReserved, dwReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
			
			public static int CAMCancelVideoEncode(int dwReserved)
			{
				int ret = 0;
				try 
				{
					ret = dllApi.CAMCancelVideoEncode(dwReserved);
				}
				catch (Exception )
				{ ret = Def.CAM_INTERNAL_ERROR; }

				return ret;
			}
		}
		
		/// <summary>
		/// A nested class with no access modifier is private, so only code inside CameraLibNet,
		/// such as Api, can call these externs. Outside callers always go through the
		/// exception-catching wrappers.
		/// </summary>
		class dllApi 
		{
			/// <summary>
			/// EntryPoint names each export explicitly, so renaming a C# method here does not
			/// change which export it binds to. Each export is resolved the first time its method
			/// runs, so a missing export only shows up when that one method is called.
			/// </summary>
			[DllImport("CameraLib.dll", EntryPoint="CAMOpen")]
			public static extern int CAMOpen();

			[DllImport("CameraLib.dll", EntryPoint="CAMClose")]
			public static extern int CAMClose();

			[DllImport("CameraLib.dll", EntryPoint="CAMStartPreview")]
			public static extern int CAMStartPreview (IntPtr hWnd, int nX, int nY, int nResSize);

			[DllImport("CameraLib.dll", EntryPoint="CAMStopPreview")]
			public static extern int CAMStopPreview ();

			[DllImport("CameraLib.dll", EntryPoint="CAMSingleCapture")]
			public static extern int CAMSingleCapture (string lpszFileName, int nImageFormat, int nResSize);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetImageSettings")]
			public static extern int CAMGetImageSettings(ref CAM_IMAGE_SET lpImageSettings);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetImageSettings")]
			public static extern int CAMSetImageSettings(ref CAM_IMAGE_SET lpImageSettings);

			[DllImport("CameraLib.dll", EntryPoint="CAMContinuousCapture")]
			public static extern int CAMContinuousCapture(string lpszFileName, int nImageFormat, int nNumOfFiles, int nFrameRate);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetLightMode")]
			public static extern int CAMGetLightMode();

			[DllImport("CameraLib.dll", EntryPoint="CAMSetLightMode")]
			public static extern int CAMSetLightMode(int nLightMode);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetDigitalZoom")]
			public static extern int CAMGetDigitalZoom();

			[DllImport("CameraLib.dll", EntryPoint="CAMSetDigitalZoom")]
			public static extern int CAMSetDigitalZoom(int nZoom);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetSensitivity")]
			public static extern int CAMGetSensitivity();

			[DllImport("CameraLib.dll", EntryPoint="CAMSetSensitivity")]
			public static extern int CAMSetSensitivity(int nSensitivity);

			[DllImport("CameraLib.dll", EntryPoint="CAMRedrawPreview")]
			public static extern int CAMRedrawPreview();
			
			/// <summary>
			/// A ref byte marshals as a pointer to that one byte. When the byte is an array
			/// element, the array is pinned for the length of the call and the native side sees its
			/// address.
			/// </summary>
			[DllImport("CameraLib.dll", EntryPoint="CAMSingleCaptureEx")]
			public static extern int CAMSingleCaptureEx(ref byte pbImage, int nResSize, int nColorSpace, int nReserved);
			
			/// <summary>
			/// A bool with no MarshalAs attribute marshals as a 4-byte Win32 BOOL: false becomes 0,
			/// and any nonzero value read back becomes true.
			/// </summary>
			[DllImport("CameraLib.dll", EntryPoint="CAMIlluminationOn")]
			public static extern int CAMIlluminationOn(bool bEnable);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetIllumination")]
			public static extern int CAMGetIllumination(ref int pBrightness);

			[DllImport("CameraLib.dll", EntryPoint="CAMSetIllumination")]
			public static extern int CAMSetIllumination(int dwBrightness);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetIris")]
			public static extern int CAMGetIris(ref int pIris);

			[DllImport("CameraLib.dll", EntryPoint="CAMSetIris")]
			public static extern int CAMSetIris(int dwIris);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetFlickerless")]
			public static extern int CAMGetFlickerless(ref int lpFlickerMode);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetFlickerless")]
			public static extern int CAMSetFlickerless(int dwFlickerMode);
			
			/// <summary>
			/// lpDFMode uses the same 4-byte BOOL marshaling in both directions. The three ref ints
			/// follow it in order.
			/// </summary>
			[DllImport("CameraLib.dll", EntryPoint="CAMGetDigitalFlashMode")]
			public static extern int CAMGetDigitalFlashMode(ref bool lpDFMode, ref int lpNumber, ref int lpCaptureType, ref int lpReserved);

			[DllImport("CameraLib.dll", EntryPoint="CAMSetDigitalFlashMode")]
			public static extern int CAMSetDigitalFlashMode(bool bDFMode, int nNumber, int nCaptureType, int nReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetFlash")]
			public static extern int CAMGetFlash(ref int pFlash, ref int pReserved);

			[DllImport("CameraLib.dll", EntryPoint="CAMSetFlash")]
			public static extern int CAMSetFlash(int dwFlash, int dwReserved);

			[DllImport("CameraLib.dll", EntryPoint="CAMGetFocus")]
			public static extern int CAMGetFocus(ref int pFocus, ref int pReserved);

			[DllImport("CameraLib.dll", EntryPoint="CAMSetFocus")]
			public static extern int CAMSetFocus(int dwFocus, int dwReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetFocusStatus")]
			public static extern int CAMGetFocusStatus(ref int pFocusStatus);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMAutoFocus")]
			public static extern int CAMAutoFocus(int dwAFMode, ref int pReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetPreviewMode")]
			public static extern int CAMGetPreviewMode(ref int pPreviewMode, ref int pReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetPreviewMode")]
			public static extern int CAMSetPreviewMode(int dwPreviewMode, int dwReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetVideoCaptureSettings")]
			public static extern int CAMGetVideoCaptureSettings(ref int pVideoCaptureFormat, ref int pQuality, ref int pAudio, ref int pReserved1, ref int pReserved2);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetVideoCaptureSettings")]
			public static extern int CAMSetVideoCaptureSettings(int dwVideoCaptureFormat, int dwQuality, int dwAudio, int dwReserved1, int dwReserved2);
			
			/// <summary>
			/// Parameter names in an extern declaration do not affect binding. Only the order and
			/// types of parameters must match the native export.
			/// </summary>
			[DllImport("CameraLib.dll", EntryPoint="CAMGetPreviewFrameRate")]
			public static extern int CAMGetPreviewFrameRate(ref int pStillCaptureMaxFps, ref int pVideoCaptureMaxFps, ref int lpReserved1, ref int pReserved2);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetPreviewFrameRate")]
			public static extern int CAMSetPreviewFrameRate(int dwStillCaptureMaxFps, int dwVideoCaptureMaxFps, int dwReserved1, int dwReserved2);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMGetCaptureMode")]
			public static extern int CAMGetCaptureMode(ref int pResMode, ref int pCaptureMode);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMSetCaptureMode")]
			public static extern int CAMSetCaptureMode(int nResMode, int dwCaptureMode);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMStartVideoCapture")]
			public static extern int CAMStartVideoCapture(string lpszFileName, int nResSize, int dwReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMStopVideoCapture")]
			public static extern int CAMStopVideoCapture(int dwReserved);
			
			[DllImport("CameraLib.dll", EntryPoint="CAMWaitForVideoEncode")]
			public static extern int CAMWaitForVideoEncode(int dwMilliseconds, ref int pReserved, int dwReserved);

			[DllImport("CameraLib.dll", EntryPoint="CAMCancelVideoEncode")]
			public static extern int CAMCancelVideoEncode(int dwReserved); 
		}
	}
}
