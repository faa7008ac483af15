/*
 * Sets up a house-listing page model that switches between second-hand and rental listings, and
 * runs their filters, sorting, refresh and navigation. The constructor builds the sort options,
 * the four filter tab headers and empty result collections, binds each command to its handler, and
 * calls SecondFilterMore and RentalFilterMore to create every nested "more" filter list. Reset
 * later clears the selection flags in those lists, choosing the set from the current mode, the
 * realty type and the use type held in _secondFilter or _rentalFilter. Each time the view appears,
 * both listings reload from the first page through the async refresh methods.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services;
using System.Collections.ObjectModel;
using FenviVex.Models;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Plugin.Connectivity;
using FenviVex.Models.HouseSourceModel;
using FFImageLoading.Forms;


namespace FenviVex.PageModels.HouseSource
{
	public partial class HouseSourcePageModel : BasePageModel
	{
		/// <summary>
		/// Assignment order matters here: the "more" filter containers are built before any command
		/// can call Reset on them, and RentalHouseVisible is set before FilterList reads it to pick
		/// the third tab's title.
		/// </summary>
		public HouseSourcePageModel (IHouseSourceService houseSourceService)
		{
            //初始化页面排序条件筛选数据
            SortList = new ObservableCollection<MoreFilter>
            {
                new MoreFilter { Title = "默认排序", Key = null,SortFlag=true},
                new MoreFilter { Title = "总价由高到低", Key = "SalePrice",SortFlag=true },
                new MoreFilter { Title = "总价由低到高", Key = "SalePrice" ,SortFlag=false},
                new MoreFilter { Title = "面积由大到小", Key = "ConstructionArea" ,SortFlag=true},
                new MoreFilter { Title = "有图优先", Key = "IsHavingImage" ,SortFlag=true},
            };


            //刷新Data
            SecondRefresh = false;
            // Both refresh flags start false and are switched to true by SecondHouseRefresh and
            // RentalHouseRefresh just before they load.
            RentalHouseRefresh = false;

            SendDataToSeachModel = new SenderDataToSearchPGModel();

            ChooseHouseTypeNum = 1;

            TipVisible = false;
            // Clears the "more" tag selections for whichever mode and realty type is current.
            ResetCommand = new Command(Reset);
            // Also sets SecondMoreFilterVisible true and RentalMoreFilterVisible false, so the
            // second-hand "more" panel is the one shown at first.
            SecondFilterMore();
            RentalFilterMore();
			// Price unit for second-hand totals, in units of ten thousand per property, to match
			// the initial second-hand mode.
			Unit = "万/套";
            HouseFilterList=new ObservableCollection<PivotItemModel>();

            BusinessFilterList=new ObservableCollection<PivotItemModel>();

            PriceFilterList=new ObservableCollection<PivotItemModel>();
            AreaFilterList=new ObservableCollection<PivotItemModel>();
			// Keeps the injected service for the rest of the class to use.
			_houseServices = houseSourceService;
			RentalCommand = new Command (RentalRefresh);
			SecondCommand = new Command (SecondHouseRefresh);
            CustomePriceCommand = new Command(CustomePriceFilter);
            AddNewHouseCommand = new Command(AddHouse);

            // The page opens in second-hand mode, with the rental list hidden.
            SecondHandVisible = true;
            RentalHouseVisible = false;

            RentalHouseLabelColor = Color.White;
            // The active mode label uses the same orange as the selected filter tab below, and the
            // inactive label stays white.
            SecondLabelColor = Color.FromHex("#ffa509");

            // Both result lists start empty and are filled by the refresh loads started in
            // ViewIsAppearing.
            SecondHandHouseList = new ObservableCollection<SecondHandHouse> ();
            RentalHouseList=new ObservableCollection<SecondHandHouse>();
            FilterList=new ObservableCollection<PivotItemModel>();
            MoreFilterVisible = false;


            OKCommand = new Command(MoreTagFilter);

            SecondHandCommand=new Command(SecondHandChoose);
            RentalHouseCommand = new Command(RentalChoose);
            GoSearchCommand = new Command(GoSearchCommandFunc);

            // Filter tabs take indexes 0 to 3 in display order. Only this first tab starts
            // selected, with the selected image and the accent color.
            FilterList.Add(new PivotItemModel
            {
                Title = "住宅",
                Index = 0,
                SelectedImage = "selected.png",
                SelectedColor = Color.FromHex("#ffa509"),
            });

            FilterList.Add(new PivotItemModel
            {
                Title = "商圈",
                Index = 1,
                SelectedImage = "unselected.png",
            });

            // RentalHouseVisible was set to false just above, so at construction the third tab
            // gets the total-price title instead of the rent-price title.
            if (RentalHouseVisible)
            {
                FilterList.Add(new PivotItemModel
                {
                    Title = "租价",
                    Index = 2,
                    SelectedImage = "unselected.png",
                });
            }
            else
            {
                FilterList.Add(new PivotItemModel
                {
                    Title = "总价",
                    Index = 2,
                    SelectedImage = "unselected.png",
                });
            }

            // The last tab opens the "more" filter panel, whose options live in SecondMore or
            // RentalMore.
            FilterList.Add(new PivotItemModel
            {
                Title = "更多",
                Index = 3,
                SelectedImage = "unselected.png",
            });



		}
		 

		/// <summary>
		/// 重置更多筛选数据
		/// </summary>
		/// <param name="obj"></param>
		private void Reset(object obj)
		{
			// Any exception is caught and ignored, for example a null _secondFilter or a UseType
			// with no value when .Value is read. Lists cleared before the throw stay cleared, and
			// the remaining lists keep their selections.
			try
			{
                // RentalHouseVisible false means second-hand mode, so the SecondMore lists are
                // cleared. Otherwise the RentalMore lists are cleared.
                if (!RentalHouseVisible)//二手房
				{
					// RealtyType 1201, 1202 and 1203 pick the residential, shop and office option
					// sets. Any other value clears nothing.
					if (_secondFilter.RealtyType == 1201)//住宅
					{
						// UseType 0 picks ZZFilter and any other value falls to BSFilter. For
						// example, UseType 2 clears the BSFilter lists.
						switch (_secondFilter.UseType.Value)
						{
							case 0:
                                // Only the IsSelected flags are reset. The options themselves stay
                                // in the lists so the user can pick them again.
                                foreach (var item in SecondMore.ZZFilter.TagList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in SecondMore.ZZFilter.AreaList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in SecondMore.ZZFilter.BuildTypeList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.ZZFilter.HXList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.ZZFilter.CQList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.ZZFilter.TowardList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.ZZFilter.DecorationsList)
								{
									item.IsSelected = false;
								}
								break;
							default:
                                foreach (var item in SecondMore.BSFilter.TagList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in SecondMore.BSFilter.AreaList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in SecondMore.BSFilter.BuildTypeList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.BSFilter.HXList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.BSFilter.CQList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.BSFilter.TowardList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in SecondMore.BSFilter.DecorationsList)
								{
									item.IsSelected = false;
								}
								break;
						}
					}
					else if (_secondFilter.RealtyType == 1202)//商铺
					{
                        // Shop filters have their own five lists and no house-type or tag lists.
                        foreach (var item in SecondMore.SPFilter.ShopLocationList)
						{
							item.IsSelected = false;
						}


                        foreach (var item in SecondMore.SPFilter.TradeList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in SecondMore.SPFilter.SituationList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in SecondMore.SPFilter.AreaList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in SecondMore.SPFilter.TowardList)
						{
							item.IsSelected = false;
						}
					}
					else if (_secondFilter.RealtyType == 1203)//写字楼
					{
                        // Office filters clear four lists: air conditioning, office type,
                        // situation and area.
                        foreach (var item in SecondMore.WritingFilter.AirList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in SecondMore.WritingFilter.OfficeTypeList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in SecondMore.WritingFilter.SituationList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in SecondMore.WritingFilter.AreaList)
						{
							item.IsSelected = false;
						}
					}
				}
				else//租房
				{
					// Mirrors the second-hand branch with the RentalMore lists and the same realty
					// type codes.
					if (_rentalFilter.RealtyType == 1201)//住宅
					{
						switch (_rentalFilter.UseType.Value)
						{
							case 0:
                                // The rental residential set has five lists, with no build-type or
                                // CQ list.
                                foreach (var item in RentalMore.ZZFilter.TagList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in RentalMore.ZZFilter.AreaList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in RentalMore.ZZFilter.HXList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in RentalMore.ZZFilter.TowardList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in RentalMore.ZZFilter.DecorationsList)
								{
									item.IsSelected = false;
								}
								break;
							default:
                                // The rental BSFilter set clears six lists, one fewer than its
                                // second-hand counterpart because it has no CQ list.
                                foreach (var item in RentalMore.BSFilter.TagList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in RentalMore.BSFilter.AreaList)
								{
									item.IsSelected = false;
								}

                                foreach (var item in RentalMore.BSFilter.BuildTypeList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in RentalMore.BSFilter.HXList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in RentalMore.BSFilter.TowardList)
								{
									item.IsSelected = false;
								}
                                foreach (var item in RentalMore.BSFilter.DecorationsList)
								{
									item.IsSelected = false;
								}
								break;
						}
					}
					else if (_rentalFilter.RealtyType == 1202)//商铺
					{
                        foreach (var item in RentalMore.SPFilter.ShopLocationList)
						{
							item.IsSelected = false;
						}


                        foreach (var item in RentalMore.SPFilter.TradeList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in RentalMore.SPFilter.SituationList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in RentalMore.SPFilter.AreaList)
						{
							item.IsSelected = false;
						}

                        foreach (var item in RentalMore.SPFilter.TowardList)
						{
							item.IsSelected = false;
						}
					}
					else if (_rentalFilter.RealtyType == 1203)//写字楼
					{
                        foreach (var item in RentalMore.WritingFilter.AirList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in RentalMore.WritingFilter.OfficeTypeList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in RentalMore.WritingFilter.SituationList)
						{
							item.IsSelected = false;
						}
                        foreach (var item in RentalMore.WritingFilter.AreaList)
						{
							item.IsSelected = false;
						}
					}
				}
						
			}
			catch (Exception)
			{

			}
		}

        /// <summary>
        /// Replaces RentalMore with fresh containers whose lists are all empty. Every list that
        /// Reset walks for rental mode is assigned here, so the loops have a collection to iterate.
        /// </summary>
        private void RentalFilterMore()
        {
            RentalMore = new RentalFilterList();
            RentalMore.ZZFilter = new RentalMoreZZFilter();
            RentalMore.SPFilter = new RentalMoreSPFilter();
            RentalMore.BSFilter = new RentalMoreBSFilter();
            RentalMore.WritingFilter = new RentalMoreWritingFilter();

            // The rental residential filter gets no CQList or BuildTypeList, which matches the
            // lists Reset clears for it.
            RentalMore.ZZFilter.TagList = new ObservableCollection<MoreFilter>();
            RentalMore.ZZFilter.HXList = new ObservableCollection<MoreFilter>();
            RentalMore.ZZFilter.AreaList = new ObservableCollection<MoreFilter>();
            RentalMore.ZZFilter.DecorationsList = new ObservableCollection<MoreFilter>();
            RentalMore.ZZFilter.TowardList = new ObservableCollection<MoreFilter>();


            RentalMore.BSFilter.TagList = new ObservableCollection<MoreFilter>();
            RentalMore.BSFilter.HXList = new ObservableCollection<MoreFilter>();
            RentalMore.BSFilter.AreaList = new ObservableCollection<MoreFilter>();
            RentalMore.BSFilter.DecorationsList = new ObservableCollection<MoreFilter>();
            RentalMore.BSFilter.TowardList = new ObservableCollection<MoreFilter>();
            RentalMore.BSFilter.BuildTypeList = new ObservableCollection<MoreFilter>();

            RentalMore.SPFilter.ShopLocationList = new ObservableCollection<MoreFilter>();
            RentalMore.SPFilter.SituationList = new ObservableCollection<MoreFilter>();
            RentalMore.SPFilter.AreaList = new ObservableCollection<MoreFilter>();
            RentalMore.SPFilter.TowardList = new ObservableCollection<MoreFilter>();
            RentalMore.SPFilter.TradeList = new ObservableCollection<MoreFilter>();

            RentalMore.WritingFilter.OfficeTypeList = new ObservableCollection<MoreFilter>();
            RentalMore.WritingFilter.SituationList = new ObservableCollection<MoreFilter>();
            RentalMore.WritingFilter.AreaList = new ObservableCollection<MoreFilter>();
            RentalMore.WritingFilter.TowardList = new ObservableCollection<MoreFilter>();
            RentalMore.WritingFilter.AirList = new ObservableCollection<MoreFilter>();
        }

        /// <summary>
        /// Builds SecondMore the same way and makes the second-hand "more" panel the visible one.
        /// Calling it again discards the current options and selections.
        /// </summary>
        private void SecondFilterMore()
        {
            SecondMoreFilterVisible = true;
            RentalMoreFilterVisible = false;
            SecondMore = new SecondFilterList();
            SecondMore.ZZFilter = new MoreZZFilter();
            SecondMore.SPFilter = new MoreSPFilter();
            SecondMore.BSFilter = new MoreBSFilter();
            SecondMore.WritingFilter = new MoreWritingFilter();

            // The second-hand residential and BS filters both get seven lists, including CQList
            // and BuildTypeList.
            SecondMore.ZZFilter.TagList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.HXList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.AreaList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.DecorationsList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.CQList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.TowardList = new ObservableCollection<MoreFilter>();
            SecondMore.ZZFilter.BuildTypeList = new ObservableCollection<MoreFilter>();


            SecondMore.BSFilter.TagList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.HXList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.AreaList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.DecorationsList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.CQList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.TowardList = new ObservableCollection<MoreFilter>();
            SecondMore.BSFilter.BuildTypeList = new ObservableCollection<MoreFilter>();

            // The shop and office sets are shaped the same as their rental counterparts.
            SecondMore.SPFilter.ShopLocationList = new ObservableCollection<MoreFilter>();
            SecondMore.SPFilter.SituationList = new ObservableCollection<MoreFilter>();
            SecondMore.SPFilter.AreaList = new ObservableCollection<MoreFilter>();
            SecondMore.SPFilter.TowardList = new ObservableCollection<MoreFilter>();
            SecondMore.SPFilter.TradeList = new ObservableCollection<MoreFilter>();

            SecondMore.WritingFilter.OfficeTypeList = new ObservableCollection<MoreFilter>();
            SecondMore.WritingFilter.SituationList = new ObservableCollection<MoreFilter>();
            SecondMore.WritingFilter.AreaList = new ObservableCollection<MoreFilter>();
            SecondMore.WritingFilter.TowardList = new ObservableCollection<MoreFilter>();
            SecondMore.WritingFilter.AirList = new ObservableCollection<MoreFilter>();
        }

        /// <summary>
        /// 新增房源
        /// </summary>
        /// <param name="obj"></param>
        private void AddHouse(object obj)
        {
            // Records an analytics event before navigating, so the event is logged even if the
            // push does not complete.
            UmengAnalytics.TrackEvent("新增房源", null);
            // Opens the property-info page model, using the Animate setting for the transition.
            CoreMethods.PushPageModel<RealEstateInfoPageModel>(Animate);
        }



        /// <summary>
        /// Runs on every appearance, including a return from the add page, so both lists reload
        /// from the first page each time.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Both calls are async void and neither waits for the other, so the second-hand and
            // rental loads can run at the same time.
            SecondHouseRefresh();
            RentalRefresh();

        }



        /// <summary>
        /// As an async void method, its caller cannot await it or observe its exceptions. It sets
        /// SecondRefresh true before loading so a bound refresh indicator shows while the fetch
        /// runs.
        /// </summary>
        public async void SecondHouseRefresh()
        {
            SecondRefresh = true;
            // pageIndex 0 with isRefresh true reloads from the start. filterFromHousePage false
            // marks this as a plain refresh rather than a filter applied from this page.
            await GetSecondHouseSource(pageIndex: 0, isRefresh: true,filterFromHousePage:false);

        }

        /// <summary>
        /// Rental counterpart of SecondHouseRefresh: it raises RentalHouseRefresh and reloads
        /// rentals from page 0 with the same arguments.
        /// </summary>
        public async void RentalRefresh()
        {
            RentalHouseRefresh = true;
            await GetRentalHouse(pageIndex: 0, isRefresh: true, filterFromHousePage: false);
        }

	}
}
