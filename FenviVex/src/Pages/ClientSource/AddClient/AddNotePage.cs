/*
 * Edits a free-text note of up to 500 characters. It reads the initial text from the bound
 * AddNotePageModel each time the page appears, and passes the editor's text to the model's Save
 * when the title bar's right-side text is tapped. The title fields must be set before
 * InitTitleLayout runs, and its baseLayout is placed above the editor.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels;
using FreshMvvm;
using AsNum.XFControls;
using FenviVex.PageModels.ClientSource.AddClient;
using FenviVex.Control;

namespace FenviVex.Pages.ClientSource.AddClient
{
    public class AddNotePage : BaseContentPage
    {
        private NumberEditor note;

        public AddNotePageModel ViewModel
        {
            get
            {
                // The `as` cast yields null when BindingContext is not an AddNotePageModel, so the
                // Save and Note accesses below would then throw NullReferenceException.
                return BindingContext as AddNotePageModel;
            }
        }

        public AddNotePage()
        {
            TitleName = "备注";
            RightText = "保存";
            RightText_Visible = true;
            InitTitleLayout();

            // The constructor argument and ContNumbers both use 500, matching the limit stated in
            // the placeholder.
            note = new NumberEditor(500)
            {
                HeightRequest = 300,
                PlacString = "限500字以内",
                ContNumbers=500
            };
            Content = new StackLayout
            {
                Children = {
                    baseLayout,
                    note
                }
            };        
        }

        #region Events
        public override void OnRightTextClick(object obj, EventArgs args)
        {
            // Sends whatever text the editor currently holds; the page itself does no length or
            // empty check.
            ViewModel.Save(note.ContentTextStr);
        }
        #endregion

        #region Native Events
        protected override void OnAppearing()
        {
            // This runs on every appearance, so the editor is reloaded from the model's Note and
            // any unsaved edits in the editor are overwritten.
            note.ContentTextStr = ViewModel.Note;
        }
        #endregion        

    }
}
