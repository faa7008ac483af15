using System.IO;
using System.Threading.Tasks;

namespace FenviVex.Services
{
	/// <summary>
	/// Platform features called from shared code: the push-settings prompt, version and hardware
	/// info, image sizing, watermarking and saving, the notification setting, the camera and
	/// exiting.
	/// </summary>
	public interface IPlatformService
	{
		/// <summary>
		/// 弹出系统设置推送服务开启
		/// </summary>
		/// <returns></returns>
		Task<bool> Alert();

		/// <summary>
		/// 获取应用程序版本
		/// </summary>
		/// <returns></returns>
		string GetVersion();

		/// <summary>
		/// 获取设备操作系统及版本号与硬件信息
		/// </summary>
		/// <returns>The hardware.</returns>
		string GetDeviceHardware();

		/// <summary>
		/// 调整图片尺寸
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="imageData">Image data.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
        byte[] ResizeImage(byte[] imageData, float width, float height, int Compressedsize);

		/// <summary>
		/// Resizes images for verification uploads. Unlike ResizeImage it takes no size arguments,
		/// so the implementation fixes the dimensions.
		/// </summary>
		byte[] AuthenticationResizeImage(byte[] imageData);

        /// <summary>
        /// 适配图片(调整尺寸，松动)
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        Stream ResizeImageRotate(string filepath);

		/// <summary>
		/// 图片添加水印
		/// </summary>
		/// <param name="currentImageSrc"></param>
		/// <returns></returns>
		byte[] WaterMarkImage(byte[] currentImageSrc);

		/// <summary>
		/// 保存图片到IOS 设备和Android设备相册
		/// </summary>
		/// <param name="imgData">Image data.</param>
		/// <param name="fileName">File name.</param>
		bool saveImgToAlbum(byte[] imgData, string fileName);

		/// <summary>
		/// 缩小图片
		/// </summary>
		/// <returns>Image data.</returns>
		/// <param name="imageData">Image data.</param>
		/// <param name="percentSize">Percent size.</param>
		byte[] ReduceImage(byte[] imageData, float percentSize);

		/// <summary>
		/// 根据图片和宽度确定新图片的高度
		/// </summary>
		/// <returns>The image height.</returns>
		/// <param name="width">Width.</param>
		/// <param name="imageData">Image data.</param>
		float GetImageHeight(float width, byte[] imageData);

		/// <summary>
		/// 获取通知设置
		/// </summary>
		/// <returns></returns>
		bool GetNotification();

		/// <summary>
		/// 获取拍摄的图片
		/// </summary>
		/// <returns>The image stream async.</returns>
		Task<Stream> TakeImageStreamAsync();

		/// <summary>
		/// 退出当前应用处理防止自动重启
		/// </summary>
		void ExitApp();

        /// <summary>
        /// Takes pixel sizes as doubles, where ResizeImage takes floats. maxLinePX is passed along
        /// with width and height.
        /// </summary>
        byte[] CompressImage(byte[] imageData, double widthPX, double heightPX, double maxLinePX);

    }
}
