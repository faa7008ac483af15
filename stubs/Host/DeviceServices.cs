// Stand in for the Android head's platform services (FenviVex/src/Droid/Services/*, and the
// AndroidPlatformService and ISQLite implementation MainActivity names): plain stand-ins that print
// what a phone would do through Stubs.StandIn.Log; images go through SkiaSharp, the local tables
// through a real sqlite-net file in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using FenviVex.Services;
using FenviVex.Services.Comman;
using SkiaSharp;
using SQLite;

namespace Stubs.Host
{
    static class Out
    {
        public static void Line(string text) => StandIn.Log?.Invoke(text);

        /// <summary>The data folder (a temp one when the host was given none).</summary>
        public static string Folder
        {
            get
            {
                var folder = StandIn.DataFolder ?? Path.Combine(Path.GetTempPath(), "fenvivex-data");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The image file the user named with `photo PATH` (used once), as bytes; null when none.</summary>
        public static byte[] TakeNextPhoto()
        {
            var path = StandIn.NextPhoto;
            StandIn.NextPhoto = null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Line("[camera] no photo named (use: photo PATH): cancelled");
                return null;
            }
            Line("[camera] " + path);
            return File.ReadAllBytes(path);
        }
    }

    /// <summary>Droid ThemeService: colours the status bar; there is none here.</summary>
    public class ThemeService : IThemeService
    {
        public void ApplyThemeStatusBar() { }
    }

    /// <summary>Droid AndroidPlatformService: version, device, image work (SkiaSharp), album, exit.</summary>
    public class PlatformService : IPlatformService
    {
        public const string Version = "1.0.0";

        public Task<bool> Alert() => Task.FromResult(true);

        public string GetVersion() => Version;

        public string GetDeviceHardware() => "FenviVex Host (" + System.Runtime.InteropServices.RuntimeInformation.OSDescription + ")";

        public byte[] ResizeImage(byte[] imageData, float width, float height, int Compressedsize)
            => Images.Encode(Images.Scale(imageData, width, height), Compressedsize);

        public byte[] AuthenticationResizeImage(byte[] imageData)
            => Images.Encode(Images.Scale(imageData, 800, 800), 80);

        public Stream ResizeImageRotate(string filepath)
            => new MemoryStream(Images.Encode(Images.Scale(File.ReadAllBytes(filepath), 1280, 1280), 80));

        public byte[] WaterMarkImage(byte[] currentImageSrc)
        {
            using (var bitmap = SKBitmap.Decode(currentImageSrc))
            {
                if (bitmap == null)
                    return currentImageSrc;
                using (var canvas = new SKCanvas(bitmap))
                using (var paint = new SKPaint { Color = new SKColor(255, 255, 255, 160), TextSize = Math.Max(12, bitmap.Width / 20), IsAntialias = true })
                    canvas.DrawText("FenviVex", 10, bitmap.Height - 10, paint);
                return Images.Encode(bitmap, 90);
            }
        }

        public bool saveImgToAlbum(byte[] imgData, string fileName)
        {
            var album = Path.Combine(Out.Folder, "album");
            Directory.CreateDirectory(album);
            var path = Path.Combine(album, Path.GetFileName(fileName));
            File.WriteAllBytes(path, imgData);
            Out.Line("[album] saved " + path);
            return true;
        }

        public byte[] ReduceImage(byte[] imageData, float percentSize)
        {
            using (var bitmap = SKBitmap.Decode(imageData))
            {
                if (bitmap == null)
                    return imageData;
                var factor = percentSize > 1 ? percentSize / 100f : percentSize;
                return Images.Encode(Images.Scale(imageData, bitmap.Width * factor, bitmap.Height * factor), 90);
            }
        }

        public float GetImageHeight(float width, byte[] imageData)
        {
            using (var codec = SKCodec.Create(new MemoryStream(imageData)))
                return codec == null || codec.Info.Width == 0 ? 0 : width * codec.Info.Height / codec.Info.Width;
        }

        public bool GetNotification() => true;

        public Task<Stream> TakeImageStreamAsync()
        {
            var bytes = Out.TakeNextPhoto();
            return Task.FromResult(bytes == null ? null : (Stream)new MemoryStream(bytes));
        }

        public void ExitApp()
        {
            Out.Line("[exit] the app closes");
            HeadlessForms.Services?.QuitApplication();
        }

        public byte[] CompressImage(byte[] imageData, double widthPX, double heightPX, double maxLinePX)
            => Images.Encode(Images.Scale(imageData, (float)maxLinePX, (float)maxLinePX), 80);
    }

