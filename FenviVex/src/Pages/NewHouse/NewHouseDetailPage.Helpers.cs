/*
 * Partial page code that keeps a one-based position counter in step with the image carousel,
 * reveals overlay content when either of two gestures is tapped, and builds the styled labels and
 * grey divider boxes used for the page's detail sections. Both carousel handlers write the same
 * counter text to the visible label and to the view model.
 */
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.PageModels;
using FenviVex.PageModels.NewHouse;
using System;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    public partial class NewHouseDetailPage : BaseContentPage
    {
        void _banner_PositionSelected(object sender, int e)
        {

            if (ViewModel != null)
            {
                // Carousel Position is zero-based, so the first image (Position 0) shows as 1;
                // nothing is updated while no view model is bound.
                _currentLabel.Text = (_banner.Position + 1).ToString();
                ViewModel.currentText = _currentLabel.Text;
            }
        }

        private void SecondGesture_Tapped(object sender, EventArgs e)
        {
            // Each tap handler shows its own section together with the shared _pageLayout
            // container, and neither hides the other section.
            s2.IsVisible = true;
            _pageLayout.IsVisible = true;
        }

        private void FirstGesture_Tapped(object sender, EventArgs e)
        {
            s1.IsVisible = true;
            _pageLayout.IsVisible = true;
        }

        public void _banner_ItemSelected(object sender, EventArgs e)
        {
            //使用PositionSelected事件买进此方法
            //和自动轮换冲突，不能单独使用这方法
            if (ViewModel != null)
            {
                _currentLabel.Text = (_banner.Position + 1).ToString();
                ViewModel.currentText = _currentLabel.Text;
            }
        }
        /// <summary>
        /// 创建带颜色的标签
        /// </summary>
        View CreateColorLabel(string text,Color color)
        {
            var label = new Label
            {
                FontSize = 14,
                TextColor = color,
                Text = text
            };
            return label;
        }
        /// <summary>
        /// 用于CreateViewContainer模板所需的标签
        /// </summary>
        public Label CreateLabel(string text,int fontSize)
        {
            var label = new Label
            {
                FontSize = fontSize,
                TextColor = Color.FromHex("#afafaf"),
                Text = text
            };
            return label;
        }
        /// <summary>
        /// 用于CreateViewContainer模块所需的标签（内容）
        /// </summary>
        public Label CreateDetailLabel()
        {
            // Text is left unset so the caller can fill in the content after creating the label.
            var label = new Label
            {
                FontSize = 13,
                TextColor = Color.FromHex("#333333")
                
            };
            return label;
        }
        /// <summary>
        /// 用于CreateViewContainer模板所需的立体块(分栏效果)
        /// </summary>
        public BoxView CreateBox()
        {
            // This 8-unit-tall light grey strip stretches across the full width to separate
            // sections.
            BoxView box = new BoxView
            {
                HeightRequest = 8,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return box;
        }
    }
}
