/*
 * A storage connection string plus container names for feedback, avatar and second-hand house
 * images.
 */
namespace FenviVex.Models
{
	public class PostImgConnModel
	{
		public string storageConnectionString { get; set; }
		public string containerFeedback { get; set; }
		public string containerAvatar { get; set; }
		public string containerSecondHandHouse { get; set; }
	}
}
