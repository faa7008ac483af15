/*
 * Feedback submission: message text, device info, app version, and up to five attached image URLs
 * held as separate fields.
 */
namespace FenviVex.Models
{
	public class PostFeedBackModel
	{
		public string content { get; set; }
		public string deviceInfo { get; set; }
		public string appVersion { get; set; }
		public string attachedImageUrl { get; set; }

		public string attachedImageUrl2 { get; set; }

		public string attachedImageUrl3 { get; set; }

		public string attachedImageUrl4 { get; set; }

		public string attachedImageUrl5 { get; set; }
	}
}