    static class Images
    {
        /// <summary>Decodes and shrinks to fit in width×height (never enlarges).</summary>
        public static SKBitmap Scale(byte[] data, float width, float height)
        {
            var bitmap = SKBitmap.Decode(data) ?? throw new ArgumentException("not an image");
            var factor = Math.Min(1f, Math.Min(width / bitmap.Width, height / bitmap.Height));
            if (factor >= 1f)
                return bitmap;
            var info = new SKImageInfo(Math.Max(1, (int)(bitmap.Width * factor)), Math.Max(1, (int)(bitmap.Height * factor)));
            var scaled = bitmap.Resize(info, SKFilterQuality.Medium);
            bitmap.Dispose();
            return scaled;
        }

        public static byte[] Encode(SKBitmap bitmap, int quality)
        {
            using (bitmap)
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Jpeg, Math.Clamp(quality, 1, 100)))
                return data.ToArray();
        }
    }

    /// <summary>Droid MediaService (multi-image picker): returns the image named with `photo PATH`.</summary>
    public class MediaService : IMediaService
    {
        public Task<List<byte[]>> OpenGallery(int selectCount)
        {
            var bytes = Out.TakeNextPhoto();
            return Task.FromResult(bytes == null ? null : new List<byte[]> { bytes });
        }
    }

    /// <summary>Droid PhoneDialerForAndroid: records the number dialled.</summary>
    public class PhoneDialer : IDialer
    {
        public Task<bool> Dial(string number)
        {
            Out.Line("[dial] " + number);
            return Task.FromResult(true);
        }
    }

    /// <summary>Droid SocialService (Umeng share sheet): records what is shared.</summary>
    public class SocialService : ISocialService
    {
        public void ShareUrl(string url, string title, string description, string type, byte[] imageData)
            => Out.Line($"[share] {title} | {description} | {url}");
    }

    /// <summary>Droid AnalyticsService (Umeng): sign-in, sign-out and events are recorded.</summary>
    public class AnalyticsService : IAnalyticsService
    {
        public void TrackLogin(string loginName) => Out.Line("[analytics] login " + loginName);
        public void TrackLogout() => Out.Line("[analytics] logout");
        public void TrackEvent(string eventId, Dictionary<string, string> eventArgs = null) => Out.Line("[analytics] event " + eventId);
        public void TrackAppearing(string pageName) { }
        public void TrackDisAppearing(string pageName) { }
    }

    /// <summary>
    /// Droid FirstPinYin: the first letter of a name's pinyin, upper case, or "*". No pinyin package is
    /// served, so the GB2312 order (level-1 characters are sorted by pinyin) gives the letter.
    /// </summary>
    public class FirstPinYin : IFirstPinYinChar
    {
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };

        static FirstPinYin() => System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

        public string GetFirstPinYin(string str)
        {
            if (str.Length == 0)
                return "*";
            var c = char.ToUpperInvariant(str[0]);
            if (c >= 'A' && c <= 'Z')
                return c.ToString();
            var bytes = System.Text.Encoding.GetEncoding("GB2312").GetBytes(str.Substring(0, 1));
            if (bytes.Length == 2)
            {
                int code = bytes[0] << 8 | bytes[1];
                for (int i = 0; i < Letters.Length; i++)
                    if (code >= Starts[i] && code < Starts[i + 1])
                        return Letters[i].ToString();
            }
            return "*";
        }
    }

    /// <summary>Droid PushService (Baidu push): records registering.</summary>
    public class PushService : IPushService
    {
        public void Register() => Out.Line("[push] registered");
        public void Unregister() => Out.Line("[push] unregistered");
    }

    /// <summary>Droid HUDProvider: a toast.</summary>
    public class HUDProvider : IHUDProvider
    {
        public void ShowToast(string message = null) => Out.Line("[toast] " + message);
    }

    /// <summary>Droid CheckUpdateAndDowndload: opens the download link in the browser.</summary>
    public class CheckUpdateAndDownload : ICheckUpdateAndDownload
    {
        public void DoCheckUpdateAndDownloadFunc(string linkURL_Str)
        {
            if (!string.IsNullOrEmpty(linkURL_Str))
                Out.Line("[open] " + linkURL_Str);
        }
    }

    /// <summary>Droid ReadSIMCardMsgServer_Droid: a SIM card is in.</summary>
    public class ReadSIMCardMsgServer : IReadSIMCardMsgServer
    {
        public bool readSIMCardMsgWith_IsHasSIM() => true;
    }

    /// <summary>The Android ISQLite: a connection to FenviVex.db3 in the data folder.</summary>
    public class SQLiteFile : ISQLite
    {
        static SQLiteFile() => SQLitePCL.Batteries_V2.Init();

        public SQLiteConnection GetConnection() => new SQLiteConnection(Path.Combine(Out.Folder, "FenviVex.db3"));
    }
}
