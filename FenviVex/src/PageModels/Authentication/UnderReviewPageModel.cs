/*
 * Shows the two pictures already stored for the user's verification record. The constructor starts
 * an async fetch through IMeService that fills two image sources from the record's picture values.
 * When there is no network it falls back to the same placeholder files the capture page starts
 * with.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Helpers;
using FreshMvvm;
using Acr.UserDialogs;
namespace FenviVex.PageModels.Authentication
{
    public class UnderReviewPageModel : BasePageModel
    {
        #region 绑定
        private ImageSource _promptImageSource;
        private ImageSource _promptImageTwoSource;
        private IMeService _meServiceInstance;
        public ImageSource PromptImageSource
        {
            set
            {
                if (Equals(_promptImageSource, value))
                {
                    return;
                }
                _promptImageSource = value;
                RaisePropertyChanged("PromptImageSource");
            }
            get
            {
                return _promptImageSource;
            }
        }
        public ImageSource PromptImageTwoSource
        {
            set
            {
                if (Equals(_promptImageTwoSource, value))
                {
                    return;
                }
                _promptImageTwoSource = value;
                RaisePropertyChanged("PromptImageTwoSource");
            }
            get
            {
                return _promptImageTwoSource;
            }
        }
        /// <summary>
        /// Private property wrapping _meServiceInstance, set only in the constructor; its setter
        /// also raises PropertyChanged.
        /// </summary>
        private IMeService _meService
        {
            get
            {
                return _meServiceInstance;
            }
            set
            {
                if (Equals(_meServiceInstance, value))
                {
                    return;
                }
                _meServiceInstance = value;
                RaisePropertyChanged("_meService");
            }
        }
        #endregion
        public UnderReviewPageModel(IMeService meService)
        {
            _meService = meService;
            // GetSource is async void, so the constructor returns before the pictures arrive; they
            // appear later through PropertyChanged.
            GetSource();
        }
        public async void GetSource()
        {
            bool isNetwork = await CheckNetWork(true);
            if (isNetwork)
			{
				CerCateOutputDto getCerCateOutputDto = await _meService.GetCerCateOutputDto();
				if (getCerCateOutputDto != null && getCerCateOutputDto.ReturnData != null)
				{
					// Only an exact empty string is skipped, leaving that image unset; any other
					// value goes through the implicit string-to-ImageSource conversion.
					if (getCerCateOutputDto.ReturnData.PeoplePicture != "")
					{
						PromptImageSource = getCerCateOutputDto.ReturnData.PeoplePicture;
					}
					if (getCerCateOutputDto.ReturnData.CardPicture != "")
					{
						PromptImageTwoSource = getCerCateOutputDto.ReturnData.CardPicture;
					}
				}
			}
			else
			{
				// Offline, both images show the local placeholders instead of the stored pictures.
				PromptImageSource = "Portrait.png";
				PromptImageTwoSource = "Identification.png";
			}

        }
    }
}
