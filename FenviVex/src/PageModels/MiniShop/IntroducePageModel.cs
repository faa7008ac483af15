/*
 * Edit page for the shop's own description; unlike the housing editors, it saves the text through
 * the service before returning. Init shows initData converted to a string. UpdateDescription
 * checks the network, sends the text wrapped in an UpdateInfoContent, and pops with a
 * MiniShopReturn carrying the text in Note only when the service reports success.
 */
using FenviVex.Models.MimShopModel;
using FenviVex.Services.MiniShop;
using System;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class IntroducePageModel : BasePageModel
    {
        private Command _ReturnCommand;

        public Command ReturnCommand
        {
            set
            {
                if (!Equals(_ReturnCommand, value))
                {
                    _ReturnCommand = value;
                    this.RaisePropertyChanged("ReturnCommand");
                }
            }

            get { return _ReturnCommand; }
        }
        private IMiniShopMeService _MiniShopMeService;
        public IntroducePageModel(IMiniShopMeService MiniShopMeService)
        {
            this._MiniShopMeService = MiniShopMeService;
        }

        private string _strValue;

        public string strValue
        {
            set
            {
                if (!string.Equals(_strValue, value, StringComparison.Ordinal))
                {
                    _strValue = value;
                    this.RaisePropertyChanged("strValue");
                }
            }

            get { return _strValue; }
        }
        public override void Init(object initData)
        {
            base.Init(initData);
            // Convert.ToString turns a null initData into an empty string, so the editor starts
            // blank rather than null.
            strValue = System.Convert.ToString(initData);
        }
        /// <summary>
        /// Because this is async void, callers cannot await it; its result appears only as
        /// navigation or an alert. When CheckNetWork returns false, the method ends with no further
        /// action here.
        /// </summary>
        public async void UpdateDescription(string content)
        {
            bool hasNetwork = await base.CheckNetWork(true);
            if (hasNetwork)
            {
                if (content != null)
                {
                    UpdateInfoContent Conten = new UpdateInfoContent();
                    Conten.description = content;
                    // The request carries only the description; no other shop field is sent.
                    var res = await _MiniShopMeService.UpdateInfo(Conten);
                    if (res.isUpdateInfo == true)
                    {
                        MiniShopReturn memshop = new MiniShopReturn();
                        memshop.Note = content;
                        CoreMethods.PopPageModel(memshop, false, true);
                    }
                    else
                    {
                        // On failure, the service's ErrorMessage is shown and the page stays open
                        // with the entered text.
                        CoreMethods.DisplayAlert("", res.ErrorMessage, "确定");
                    }
                }
                else
                {
                    CoreMethods.DisplayAlert("", "请输入标题内容", "确定");
                }
            }
        }
    }
}
