/*
 * Ties the detail page's labels, tag badges, layout previews and a tap gesture to the page model
 * by binding each control to a property path on NewHouseDetailPageModel. The one method only
 * records bindings; values arrive later from each control's BindingContext, so it can run before
 * or after the model is attached. Most controls read from HouseDetailItem, and the two layout
 * previews read from FirstLayout and SecondLayout. No control writes anything back to the model.
 */
using FenviVex.Common;
using FenviVex.Control;
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
using FenviVex.Models;
namespace FenviVex.Pages.NewHouse
{
	public partial class NewHouseDetailPage : BaseContentPage
	{ 
		/// <summary>
		/// Each generic SetBinding call turns its lambda into a property path such as
		/// "HouseDetailItem.RealEstateName" rather than running it, so a null HouseDetailItem at
		/// setup throws nothing here. The controls refresh when the model raises change
		/// notifications along that path.
		/// </summary>
		private void SetBinding ()
		{
			
			// Label.Text binds one way by default, so these labels show the model's values and
			// never push edits back.
			this._realEstateName.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.RealEstateName);
			this._realEstatePrice.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.RealEstatePrice);
			this._realEstateType.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.RealEstateType);
			this._address.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Address);
			this._openDate.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.OpenDate);
			this._settlementDate.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.SettlementDate);
			// Control names and model properties differ here: _clientOfIntention, _scene and
			// _myClient show the interested, visited and own client counts.
			this._clientOfIntention.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.NumberOfInterestedClients);
			this._scene.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.NumberOfVisitedClients);
			this._myClient.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.NumberOfMyClients);
			// _layoutType and _huXingArea further down both bind to HuXingArea, so the two labels
			// always show the same value.
			this._layoutType.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.HuXingArea);
			this._property.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Property);
			this._status.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Status);
			this._money.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Money);
			this._stopDate.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.StopDate);

			// Each of the four LabelBorder tags takes three bindings: text, tint colour and
			// visibility. A tag the model marks as not visible is hidden even if it has text.
			this._tag1.SetBinding<NewHouseDetailPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseDetailItem.Tag1);
			this._tag2.SetBinding<NewHouseDetailPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseDetailItem.Tag2);
			this._tag3.SetBinding<NewHouseDetailPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseDetailItem.Tag3);
			this._tag4.SetBinding<NewHouseDetailPageModel>(LabelBorder.LabelTextProperty, vm => vm.HouseDetailItem.Tag4);
			this._tag1.SetBinding<NewHouseDetailPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseDetailItem.Tag1Color);
			this._tag2.SetBinding<NewHouseDetailPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseDetailItem.Tag2Color);
			this._tag3.SetBinding<NewHouseDetailPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseDetailItem.Tag3Color);
			this._tag4.SetBinding<NewHouseDetailPageModel>(LabelBorder.TintColorProperty, vm => vm.HouseDetailItem.Tag4Color);
			// IsVisibleProperty is reached through LabelBorder, but it applies to the tag as a
			// whole element and not just to its text.
			this._tag1.SetBinding<NewHouseDetailPageModel>(LabelBorder.IsVisibleProperty, vm => vm.HouseDetailItem.Tag1Visible);
			this._tag2.SetBinding<NewHouseDetailPageModel>(LabelBorder.IsVisibleProperty, vm => vm.HouseDetailItem.Tag2Visible);
			this._tag3.SetBinding<NewHouseDetailPageModel>(LabelBorder.IsVisibleProperty, vm => vm.HouseDetailItem.Tag3Visible);
			this._tag4.SetBinding<NewHouseDetailPageModel>(LabelBorder.IsVisibleProperty, vm => vm.HouseDetailItem.Tag4Visible);
			this._saleadAddress.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.SaleadAddress);
			this._huXingArea.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.HuXingArea);
			this._bulidType.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.BulidType);
			this._decorationSituation.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.DecorationSituation);
			this._developer.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Developer);
			this._wuYeCompany.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.WuYeCompany);
			this._bulidArea.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.BulidArea);
			this._total.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.TotalPeopleCount);
			this._rongJiLv.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.RongJiLv);
			// _lvHuaLv and _wuYeFei bind to the model's Display variants, not the raw values, so
			// any formatting comes from the model.
			this._lvHuaLv.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.LvHuaLvDisplay);
			this._cheWeiShu.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.CheWeiShu);
			this._cheWeiBi.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.CheWeiBi);
			this._wuYeFei.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.WuYeFeiDisplay);
			// This binds the gesture's command, so tapping the attached view runs
			// SeeAllLayoutCommand on the model. If the command's CanExecute returns false, the tap
			// does nothing.
			this._seeAllGesture.SetBinding<NewHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.SeeAllLayoutCommand);


			// The two layout previews are filled the same way, with an image, name, status, detail
			// and total area from FirstLayout and SecondLayout. If ImageUrl is a string, the
			// binding converts it to an ImageSource through the type converter of Image.Source.
			this._firstHX.SetBinding<NewHouseDetailPageModel>(Image.SourceProperty, vm => vm.FirstLayout.ImageUrl);
			this._firstHXName.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.FirstLayout.Name);
			this._firstHXStatus.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.FirstLayout.Status);
			this._firstHXDetail.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.FirstLayout.Detail);
			this._firstHXArea.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.FirstLayout.TotalArea);
			// The second preview repeats the first one's five bindings against SecondLayout.
			// Changing which layout fills a slot only needs the model to replace that property and
			// raise a change notification.
			this._secondHX.SetBinding<NewHouseDetailPageModel>(Image.SourceProperty, vm => vm.SecondLayout.ImageUrl);
			this._secondHXName.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.SecondLayout.Name);
			this._secondHXStatus.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.SecondLayout.Status);
			this._secondHXDetail.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.SecondLayout.Detail);
			this._secondHXArea.SetBinding<NewHouseDetailPageModel>(Label.TextProperty, vm => vm.SecondLayout.TotalArea);
		}
	}
}
