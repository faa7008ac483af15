namespace FenviVex.Models.Comman
{
    /// <summary>
    /// Cloud blob storage settings for uploading and viewing listing photos. It holds a connection
    /// string and an account key, so instances should not be logged.
    /// </summary>
    public class SISBlobSettingsOutput
    {
        //图片上传 连接字符串
        public string StorageConnectionString { get; set; }

        //图片查看 跟路径
        public string AzureImageSiteRoot { get; set; }

        //图片查看 Account 名称
        public string AzureBlobAccount { get; set; }

        /// <summary>
        /// Account key for AzureBlobAccount.
        /// </summary>
        public string AzureBlobAccessKey { get; set; }

        //云库 Account 名称
        public string CyberenAzureBlobAccount { get; set; }

        //图片CountsName
        public string AzureBlobStorageContainerName { get; set; }

        //大图中缩略图名称
        public string ThumbnailContainerName { get; set; }

    }
}
