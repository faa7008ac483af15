/*
 * Lets the user pick up to selectCount images, with a camera option, through the picker library
 * launched from MainActivity with request code 100. It then awaits a completion source stored on
 * that activity, and whoever completes it supplies the returned byte arrays.
 */
using FenviVex.Services.Comman;
using System.Threading.Tasks;
using System.Collections.Generic;
using IO.Selsatia.Picker;
using IO.Selsatia.Picker.Engine;
using Xamarin.Forms;
using System;
using Android.App;

namespace FenviVex.Droid.Services
{
    public class MediaService : IMediaService
    {
        public async Task<List<byte[]>> OpenGallery(int selectCount)
        {
            var mainActivity = Forms.Context as MainActivity;
            Picker.From(mainActivity)
                  .Count(selectCount)
                  .EnableCamera(true)
                  .SetEngine(new GlideEngine())
                  .ForResult(100);

            mainActivity.PickImageTaskCompletionSource = new TaskCompletionSource<List<byte[]>>();

            var imageDatas = await mainActivity.PickImageTaskCompletionSource.Task;

            return imageDatas;
        }
    }
}
