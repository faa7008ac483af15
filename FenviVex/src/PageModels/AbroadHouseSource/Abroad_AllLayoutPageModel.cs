/*
 * Turns a List<AbroadRoomTypesItem> handed to Init into floor-plan groups keyed by room count, and
 * runs an image viewer over them. Each LayoutData gets a command bound to CheckImage, which fills
 * the viewer text properties and CurrentList from that layout and shows the viewer. CloseCommand
 * empties CurrentList and hides it again. Every property setter raises its change event only when
 * the value really changes: ordinal comparison for strings, and Equals for collections and the
 * command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenviVex.Models;
using FenviVex.Services.AbroadHouseSource;
using Xamarin.Forms;

namespace FenviVex.PageModels.AbroadHouseSource
{
    public class Abroad_AllLayoutPageModel : Common.BasePageModel
    {
        #region 字段

        private ObservableCollection<PageTypeGroup> _layoutList;
        private ObservableCollection<HouseTypeLargeImg> _currentList;
        private Command _closeCommand;
        private List<string> _imageUrls;
        private string _name;
        private string _priceStr;
        private string _houseDetail;
        private string _totalArea;
        private string _toward;

        private bool _isVisible;

        /// <summary>
        /// Index into CurrentList for the viewer; CheckImage sets it back to 0 each time a layout
        /// is opened.
        /// </summary>
        private int _currentPostion ;
        #endregion

        public ObservableCollection<PageTypeGroup> LayoutList
        {
            get { return _layoutList; }
            set
            {
                // For collections Equals is reference equality, so adding items to the same
                // instance raises nothing here; the collection's own change events cover that.
                if (Equals(_layoutList, value))
                {
                    return;
                }
                _layoutList = value;
                RaisePropertyChanged("LayoutList");
            }
        }
        public ObservableCollection<HouseTypeLargeImg> CurrentList
        {
            get { return _currentList; }
            set
            {
                if (Equals(_currentList, value))
                {
                    return;
                }
                _currentList = value;
                RaisePropertyChanged("CurrentList");
            }
        }
        public Command CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value;
                RaisePropertyChanged("CloseCommand");
            }
        }
        public List<string> imageUrls
        {
            get { return _imageUrls; }
            set
            {
                if (Equals(_imageUrls, value))
                {
                    return;
                }
                _imageUrls = value;
                RaisePropertyChanged("imageUrls");
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                // Ordinal comparison treats two nulls as equal, so assigning null twice raises the
                // event once.
                if (string.Equals(_name, value, StringComparison.Ordinal))
                {
                    return;
                }
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        public string PriceStr
        {
            get { return _priceStr; }
            set
            {
                if (string.Equals(_priceStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                _priceStr = value;
                RaisePropertyChanged("PriceStr");
            }
        }
        public string houseDetail
        {
            get { return _houseDetail; }
            set
            {
                if (string.Equals(_houseDetail, value, StringComparison.Ordinal))
                {
                    return;
                }
                _houseDetail = value;
                RaisePropertyChanged("houseDetail");
            }
        }
        public string TotalArea
        {
            get { return _totalArea; }
            set
            {
                if (string.Equals(_totalArea, value, StringComparison.Ordinal))
                {
                    return;
                }
                _totalArea = value;
                RaisePropertyChanged("TotalArea");
            }
        }
        public string Toward
        {
            get { return _toward; }
            set
            {
                if (string.Equals(_toward, value, StringComparison.Ordinal))
                {
                    return;
                }
                _toward = value;
                RaisePropertyChanged("Toward");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                {
                    return;
                }
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }
        public int CurrentPostion
        {
            get { return _currentPostion; }
            set
            {
                if (_currentPostion == value)
                {
                    return;
                }
                _currentPostion = value;
                RaisePropertyChanged("CurrentPostion");
            }
        }
        public Abroad_AllLayoutPageModel()
        {
            // The viewer starts hidden with an empty collection, so bindings have a list before
            // any image is tapped.
            IsVisible = false;
            CurrentList = new ObservableCollection<HouseTypeLargeImg>();
            CloseCommand = new Command(Close);
        }
        private void Close(object obj)
        {
            // Clears the existing collection in place; the next CheckImage replaces the instance
            // anyway.
            CurrentList.Clear();
            IsVisible = false;
        }
        public override void Init(object initData)
        {
            base.Init(initData);
            // With null initData, LayoutList stays unset. Otherwise Init needs a
            // List<AbroadRoomTypesItem>, since the as-cast result is queried directly.
            if (initData == null)
            {
                return;
            }
            var roomTypes = initData as List<AbroadRoomTypesItem>;

            LayoutList = new ObservableCollection<PageTypeGroup>();

            // Sorting before grouping keeps the groups in ascending room count. For example, items
            // with counts 3, 1, 3 give group 1 then group 3.
            var list = roomTypes.OrderBy(x => x.roomTypeNum).GroupBy(x => x.roomTypeNum).ToList();
            for (var i = 0; i < list.Count(); i++)
            {
                var flag = true;
                // The flag is false for the first group only and true for every later one.
                if (i == 0)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                var newPageTypeGroup = new PageTypeGroup(list[i].Key.ToString(), flag);
                // Each group rescans the full input rather than the grouped items. Within a group,
                // layouts therefore keep their original input order, at a cost of groups × items
                // checks.
                foreach (var roomType in roomTypes)
                {
                    if (roomType.roomTypeNum == list[i].Key)
                    {

                        // A null totalPrice gives the placeholder text; otherwise a price of 120
                        // becomes "¥120万元". Detail joins rooms, baths, area and orientation; for
                        // example 3, 2, 98.5 and "S" give "3室2卫, 98.5㎡, S".
                        var newLayoutData = new LayoutData() {
                            Name = roomType.roomName + "户型",
                            Rooms = roomType.roomTypeNum,
                            PriceStr = (roomType.totalPrice == null ? ("暂无价格") : "¥"+roomType.totalPrice + "万元"),
                            Bath = roomType.bath.ToString(),
                            TotalArea = roomType.totalArea.ToString(),
                            Toward = roomType.toward,
                            Detail = string.Format("{0}室{1}卫, {2}㎡, {3}", roomType.roomTypeNum, roomType.bath, roomType.totalArea, roomType.toward),
                            imageUrls = roomType.imageUrls
                        };

                        // isManyLable is true only with two or more images. imageUrls must not be
                        // null here, because Count is read directly.
                        if (newLayoutData.imageUrls.Count > 1)
                        {
                            newLayoutData.isManyLable = true;
                        }
                        else
                        {
                            newLayoutData.isManyLable = false;
                        }
                        // CheckImage casts its parameter to LayoutData, so the binding must pass
                        // this layout as the command parameter.
                        newLayoutData.CheckImageCommand = new Command(CheckImage);
                        newPageTypeGroup.Add(newLayoutData);
                    }

                }
                LayoutList.Add(newPageTypeGroup);
            }

        }
        private void listToDict()
        {
            foreach (var url in imageUrls)
            {
                CurrentList.Add(new HouseTypeLargeImg() {
                    ImageUrl = new Uri(url)
                });
            }
        }

        private void CheckImage(object detail)
        {
            try
            {
                // The viewer is shown and its position reset before the URLs are parsed. If new
                // Uri throws on a malformed URL, or the parameter is not a LayoutData, control
                // jumps to the catch with the viewer already visible and CurrentList unchanged.
                IsVisible = true;
                CurrentPostion = 0;
                var t = detail as LayoutData;
                var newList = new ObservableCollection<HouseTypeLargeImg>();
                foreach (var url in t.imageUrls)
                {
                    var largeImg = new HouseTypeLargeImg {
                        ImageUrl = new Uri(url)
                    };
                    newList.Add(largeImg);
                }
                Name = t.Name;
                PriceStr = t.PriceStr;
                // Only rooms and baths go into houseDetail, since area and orientation have their
                // own properties. For example, Rooms 3 and Bath "2" give "3室2卫".
                houseDetail = string.Format("{0}室{1}卫", t.Rooms, t.Bath);
                // Appends the unit to the stored area text, so "98.5" becomes "98.5㎡".
                TotalArea = t.TotalArea + "㎡";
                Toward = t.Toward;
                // The whole collection is swapped in last, raising a single CurrentList change
                // instead of one event per image.
                CurrentList = newList;
            }
            catch (Exception e)
            {
            }
        }

    }
}
