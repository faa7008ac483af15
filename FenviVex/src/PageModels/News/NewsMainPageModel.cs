/*
 * Drives a tabbed news list made of four category tabs, the NewsItem rows for the current
 * category, and flags that switch between the list and an empty-state view. The constructor builds
 * the tabs and starts loading page 0 of category c01. Selecting a tab maps its Index to a category
 * code, logs an analytics event and reloads. Pull-to-refresh reloads page 0 of the current
 * category. _category is the shared state that links these paths. Each row carries a command that
 * logs the read and pushes NewsDetailsPageModel with that row as its init data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using Plugin.Connectivity;
using System.Collections.ObjectModel;
using FenviVex.Helpers;
using Plugin.Media;
using FenviVex.Models;
using Plugin.Messaging;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Settings = FenviVex.Helpers.Settings;
using Acr.UserDialogs;

namespace FenviVex.PageModels.News
{
    public class NewsMainPageModel : BasePageModel
    {
        private ObservableCollection<NewsItem> _newsData;
        public ObservableCollection<NewsItem> NewsData
        {
            get { return _newsData; }
            set
            {
                if (Equals(_newsData, value))
                {
                    return;
                }
                _newsData = value;
                RaisePropertyChanged(nameof(NewsData));
            }
        }
        private ObservableCollection<PivotItemModel> _titleList;
        public ObservableCollection<PivotItemModel> TitleList
        {
            get { return _titleList; }
            set
            {
                if (Equals(_titleList, value))
                {
                    return;
                }
                _titleList = value;
                RaisePropertyChanged(nameof(TitleList));
            }
        }
        private Command _selectedCommand;
        public Command SelectedCommand
        {
            get { return _selectedCommand; }
            set
            {
                if (Equals(_selectedCommand, value))
                {
                    return;
                }
                _selectedCommand = value;
                RaisePropertyChanged(nameof(SelectedCommand));
            }
        }
        private INewsService _newsService;
        private Command _refreshCommand;
        public Command RefreshCommand
        {
            get { return _refreshCommand; }
            set
            {
                if (Equals(_refreshCommand, value))
                {
                    return;
                }
                _refreshCommand = value;
                RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        private string _category;
        /// <summary>
        /// newsIsVisible and the two NullContext flags are set together by both load methods. When
        /// items arrive, the list is shown and the empty-state hidden. When the response is null or
        /// has no items, it is the reverse.
        /// </summary>
        private bool _newsIsVisible;
        public bool newsIsVisible
        {
            get { return _newsIsVisible; }
            set
            {
                if (_newsIsVisible == value)
                {
                    return;
                }
                _newsIsVisible = value;
                RaisePropertyChanged(nameof(newsIsVisible));
            }
        }

        private bool _nullContextImageIsVisible;
        public bool NullContextImageIsVisible
        {
            get { return _nullContextImageIsVisible; }
            set
            {
                if (_nullContextImageIsVisible == value)
                {
                    return;
                }
                _nullContextImageIsVisible = value;
                RaisePropertyChanged(nameof(NullContextImageIsVisible));
            }
        }
        private bool _nullContextLableIsVisible;
        public bool NullContextLableIsVisible
        {
            get { return _nullContextLableIsVisible; }
            set
            {
                if (_nullContextLableIsVisible == value)
                {
                    return;
                }
                _nullContextLableIsVisible = value;
                RaisePropertyChanged(nameof(NullContextLableIsVisible));
            }
        }
        /// <summary>
        /// output holds the most recent raw response from GetNews.
        /// </summary>
        private NewsDataOutput _output;
        public NewsDataOutput output
        {
            get { return _output; }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                RaisePropertyChanged(nameof(output));
            }
        }
        /// <summary>
        /// LoadNewsAsync overwrites newItem for each row it adds, so after a load it refers to the
        /// last row.
        /// </summary>
        private NewsItem _newItem;
        public NewsItem newItem
        {
            get { return _newItem; }
            set
            {
                if (Equals(_newItem, value))
                {
                    return;
                }
                _newItem = value;
                RaisePropertyChanged(nameof(newItem));
            }
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="newsService"></param>
        public NewsMainPageModel(INewsService newsService)
        {
            // The footer starts shown. Each load method hides it once the network check passes.
            IsFooterShow = true;
            _newsService = newsService;
            TitleList = new ObservableCollection<PivotItemModel>();
            // Each tab's Index comes from NewsIndex, and SelectNews maps it back to the matching
            // category code.
            TitleList.Add(new PivotItemModel()
            {
                Title = "海外置业",
                Index = (int)NewsIndex.c01
            });
            TitleList.Add(new PivotItemModel()
            {
                Title = "房产资讯",
                Index = (int)NewsIndex.c02
            });
            TitleList.Add(new PivotItemModel()
            {
                Title = "区域风采",
                Index = (int)NewsIndex.c03
            });
            TitleList.Add(new PivotItemModel()
            {
                Title = "集团动态",
                Index = (int)NewsIndex.c04
            });
            SelectedCommand = new Command(SelectNews);
            RefreshCommand = new Command(Refresh);
            output = new NewsDataOutput();
            NewsData = new ObservableCollection<NewsItem>();
            // _category must name the category loaded first so that Refresh reloads that same
            // category.
            _category = "c01";
            // Not awaited: the constructor returns while the fetch runs, and rows appear in
            // NewsData later.
            LoadNewsAsync("c01", 0);
        }
        /// <summary>
        /// 选中
        /// </summary>
        /// <param name="obj"></param>
        private void SelectNews(object obj)
        {
            // obj must be a PivotItemModel. An Index outside the four cases leaves _category
            // unchanged and logs nothing, but the list is still cleared and reloaded.
            var item = obj as PivotItemModel;
            switch (item.Index)
            {
                case (int)NewsIndex.c01: _category = "c01"; UmengAnalytics.TrackEvent("行业资讯-海外置业"); break;
                case (int)NewsIndex.c02: _category = "c02"; UmengAnalytics.TrackEvent("行业资讯-房产资讯"); break;
                case (int)NewsIndex.c03: _category = "c03"; UmengAnalytics.TrackEvent("行业资讯-区域风采"); break;
                case (int)NewsIndex.c04: _category = "c04"; UmengAnalytics.TrackEvent("行业资讯-集团动态"); break;
            }
            // Clearing empties the visible list at once. LoadNewsAsync then swaps in a fresh
            // collection after its network check.
            NewsData.Clear();
            output = new NewsDataOutput();
            LoadNewsAsync(_category, 0);
        }
        /// <summary>
        /// 返回第一页
        /// </summary>
        private async void Refresh()
        {

            // IsRefresh stays true until the refresh completes, including when the network check
            // fails and nothing is fetched.
            IsRefresh = true;
            await NewsRefreshAsync(_category, 0);
            IsRefresh = false;
        }



        /// <summary>
        /// 展示数据
        /// </summary>
        /// <returns></returns>
        private async Task LoadNewsAsync(string category, int pageindex)
        {
            // If the network check fails, the footer, list and flags are left as they were.
            bool result = await CheckNetWork(true);
            if (result)
            {
                IsFooterShow = false;
                FooterLabel = "加载中...";
                // A new collection is published before the request so the check below can tell
                // whether a later load has replaced it. For example, if tab c02 is tapped while a
                // c01 request is pending and the c02 load swaps NewsData, the c01 response sees a
                // different collection and is dropped rather than mixed into the c02 list.
                var data = new ObservableCollection<NewsItem>();
                NewsData = data;
                output = await _newsService.GetNews(category, pageindex);
                if (!ReferenceEquals(NewsData, data))
                {
                    return;
                }
                if (output != null && output.Items != null && output.Items.Count > 0)
                {
                    newsIsVisible = true;
                    NullContextImageIsVisible = false;
                    NullContextLableIsVisible = false;
                    foreach (var item in output.Items)
                    {

                        newItem = new NewsItem() { Title = item.title, PublishedTime = item.publishedTime, Id = item.id, CategoryCode = category };
                        // GetNews rows are mapped to NewsItem objects. Each row's ItemCommand is
                        // bound to GoDetail, which receives the tapped row as its parameter.
                        newItem.ItemCommand = new Command<NewsItem>(GoDetail);
                        NewsData.Add(newItem);
                    }
                    IsFooterShow = false;
                }
                else
                {
                    newsIsVisible = false;
                    NullContextImageIsVisible = true;
                    NullContextLableIsVisible = true;
                }
            }
        }
        /// <summary>
        /// Unlike LoadNewsAsync, it keeps the same collection and clears it only after the response
        /// arrives, so the old rows stay visible while the fetch runs.
        /// </summary>
        private async Task NewsRefreshAsync(string category, int pageindex)
        {
            bool result = await CheckNetWork(true);
            if (result)
            {
                IsFooterShow = false;
                output = await _newsService.GetNews(category, pageindex);
                NewsData.Clear();
                if (output != null && output.Items != null && output.Items.Count > 0)
                {
                    newsIsVisible = true;
                    NullContextImageIsVisible = false;
                    NullContextLableIsVisible = false;
                    foreach (var item in output.Items)
                    {

                        // CategoryName is copied here so that GoDetail can log it.
                        var newItem = new NewsItem() { Title = item.title, PublishedTime = item.publishedTime, Id = item.id, CategoryCode = category, CategoryName=item.categoryName };

                        newItem.ItemCommand = new Command<NewsItem>(GoDetail);
                        NewsData.Add(newItem);
                    }
                    IsFooterShow = false;
                }
                else
                {
                    newsIsVisible = false;
                    NullContextImageIsVisible = true;
                    NullContextLableIsVisible = true;
                }
            }
        }
        /// <summary>
        /// Logs the user id, title, news id, category name and category code, then pushes the
        /// details page with this row as its init data. CategoryCode must be non-null because
        /// ToString is called on it.
        /// </summary>
        private void GoDetail(NewsItem item)
        {

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("userid", Settings.RememberUID);
            dictionary.Add("title", item.Title);
            dictionary.Add("newsid", item.Id.ToString());
            dictionary.Add("newsCategory", item.CategoryName);
            dictionary.Add("newsCategoryCode", item.CategoryCode.ToString());
            UmengAnalytics.TrackEvent("行业资讯-阅读明细", dictionary);
            CoreMethods.PushPageModel<NewsDetailsPageModel>(item, false, Animate);
        }
        /// <summary>
        /// Fire-and-forget. LoadNewsAsync replaces NewsData with a new collection, so the requested
        /// page replaces the rows on screen instead of being appended to them.
        /// </summary>
        public void GetNewDataByPage(string categoryCode,int pageIndex)
        {
            LoadNewsAsync(categoryCode, pageIndex);
        }
    }
}
