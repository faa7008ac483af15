/*
 * Backs a full screen image viewer for one listing. Init takes a LargeImage and adds three
 * category tabs, with the first one selected. It copies the banners whose Type is the interior
 * type into CurrentList, then sets Total and the 1-based CurrentPostion. SelectedCommand empties
 * CurrentList, and AllImageCommand opens AllImagePageModel with every banner. Each property setter
 * returns early on an equal value, so bindings are notified only on real changes.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource
{
    public class LargeImagePageModel : FreshBasePageModel
    {
        ObservableCollection<Banner> currentList;
        public ObservableCollection<Banner> CurrentList
        {
            get { return currentList; }
            set
            {
                if (Object.Equals(currentList, value))
                {
                    return;
                }

                currentList = value;
                RaisePropertyChanged();
            }
        }

        Command allImageCommand;
        public Command AllImageCommand
        {
            get { return allImageCommand; }
            set
            {
                if (Object.Equals(allImageCommand, value))
                {
                    return;
                }

                allImageCommand = value;
                RaisePropertyChanged();
            }
        }

        ObservableCollection<PivotItemModel> categoryList;
        public ObservableCollection<PivotItemModel> CategoryList
        {
            get { return categoryList; }
            set
            {
                if (Object.Equals(categoryList, value))
                {
                    return;
                }

                categoryList = value;
                RaisePropertyChanged();
            }
        }

        Command selectedCommand;
        public Command SelectedCommand
        {
            get { return selectedCommand; }
            set
            {
                if (Object.Equals(selectedCommand, value))
                {
                    return;
                }

                selectedCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 1-based position of the image in view. Init sets it to 0 when there are no images.
        /// </summary>
        int currentPostion;
        public int CurrentPostion
        {
            get
            {
                return currentPostion;
            }
            set
            {
                if (currentPostion == value)
                {
                    return;
                }

                currentPostion = value;
                RaisePropertyChanged(nameof(CurrentPostion));
            }
        }

        /// <summary>
        /// Number of images in CurrentList as counted by Init.
        /// </summary>
        int total;
        public int Total
        {
            get
            {
                return total;
            }
            set
            {
                if (total == value)
                {
                    return;
                }

                total = value;
                RaisePropertyChanged(nameof(Total));
            }
        }

        LargeImage model;
        public LargeImage Model
        {
            get => model;
            set
            {
                if (Object.Equals(model, value))
                {
                    return;
                }

                model = value;
                RaisePropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Gives bindings an empty, non-null model and collections before Init runs. CurrentPostion
        /// starts at 1 until Init recomputes it.
        /// </summary>
        public LargeImagePageModel()
        {
            Model = new LargeImage();
            CurrentList = new ObservableCollection<Banner>();
            CategoryList = new ObservableCollection<PivotItemModel>();
            CurrentPostion = 1;
            SelectedCommand = new Command(Selected);
            AllImageCommand = new Command(GoAllImage);
        }

        /// <summary>
        /// Passes the full BannerList of every type, not only the images in CurrentList.
        /// </summary>
        void GoAllImage(object obj)
        {
            this.CoreMethods.PushPageModel<AllImagePageModel>(Model.BannerList);
        }

        /// <summary>
        /// Empties CurrentList and leaves Total and CurrentPostion as they were.
        /// </summary>
        void Selected(object item)
        {
            PivotItemModel model = item as PivotItemModel;
            CurrentList.Clear();
        }
        /// <summary>
        /// Fills the tabs and the image list from the passed LargeImage, then derives the position.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            // With null initData no tabs or images are added. Total stays at its prior value,
            // which is 0 on a fresh instance.
            if (initData != null)
            {
                // Cast with as, and BannerList is read just below. initData must therefore be a
                // LargeImage with a non-null BannerList.
                Model = initData as LargeImage;
                // Three tabs are appended in index order 0, 1, 2 on each call. Only the first
                // starts selected, using the primary colour for both text and background. The
                // other two are black on transparent.
                CategoryList.Add(new PivotItemModel
                {
                    Title = "室内图",
                    Index = 0,
                    IsSelected = true,
                    SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                    SelectedBackColor = UIFactory.COLOR_PRIMARY_FONTSIZE
                });
                CategoryList.Add(new PivotItemModel
                {
                    Title = "户型图",
                    Index = 1,
                    IsSelected = false,
                    SelectedColor = Color.Black,
                    SelectedBackColor = Color.Transparent
                });
                CategoryList.Add(new PivotItemModel
                {
                    Title = "外景图",
                    Index = 2,
                    IsSelected = false,
                    SelectedColor = Color.Black,
                    SelectedBackColor = Color.Transparent
                });
                // Only banners whose Type equals the interior string exactly are copied. Each copy
                // is a new Banner that carries just ImageUrl and Type.
                foreach (var c in Model.BannerList.Where(x => x.Type == "室内图片"))
                {
                    CurrentList.Add(new Banner()
                    {
                        ImageUrl = c.ImageUrl,
                        Type = c.Type
                    });
                }
                // Only matching banners were added, so this equals CurrentList.Count. For example,
                // 3 interior images give a Total of 3.
                Total = CurrentList.Where(x => x.Type == "室内图片").Count();
            }
            // Shows 0 of 0 when there are no images; otherwise starts at the first image.
            if (Total == 0) { CurrentPostion = 0; } else { CurrentPostion = 1; }
        }
    }
}
