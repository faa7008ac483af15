/*
 * Holds a contact list handed in at navigation, filters it by a search string and returns the
 * chosen contact to the previous page. Init stores the incoming list both as the bound list and as
 * the unfiltered orderlist. RefreshList always filters from orderlist, so each search starts again
 * from the full set. TagVisible becomes true when the incoming list is empty.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using FenviVex.Common;
using Plugin.Contacts;
using FenviVex.Services;
using FenviVex.Models;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.PageModels
{
	public class ContactsListPageModel : BasePageModel
	{


		List<ContactsModel> _list;
		/// <summary>
		/// The unfiltered source for RefreshList; list is replaced by filtered copies, but this
		/// field keeps the full set.
		/// </summary>
		List<ContactsModel> orderlist;
		public List<ContactsModel> list
		{

			get
			{
				return _list;
			}
			set
			{
				if (Equals(this._list, value))
				{
					return;
				}

				_list = value;
				RaisePropertyChanged(()=>list);
			}

		}



		private bool _TagVisible;

		public bool TagVisible
		{
			get
			{
				return _TagVisible;
			}
			set
			{
				if (_TagVisible == value)
				{
					return;
				}

				_TagVisible = value;
				RaisePropertyChanged(() => TagVisible);
			}

		}





		List<ContactsModel> _Contactslist;
		List<ContactsModel> Contactslist
		{

			get
			{
				return _Contactslist;
			}
			set
			{
				if (Equals(this._Contactslist, value))
				{
					return;
				}

				_Contactslist = value;
				RaisePropertyChanged(() => Contactslist);
			}

		}
		string _PhoneNumberSearch;


		public string PhoneNumberSearch
		{
			get
			{
				return _PhoneNumberSearch;
			}
			set
			{
				if (string.Equals(_PhoneNumberSearch, value, StringComparison.Ordinal))
				{
					return;
				}

				_PhoneNumberSearch = value;
				RaisePropertyChanged(() => PhoneNumberSearch);
			}

		}
		List<string> tagList = null;

		/// <summary>
		/// Called when [ new initialize].
		/// </summary>
		public override void Init(object initData)
		{
			base.Init(initData);

			if (initData != null)
			{
				this.Contactslist = initData as List<ContactsModel>;
				list = this.Contactslist;
				orderlist = this.Contactslist;
				TagVisible = (list.Count == 0) ? true : false;
			}
		}

		/// <summary>
		/// Resets the list.
		/// </summary>
		public ContactsListPageModel()
		{
			
			// Empty lists keep list and orderlist non-null before Init runs.
			TagVisible = false;
			list = new List<ContactsModel>();
			Contactslist = new List<ContactsModel>();
			orderlist = new List<ContactsModel>();
		}
		public void   Close(ContactsModel selItem)
		{

			string SPhoneNumber = selItem.TelPhoneNumberStr.Replace(" ", "").Replace("-", "");
			// FreshMvvm hands selItem to the previous page model as this page pops.
			CoreMethods.PopPageModel(selItem);

		}

		protected override void ViewIsAppearing(object sender, EventArgs e)
		{
			base.ViewIsAppearing(sender, e);
		}

		/// <summary>
		/// 根据名字或者号码搜索
		/// </summary>
		/// <param name="str"></param>
		public void RefreshList (string str) { 
			
			list = orderlist;
			if (str == "" || str == null)
			{
				list = orderlist;
				return;
			}

			List<ContactsModel> orderData = new List<ContactsModel>();
			// The name match is checked first and the phone match only in the else branch, so a
			// contact matching both is added once. Matching is a case-sensitive substring search:
			// "138" keeps any contact whose number contains 138.
			for(int i=0; i<list.Count; i++)
			{
				if(list[i].NameStr.Contains(str))
				{
					orderData.Add(list[i]);
				}
				else if(list[i].TelPhoneNumberStr.Contains(str))
				{
					orderData.Add(list[i]);
				}
			}

			// Assigning a new list instance raises PropertyChanged, so the bound view picks up the
			// filtered result.
			list = orderData;
		}
	}
}
