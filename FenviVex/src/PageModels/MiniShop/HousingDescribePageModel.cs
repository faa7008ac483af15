/*
 * Edit page for a listing's description. It opens with the current text taken from an IdContext
 * and hands the edited text back to the previous page. UpdateTitle writes the text into the
 * MiniShopEdit created in the constructor, tags it with id 2 and pops the page with that object as
 * return data; the title editor uses id 1 for the same object type. ReturnCommand pops without
 * returning anything.
 */
using System;
using System.Net.Cache;
using FenviVex.Models;
using FenviVex.Models.MimShopModel;
using FenviVex.Common;
using Xamarin.Forms;
using AsNum.XFControls;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class HousingDescribePageModel : BasePageModel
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
        private IdContext _id_context;
        public IdContext id_context
        {
            set
            {
                if (!Equals(_id_context, value))
                {
                    _id_context = value;
                    this.RaisePropertyChanged("id_context");
                }
            }

            get { return _id_context; }
        }
        private IMiniShopMeService _MiniShopMeService;
        public HousingDescribePageModel(IMiniShopMeService MiniShopMeService)
        {
            this._MiniShopMeService = MiniShopMeService;
            ReturnCommand = new Command(Return);
            // Gives id_context a value before Init runs; Init then replaces it with whatever the
            // cast of initData yields.
            id_context = new IdContext() as IdContext;
            Describecontext = new MiniShopEdit() as MiniShopEdit;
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
        /// <summary>
        /// initData must be an IdContext. Any other value makes id_context null, and reading its
        /// context then throws. When context is null, strValue keeps its current value.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            id_context = initData as IdContext;
            if (id_context.context != null)
            {
                strValue = id_context.context;
            }
        }
        void Return(object obj)
        {
            CoreMethods.PopPageModel(false, true);
        }

        private MiniShopEdit _Describecontext;

        public MiniShopEdit Describecontext
        {
            set
            {
                if (!Equals(_Describecontext, value))
                {
                    _Describecontext = value;
                    this.RaisePropertyChanged("Describecontext");
                }
            }

            get { return _Describecontext; }
        }
        /// <summary>
        /// Only null is rejected; an empty string passes and is returned as the description. Each
        /// call reuses the same MiniShopEdit instance and overwrites its fields.
        /// </summary>
        public void UpdateTitle(string content)
        {
            if (content != null)
            { 
                Describecontext.Describecontext = content;
                Describecontext.id = 2;
                // The edited object goes back as pop data; the two flags match those used by
                // Return.
                CoreMethods.PopPageModel(Describecontext,false, true);
               
            }
            else
            {
                CoreMethods.DisplayAlert("", "请输入描述内容", "确定");
            }
        }
    }
}
