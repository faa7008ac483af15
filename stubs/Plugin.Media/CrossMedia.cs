// Stand-in for Plugin.Media (not served by any registry): written from the app's calls. Camera and gallery return the file in Stubs.StandIn.NextPhoto, once.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Stubs;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
    }

    public enum CameraDevice
    {
        Rear,
    }

    public class StoreCameraMediaOptions
    {
        public bool AllowCropping { get; set; }
        public CameraDevice DefaultCamera { get; set; }
        public bool SaveToAlbum { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; set; } = new MediaStandIn();
    }

    /// <summary>No photo named (or the file is gone) is a cancelled request: null.</summary>
    class MediaStandIn : IMedia
    {
        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The options are ignored, so the photo comes back exactly as the file given, with none of
        /// the sizing, compression, cropping or album saving that Plugin.Media applies.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Task.FromResult(NextPhoto("camera"));
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            return Task.FromResult(NextPhoto("gallery"));
        }

        /// <summary>
        /// Picking clears NextPhoto before checking it, so a second call without a new path gives
        /// null.
        /// </summary>
        static MediaFile NextPhoto(string source)
        {
            var path = StandIn.NextPhoto;
            StandIn.NextPhoto = null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                StandIn.Log?.Invoke("[" + source + "] cancelled (no photo given)");
                return null;
            }
            StandIn.Log?.Invoke("[" + source + "] " + path);
            return new MediaFile(path);
        }
    }
}
