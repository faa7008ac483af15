/*
 * Bindable state for one image category on an upload screen, plus a small record type for images
 * that are already uploaded. Every setter of UpLoadImageModel compares the new value with the
 * stored one and returns early when they match. Otherwise it stores the value and raises
 * PropertyChanged with the property's name, so bound views refresh only on real changes.
 * TitleDisplay has no field of its own: it is computed from Title and ImageCount, so both of those
 * setters also raise it. UpLoadImageListItem is the element type of AlreadyUploadImgList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FenviVex.Models.HouseSourceModel
{
    public class UpLoadImageModel : INotifyPropertyChanged
    {
        private ObservableCollection<ImageData> _imagelist;
        /// <summary>
        /// 图片列表
        /// </summary>
        public ObservableCollection<ImageData> ImageList
        {
            get
            { return _imagelist; }
            set
            {
                // object.Equals compares the collections by reference. Assigning a different
                // collection with the same images still raises the event. Adding or removing
                // images inside the current collection does not raise ImageList, so listeners must
                // watch the collection's own change events.
                if (Equals(_imagelist, value))
                {
                    return;
                }
                _imagelist = value;
                OnPropertyChanged("ImageList");
            }
        }

        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            { return _title; }
            set
            {
                // string.Equals is ordinal and accepts null, so null and an empty string count as
                // different and switching between them still raises the event.
                if (string.Equals(_title, value))
                {
                    return;
                }
                _title = value;
                // TitleDisplay is raised too because its text is built from Title; without it a
                // bound label would keep showing the old title.
                OnPropertyChanged("TitleDisplay");
                OnPropertyChanged("Title");
            }
        }

        private int _houseid;
        /// <summary>
        /// 房源ID
        /// </summary>
        public int HouseID
        {
            get { return _houseid; }
            set
            {
                if (_houseid == value)
                {
                    return;
                }
                _houseid = value;
                OnPropertyChanged("HouseID");
            }
        }

        private int? _key;
        /// <summary>
        /// 对应选择了哪一项图片类型
        /// </summary>
        public int? Key
        {
            get { return _key; }
            set
            {
                // Both nullable ints are boxed into object.Equals, so null equals null, but null
                // and 0 differ and setting 0 over null raises the event.
                if (int.Equals(_key, value))
                {
                    return;
                }
                _key = value;
                OnPropertyChanged("Key");
            }
        }

        private int _currentNumber;
        /// <summary>
        /// 当前需要上传的类型
        /// </summary>
        public int CurrentNumber
        {
            get { return _currentNumber; }
            set
            {
                if (_currentNumber == value)
                    return;
                _currentNumber = value;
                OnPropertyChanged("CurrentNumber");
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TitleDisplay
        {
            // Appends the count in parentheses only when it is positive. For example, Title "A"
            // with ImageCount 3 gives "A(3)", while an ImageCount of 0 or below gives just "A".
            get
            {
                if (ImageCount > 0)
                    return string.Format("{0}({1})", Title, ImageCount);
                else
                    return Title;
            }
        }

        private int _index;
        /// <summary>
        /// 下标
        /// </summary>
        public int Index
        {
            get { return _index; }
            set
            {
                if (_index == value)
                    return;
                _index = value;

                OnPropertyChanged("Index");
            }
        }

        private int _imagecount;
        /// <summary>
        /// 照片数量
        /// </summary>
        public int ImageCount
        {
            get { return _imagecount; }
            set
            {
                if (_imagecount == value)
                    return;
                _imagecount = value;
                OnPropertyChanged("TitleDisplay");
                OnPropertyChanged("ImageCount");
            }
        }

        private int _type;
        /// <summary>
        /// 图片类型
        /// </summary>
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                    return;
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private int certificate_type =0;
        /// <summary>
        /// 证件类型
        /// </summary>
        public int CertificateType
        {
            get { return certificate_type; }
            set
            {
                if (certificate_type == value)
                    return;
                certificate_type = value;

                OnPropertyChanged("CertificateType");
            }
        }

        private int selectmaxcount =0;
        /// <summary>
        /// 最大上传数
        /// </summary>
        public int SelectMaxCount
        {
            get { return selectmaxcount; }
            set
            {
                if (selectmaxcount == value)
                    return;
                selectmaxcount = value;
                OnPropertyChanged("SelectMaxCount");
            }
        }


        /// <summary>
        /// A plain List, so adding items raises nothing; only assigning a different list instance
        /// notifies, and the same holds for DeletedImgList.
        /// </summary>
        private List<UpLoadImageListItem> _alreadyuploadimglist;
        /// <summary>
        /// 已上传图片，用于判断是否有重复上传
        /// </summary>
        public List<UpLoadImageListItem> AlreadyUploadImgList
        {
            get
            { return _alreadyuploadimglist; }
            set
            {
                if (Equals(_alreadyuploadimglist, value))
                {
                    return;
                }
                _alreadyuploadimglist = value;
                OnPropertyChanged("AlreadyUploadImgList");
            }
        }

        private List<ImageData> _deletedimglist;
        /// <summary>
        /// 删除的图片列表，如果有需要删除的图片的话
        /// </summary>
        public List<ImageData> DeletedImgList
        {
            get
            { return _deletedimglist; }
            set
            {
                if (Equals(_deletedimglist, value))
                {
                    return;
                }
                _deletedimglist = value;
                OnPropertyChanged("DeletedImgList");
            }
        }

        private bool? _isDelete;
        /// <summary>
        /// 是否删除图片
        /// </summary>
        public bool? IsDelete
        {
            get
            { return _isDelete; }
            set
            {
                // null, false and true are three distinct states here; changing null to false
                // raises the event.
                if (bool.Equals(_isDelete, value))
                {
                    return;
                }
                _isDelete = value;
                OnPropertyChanged("IsDelete");
            }
        }

        private string imageClass;
        /// <summary>
        /// 图片类型
        /// </summary>
        public string ImageClass
        {
            get
            { return imageClass; }
            set
            {
                if (string.Equals(imageClass, value))
                {
                    return;
                }
                imageClass = value;
                OnPropertyChanged("ImageClass");
            }
        }

        private string imageName;
        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImageName
        {
            get
            { return imageName; }
            set
            {
                if (string.Equals(imageName, value))
                {
                    return;
                }
                imageName = value;
                OnPropertyChanged("ImageName");
            }
        }

        /// <summary>
        /// The attribute targets the event's backing field, so subscribers are left out when the
        /// object is serialized with a formatter that honours NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so outside code and subclasses can raise notifications. The name is
        /// a plain string, so a misspelt name still compiles but bindings will not match it.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {

            // The handler is copied to a local first, so a subscriber that removes itself between
            // the null check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }


    /// <summary>
    /// Has no change notification, so edits to its properties are not seen by bindings.
    /// </summary>
    public class UpLoadImageListItem   
    {
        public int Index { get; set; }

        public string ImageUrl { get; set; }

        public string ImageID { get; set; }
    }


}
