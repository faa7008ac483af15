/*
 * Asynchronously returns gallery picks as a list of byte arrays, given a selection count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenviVex.Services.Comman
{
    public interface IMediaService    {        Task<List<byte[]>> OpenGallery(int selectCount);
    }
}
