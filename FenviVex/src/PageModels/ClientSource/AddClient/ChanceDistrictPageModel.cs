/*
 * Lets the user pick districts and, inside them, areas, with no more than six areas in total, and
 * hands the picks back when the page closes. Init fills DistrictList from the ClientModel it
 * receives. DistrictSelected then fills AreaList for the tapped district and records it in
 * _districtId, and AreaSelected toggles areas for that district. Every pick is kept in
 * ReturnData.DistricAndArea, one entry per visited district. SaveCommand returns that object to
 * the previous page model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenviVex.Common;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using FenviVex.Models.ClientSource.AddClient;

namespace FenviVex.PageModels.ClientSource.AddClient
{
    public class ChanceDistrictPageModel : BasePageModel
    {
        #region 属性
        private ObservableCollection<DistrictItem> _districtList;
        public ObservableCollection<DistrictItem> DistrictList
        {
            get { return _districtList; }
            set
            {
                // Assigning the same instance again returns early, so no PropertyChanged
                // notification is raised for it.
                if (Equals(_districtList, value))
                {
                    return;
                }
                _districtList = value;
                RaisePropertyChanged("DistrictList");
            }
        }

        private ObservableCollection<AreaListItem> _areaList;

        public ObservableCollection<AreaListItem> AreaList
        {
            get { return _areaList; }
            set
            {
                if (Equals(_areaList, value))
                {
                    return;
                }
                _areaList = value;
                RaisePropertyChanged("AreaList");
            }
        }

        private ClientModel _clientModel;

        private int _districtId;

        private Command _saveCommand;

        public Command SaveCommand
        {
            get { return _saveCommand; }
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }
                _saveCommand = value;
                RaisePropertyChanged("SaveCommand");
            }
        }

        private ReturnData _returnData;

        public ReturnData ReturnData
        {
            get { return _returnData; }
            set
            {
                if (Equals(_returnData, value))
                {
                    return;
                }
                _returnData = value;
                RaisePropertyChanged("ReturnData");
            }
        }

        private string _leftText;

        public string LeftText
        {
            get { return _leftText; }
            set
            {
                // Ordinal comparison means only an exact string change raises PropertyChanged.
                if (string.Equals(_leftText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _leftText = value;
                RaisePropertyChanged("LeftText");
            }
        }

        private string _rightText;
        public string RightText
        {
            get { return _rightText; }
            set
            {
                if (string.Equals(_rightText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _rightText = value;
                RaisePropertyChanged("RightText");
            }
        }

        #endregion

        public ChanceDistrictPageModel()
        {
            // Shows a zero area count until a district is chosen and DistrictSelected rewrites it.
            RightText = "片区(0)";
            DistrictList = new ObservableCollection<DistrictItem>();
            AreaList = new ObservableCollection<AreaListItem>();
            ReturnData = new ReturnData();
            // The list must exist before either selection handler runs, because both query it
            // without a null check.
            ReturnData.DistricAndArea = new List<DistricAndArea>();
            // Saving only closes the page, because the selections are already gathered in
            // ReturnData as the user taps.
            SaveCommand = new Command(Close);
        }

        public void Close()
        {
            // Passes ReturnData back to the page model that pushed this one.
            CoreMethods.PopPageModel(ReturnData, false, true);
        }

        public void DistrictSelected(object item)
        {
            try
            {
                if (item != null)
                {
                    DistrictItem newItem = item as DistrictItem;
                    newItem.IsSelected = true;

                    // Splits the visited districts into those that have at least one chosen area
                    // and those that have none.
                    var ids = ReturnData.DistricAndArea.Where(x => x.AreaItem.Count > 0).Select(x => (x.DistrictID)).ToList();
                    var idNo = ReturnData.DistricAndArea.Where(x => x.AreaItem.Count == 0).Select(x => (x.DistrictID)).ToList();
                    // Clears the highlight from visited districts with no chosen areas, except the
                    // one just tapped. The highlighted districts are then the ones with picks plus
                    // the current one.
                    foreach (var l in DistrictList.Where(x => idNo.Contains(x.DistrictID)))
                    {
                        if (l.DistrictID != newItem.DistrictID)
                        {
                            l.IsSelected = false;
                        }
                    }
                    foreach (var l in DistrictList.Where(x => ids.Contains(x.DistrictID)))
                    {
                        l.IsSelected = true;
                    }

                    // AreaList is emptied and rebuilt for the tapped district, and every area
                    // starts unchecked.
                    AreaList.Clear();
                    // If no dictionary entry has this district ID, FirstOrDefault returns null and
                    // the next access throws. The empty catch below swallows that, and AreaList
                    // stays cleared.
                    var commuIndexNodeItems = _clientModel.ClientDictionary.area.Where(x => x.districtID == newItem.DistrictID).FirstOrDefault().commuIndexNode;
                    foreach (var item1 in commuIndexNodeItems)
                    {
                        AreaList.Add(new AreaListItem
                        {
                            AreaName = item1.areaName,
                            AreaID = item1.areaID,
                            IsSelected = false,
                        });
                    }

                    // For example, a district with 4 areas shows "片区(4)".
                    RightText = string.Format("片区({0})", AreaList.Count);

                    // Marks which district AreaSelected adds picks to or removes them from.
                    _districtId = newItem.DistrictID;

                    // Makes sure the tapped district has an entry in ReturnData. The entry is
                    // created with an empty area list on the first visit.
                    if (ReturnData.DistricAndArea.Count == 0)
                    {
                        var model = new DistricAndArea
                        {
                            DistrictID = newItem.DistrictID,
                            DistrictName = newItem.DistrictName,
                            AreaItem = new List<AreaListItem>()
                        };
                        ReturnData.DistricAndArea.Add(model);
                    }
                    else
                    {
                        var t = ReturnData.DistricAndArea.Any(x => x.DistrictID == _districtId);
                        if (!t)
                        {
                            var model = new DistricAndArea
                            {
                                DistrictID = newItem.DistrictID,
                                DistrictName = newItem.DistrictName,
                                AreaItem = new List<AreaListItem>()
                            };
                            ReturnData.DistricAndArea.Add(model);
                        }
                        else
                        {
                            // On a repeat visit, re-checks the areas saved earlier for this
                            // district, matching them by AreaID against the fresh AreaList items.
                            var narea = ReturnData.DistricAndArea.Where(x => x.DistrictID == _districtId).FirstOrDefault().AreaItem;
                            foreach (var item1 in narea)
                            {
                                for (int i = 0; i < AreaList.Count; i++)
                                {
                                    if (item1.AreaID == AreaList[i].AreaID)
                                    {
                                        AreaList[i].IsSelected = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Expects the ClientModel whose dictionary supplies the districts and their areas. A null
        /// initData leaves both lists empty.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                _clientModel = initData as ClientModel;
                // When the dictionary has no area data, DistrictList stays empty and LeftText
                // reads "行政区(0)".
                if (_clientModel.ClientDictionary.area != null)
                {
                    foreach (var item in _clientModel.ClientDictionary.area)
                    {
                        DistrictList.Add(new DistrictItem
                        {
                            DistrictName = item.districtName,
                            DistrictID = item.districtID,
                            IsSelected = false
                        });
                    }
                }
                LeftText = string.Format("行政区({0})", DistrictList.Count);
            }
        }

        /// <summary>
        /// 选择片区
        /// </summary>
        /// <param name="item"></param>
        public void AreaSelected(object item)
        {
            if (item != null)
            {
                AreaListItem newItem = item as AreaListItem;
                // Counts the chosen areas across all districts, because the six-area limit is
                // global and not per district.
                int num = 0;
                for (int i = 0; i < ReturnData.DistricAndArea.Count; i++)
                {
                    num += ReturnData.DistricAndArea[i].AreaItem.Count;
                }
                // A new area is refused once six are chosen. Tapping an area that is already
                // chosen still falls through, so it can be unchecked: with num at 6 and IsSelected
                // true, it toggles off.
                if (num >= 6 && !newItem.IsSelected)
                {
                    CoreMethods.DisplayAlert("", "片区最多可选择6个", "确认");
                    return;
                }
                else if (num <= 6)
                {
                    // The item's check state is flipped first, and the saved list is then brought
                    // in line with it.
                    newItem.IsSelected = !newItem.IsSelected;
                    // The entry for the district currently shown, created earlier by
                    // DistrictSelected.
                    var newAreaItem = ReturnData.DistricAndArea.Where(X => X.DistrictID == _districtId).FirstOrDefault();
                    if (newItem.IsSelected)
                    {
                        if (newAreaItem != null)
                        {
                            // Guards against storing the same area twice in this district's list.
                            var ar = newAreaItem.AreaItem.Any(x => x.AreaID == newItem.AreaID);
                            if (!ar)
                            {
                                // A new AreaListItem is stored rather than the displayed one, so
                                // rebuilding AreaList does not change the saved selection.
                                newAreaItem.AreaItem.Add(new AreaListItem
                                {
                                    AreaID = newItem.AreaID,
                                    AreaName = newItem.AreaName
                                });
                            }
                        }
                    }
                    else
                    {
                        // Finds the stored copy by AreaID, because the displayed item is a
                        // different instance from the stored one.
                        var areaItem = newAreaItem.AreaItem.Where(x => x.AreaID == newItem.AreaID).FirstOrDefault();
                        newAreaItem.AreaItem.Remove(areaItem);
                    }
                }
            }
        }
    }
}
