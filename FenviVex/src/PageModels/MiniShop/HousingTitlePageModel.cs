/*
 * Edit page for a listing's title, built like the description editor. Init copies the id and the
 * text out of the IdContext it receives. UpdateTitle stores the entered text on the MiniShopEdit
 * created in the constructor, marks it with id 1 and pops the page with that object as return
 * data. ReturnCommand wraps the parameterless Return through Command's Action overload and pops
 * without data. Unlike the description editor, id_context stays null until Init sets it.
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
    public class HousingTitlePageModel : BasePageModel
    {
        private Command _ReturnCommand;
        private IMiniShopMeService _MiniShopMeService;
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
        public HousingTitlePageModel(IMiniShopMeService MiniShopMeService)
        {
            this._MiniShopMeService = MiniShopMeService;
            ReturnCommand = new Command(Return);
            Titlecontext = new MiniShopEdit() as MiniShopEdit;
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
        /// Copy of the id carried by the incoming IdContext; it is not written into Titlecontext,
        /// which always gets id 1.
        /// </summary>
        private int _id;

        public int id
        {
            set
            {
                if (!Equals(_id, value))
                {
                    _id = value;
                    this.RaisePropertyChanged("id");
                }
            }

            get { return _id; }
        }
        /// <summary>
        /// Requires an IdContext. Any other initData leaves id_context null, and reading its id
        /// throws before strValue is touched.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            id_context = initData as IdContext;
            id = id_context.id;
            if (id_context.context != null)
            {
                strValue = id_context.context;
            }
        }
        public void Return()
        {
            CoreMethods.PopPageModel(false, true);
        }

        private MiniShopEdit _Titlecontext;

        public MiniShopEdit Titlecontext
        {
            set
            {
                if (!Equals(_Titlecontext, value))
                {
                    _Titlecontext = value;
                    this.RaisePropertyChanged("Titlecontext");
                }
            }

            get { return _Titlecontext; }
        }

        /// <summary>
        /// An empty string passes the null check and is returned as the title; only null shows the
        /// prompt and keeps the page open.
        /// </summary>
        public void UpdateTitle(string content)
        {
            if (content != null)
            {
                Titlecontext.Titlecontext = content; 
                Titlecontext.id = 1;
                CoreMethods.PopPageModel(Titlecontext, false, true);
            }
            else
            {
                CoreMethods.DisplayAlert("", "请输入标题内容", "确定");
            }
        }
    }
}
