/*
 * Holds storage configuration as plain strings: a connection string, an image site root, blob
 * account names, an access key and a container name.
 */
using FenviVex.Models;

namespace FenviVex.Services
{
    public class ConfigurationModel : BaseDto
    {
        public string storageConnectionString { get; set; }
        public string azureImageSiteRoot { get; set; }
        public string azureBlobAccount { get; set; }
        public string azureBlobAccessKey { get; set; }
        public string azureBlobStorageContainerName { get; set; }
        public string cyberenAzureBlobAccount { get; set; }
    }
}
