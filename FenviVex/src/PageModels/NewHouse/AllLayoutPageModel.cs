/*
 * Builds a grouped list of room layouts from the list passed to Init and drives an overlay that
 * shows one layout's large images. Init sorts the items by room count, groups them, and creates
 * one PageTypeGroup per count holding LayoutData rows, each with a command bound to CheckImage.
 * CheckImage fills the overlay's text properties and image list and makes it visible. CloseCommand
 * empties the list and hides the overlay again. Each property setter raises a change notification
 * only when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.Common;

namespace FenviVex.PageModels.NewHouse
{
    public class AllLayoutPageModel : BasePageModel
    {


        /// <summary>
        /// Grouped layout rows; Init replaces this collection on every call and then adds one group
        /// per room count.
        /// </summary>
        private ObservableCollection<PageTypeGroup> _layoutList;

        public ObservableCollection<PageTypeGroup> LayoutList
        {
            get => _layoutList;
            set
            {
                if (Equals(_layoutList, value))
                {
                    return;
                }

                _layoutList = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Images shown in the overlay; CheckImage swaps in a new collection, while Close clears
        /// the current one in place.
        /// </summary>
        private ObservableCollection<HouseTypeLargeImg> _currentList;

        public ObservableCollection<HouseTypeLargeImg> CurrentList
        {
            get => _currentList;
            set
            {
                if (Equals(_currentList, value))
                {
                    return;
                }

                _currentList = value;
                RaisePropertyChanged();
            }
        }

        private Command _closeCommand;
        public Command CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }

                _closeCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Source for listToDict, which appends one HouseTypeLargeImg per entry to CurrentList.
        /// </summary>
        private List<string> _imageUrls;
        public List<string> imageUrls
        {
            get => _imageUrls;
            set
            {
                if (Equals(_imageUrls, value))
                {
                    return;
                }

                _imageUrls = value;
                RaisePropertyChanged();
            }
        }
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged();
            }
        }

        private string _statu;
        public string Statu
        {
            get => _statu;
            set
            {
                if (string.Equals(_statu, value, StringComparison.Ordinal))
                {
                    return;
                }

                _statu = value;
                RaisePropertyChanged();
            }
        }

        private string _houseDetail;
        public string houseDetail
        {
            get => _houseDetail;
            set
            {
                if (string.Equals(_houseDetail, value, StringComparison.Ordinal))
                {
                    return;
                }

                _houseDetail = value;
                RaisePropertyChanged();
            }
        }

        private string _totalArea;
        public string TotalArea
        {
            get => _totalArea;
            set
            {
                if (string.Equals(_totalArea, value, StringComparison.Ordinal))
                {
                    return;
                }

                _totalArea = value;
                RaisePropertyChanged();
            }
        }

        private string _toward;
        public string Toward
        {
            get => _toward;
            set
            {
                if (string.Equals(_toward, value, StringComparison.Ordinal))
                {
                    return;
                }

                _toward = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Overlay visibility: false at construction, true from CheckImage, false again from Close.
        /// </summary>
        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Position within the overlay's image list; CheckImage resets it to 0 so each opening
        /// starts at the first image.
        /// </summary>
        private int _currentPostion;
        public int CurrentPostion
        {
            get => _currentPostion;
            set
            {
                if (_currentPostion == value)
                {
                    return;
                }

                _currentPostion = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// CurrentList starts empty rather than null, so Close can call Clear even before any image
        /// has been viewed.
        /// </summary>
        public AllLayoutPageModel()
        {
            IsVisible = false;
            CurrentList = new ObservableCollection<HouseTypeLargeImg>();
            CloseCommand = new Command(Close);
        }

        /// <summary>
        /// Clears the collection in place instead of replacing it, so a view bound to the current
        /// instance empties before the overlay hides.
        /// </summary>
        void Close(object obj)
        {
            CurrentList.Clear();
            IsVisible = false;
        }

        /// <summary>
        /// initData is expected to be a List&lt;RoomTypesItem&gt;; another type makes the cast
        /// yield null, and the LINQ call below then throws.
        /// </summary>
        public override void Init(object initData)
        {

            base.Init(initData);
            if (initData != null)
            {
                List<RoomTypesItem> list = initData as List<RoomTypesItem>;

                LayoutList = new ObservableCollection<PageTypeGroup>();
                // Sorting before grouping puts the groups in ascending room-count order; for
                // example, items with counts 3, 2, 3 produce group "2" and then group "3".
                var newlist = list.OrderBy(x => x.roomTypeNum).GroupBy(x => x.roomTypeNum).ToList();
                for (int i = 0; i < newlist.Count(); i++)
                {
                    // Only the first group gets isShow false; every later group gets true.
                    bool isShow = true;
                    if (i == 0)
                    {
                        isShow = false;
                    }
                    else
                    {
                        isShow = true;
                    }
                    PageTypeGroup typeGroup = new PageTypeGroup(newlist[i].Key.ToString(), isShow);

                    // Each group is filled by a full pass over the unsorted list, so rows within a
                    // group keep their input order, and the total work grows with the number of
                    // groups times the number of items.
                    foreach (RoomTypesItem item in list)
                    {
                        if (item.roomTypeNum == newlist[i].Key)
                        {
                            // Detail combines all fields; for example, rooms 3, living 2, bath 1,
                            // area 89 and toward "S" give "3室2厅1卫, 89㎡, S".
                            LayoutData layoutData = new LayoutData
                            {
                                Name = item.roomName + "户型",
                                Rooms = item.roomTypeNum,
                                Status = item.status,
                                Living = item.living,
                                Bath = item.bath,
                                TotalArea = item.totalArea.ToString(),
                                Toward = item.toward,
                                Detail = string.Format("{0}室{1}厅{2}卫, {3}㎡, {4}", item.roomTypeNum, item.living, item.bath, item.totalArea, item.toward),
                                imageUrls = item.imageUrls

                            };
                            // isManyLable is true only for two or more images; imageUrls must be
                            // non-null here or Count throws.
                            if (layoutData.imageUrls.Count>1)
                                layoutData.isManyLable = true;
                            else
                            {
                                layoutData.isManyLable = false;
                            }
                            // CheckImage casts its parameter to LayoutData, so the view must pass
                            // the row itself as the command parameter.
                            layoutData.CheckImageCommand = new Command(CheckImage);
                            typeGroup.Add(layoutData);
                        }
                    }
                    LayoutList.Add(typeGroup);
                }
            }

        }

        /// <summary>
        /// Appends to whatever CurrentList already holds without clearing it; new Uri throws on a
        /// string that is not an absolute URI.
        /// </summary>
        void listToDict()
        {
            foreach (string uri in imageUrls)
            {
                CurrentList.Add(new HouseTypeLargeImg { ImageUrl = new Uri(uri) });
            }

        }

        /// <summary>
        /// IsVisible and CurrentPostion are set before any parsing, so if detail is not a
        /// LayoutData or a URL fails to parse, the empty catch leaves the overlay visible with the
        /// previous text and images.
        /// </summary>
        void CheckImage(object detail)
        {
            try
            {
                IsVisible = true;
                CurrentPostion = 0;
                LayoutData data = detail as LayoutData;
                var newList = new ObservableCollection<HouseTypeLargeImg>();
                foreach (string uri in data.imageUrls)
                {
                    HouseTypeLargeImg typeLargeImg = new HouseTypeLargeImg { ImageUrl = new Uri(uri) };
                    newList.Add(typeLargeImg);
                }
                Name = data.Name;
                Statu = data.Status;
                // Only the counts go here; area and orientation are published separately. For
                // example, 3, 2, 1 gives "3室2厅1卫".
                houseDetail = string.Format("{0}室{1}厅{2}卫", data.Rooms, data.Living, data.Bath);
                // Init already turned the area into a string; here the unit is appended, so "89"
                // becomes "89㎡".
                TotalArea = data.TotalArea + "㎡";
                Toward = data.Toward;
                // The new list is assigned last, so bound views receive all the images in a single
                // property change rather than one add event per image.
                CurrentList = newList;
            }
            catch (Exception ex)
            {
            }

        }

    }
}
