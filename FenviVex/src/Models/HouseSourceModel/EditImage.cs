/*
 * Binds one image tile in an editable image list: its position, a type string, the image itself, a
 * delete icon, whether that icon shows and the command to run on delete. Setters return early when
 * the value is unchanged and otherwise raise PropertyChanged with the property's own name, so a
 * view refreshes only what actually changed.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    public class EditImage : INotifyPropertyChanged
    {
        int index;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                if (index == value)
                    return;

                index = value;
                OnPropertyChanged("Index");
            }
        }

        string type;
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                if (string.Equals(type, value, StringComparison.Ordinal))
                    return;

                type = value;
                OnPropertyChanged("Type");
            }
        }

        ImageSource image;
        public ImageSource Image
        {
            get
            {
                return image;
            }
            set
            {
                // The static object.Equals treats two nulls as equal and a single null as unequal
                // before comparing the instances.
                if (Equals(image, value))
                    return;

                image = value;
                OnPropertyChanged("Image");
            }
        }

        public ImageSource DeleteImage
        {
            get
            {
                // A new file-based source is built on every read, and there is no setter, so this
                // property never raises a change.
                return ImageSource.FromFile("deleteImage.png");
            }
        }

        bool deleteIsVisible;
        public bool DeleteIsVisible
        {
            get
            {
                return deleteIsVisible;
            }
            set
            {
                if (deleteIsVisible == value)
                    return;
                deleteIsVisible = value;
                OnPropertyChanged("DeleteIsVisible");
            }
        }

        Command delete;
        public Command Delete
        {
            get
            {
                return delete;
            }
            set
            {
                // The command is supplied from outside; setting the same instance again does not
                // notify.
                if (Equals(delete, value))
                    return;

                delete = value;
                OnPropertyChanged("Delete");
            }
        }
  
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
