/*
 * Drives a guide page that shows four bundled images and offers a command that leaves it for the
 * login page. The constructor fills SourModellist with one SourModel per image file, each wrapping
 * an ImageSource built from the file name. GoLogin pushes LoginPageModel and then removes
 * GuidPageModel from navigation.
 */
using System;
using System.Collections.ObjectModel;
using FreshMvvm;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using System.ComponentModel;

namespace FenviVex.PageModels
{
    public class GuidPageModel : BasePageModel
	{
        private ObservableCollection<SourModel> _SourModellist;
        public ObservableCollection<SourModel> SourModellist {
            get
            {
                return this._SourModellist;
            }
            set
            {
                if (object.Equals(this._SourModellist, value))
                {
                    return;
                }
                this._SourModellist = value;
                this.RaisePropertyChanged("SourModellist");
            }
        }
        private Command _GoLoginCommand;
        public Command GoLoginCommand {
            get
            {
                return this._GoLoginCommand;
            }
            set
            {
                if (object.Equals(this._GoLoginCommand, value))
                {
                    return;
                }
                this._GoLoginCommand = value;
                this.RaisePropertyChanged("GoLoginCommand");
            }
        }
        
        public GuidPageModel()
        {
            this.SourModellist = new ObservableCollection<SourModel>();
            // The images are collected in a separate collection and assigned in one step, so the
            // bound property changes once with the full set.
            ObservableCollection<SourModel> tmpList =
new ObservableCollection<SourModel>() {
                    new SourModel(){ ImgSour=(ImageSource)"guidpage1.png"},
                    new SourModel(){ ImgSour=(ImageSource)"guidpage2.png"},
                    new SourModel(){ ImgSour=(ImageSource)"guidpage3.png"},
                    new SourModel(){ ImgSour=(ImageSource)"guidpage4.png"}
            };
            this.GoLoginCommand = new Command(GoLogin);
            this.SourModellist = tmpList; 
            
        }

        void GoLogin(object obj)
        {
            // Pushing first and removing second keeps a page on the navigation stack at each step.
            this.CoreMethods.PushPageModel<LoginPageModel>(true);
            this.CoreMethods.RemoveFromNavigation<GuidPageModel>(true);
        }
    }

    /// <summary>
    /// Item type for the guide list; it raises PropertyChanged for ImgSour, so a bound image
    /// updates when its source is replaced.
    /// </summary>
    public class SourModel : INotifyPropertyChanged
    {
        private ImageSource _imgSour;
        public ImageSource ImgSour {
            get
            {
                return this._imgSour;
            }
            set
            {
                if (object.Equals(this._imgSour, value))
                {
                    return;
                }
                this._imgSour = value;
                this.OnPropertyChanged("ImgSour");
            }
        }
        
        /// <summary>
        /// Keeps the subscriber delegates out of serialization of this object.
        /// </summary>
        [field: System.NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Raises the event only when there are subscribers; with none, the call does nothing.
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
