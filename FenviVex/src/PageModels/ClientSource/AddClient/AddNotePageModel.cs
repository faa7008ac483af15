/*
 * Edits a free-text note for a client entry and hands it back to the page that opened it. Init
 * fills Note with the memo already stored on the passed ClientModel. Save checks the text, writes
 * it into the ReturnData object created by the constructor, and pops the page with that object as
 * the result.
 */
using System;
using FenviVex.Common;
using FenviVex.Models.ClientSource.AddClient;

namespace FenviVex.PageModels.ClientSource.AddClient
{
    public class AddNotePageModel : BasePageModel
    {
        /// <summary>
        /// Read only in Init, to find an existing memo; Save does not use it.
        /// </summary>
        private ClientModel _clientModel;

        /// <summary>
        /// Created once in the constructor and reused; Save puts the note into it and passes the
        /// same instance back as the pop result.
        /// </summary>
        private ReturnData _returnData;

        public ReturnData ReturnData
        {
            get { return _returnData; }
            set
            {
                if (Equals(this._returnData, value))
                {
                    return;
                }
                _returnData = value;
                RaisePropertyChanged("ReturnData");
            }
        }

        private string _note;

        public string Note
        {
            get { return _note; }
            set
            {
                if (String.Equals(this._note, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._note = value;
                RaisePropertyChanged("Note");
            }
        }

        public AddNotePageModel()
        {
            ReturnData = new ReturnData();
        }

        public void Save(string note)
        {
            // Null, empty, or text exactly equal to the fixed literal shows an alert and keeps the
            // page open; whitespace-only text passes.
            if (string.IsNullOrEmpty(note) || note== "请提出您宝贵的的意见,酷客部落会尽快解决,谢谢您的支持~")
            {
                CoreMethods.DisplayAlert("", "内容不能为空", "确定");
                return;

            }
            ReturnData.Note = note;
            // The previous page model receives ReturnData as the return value of this pop.
            CoreMethods.PopPageModel(ReturnData, false, true);
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData!=null)
            {
                _clientModel = initData as ClientModel;
                // ClientSource_edit wins when present: ClientSource is then not read even if its
                // memo is set. A null or empty memo gives "", so the bound Note is not left null.
                if (_clientModel.ClientSource_edit != null)
                {
                    if (!string.IsNullOrEmpty(_clientModel.ClientSource_edit.Memo))
                    {
                        Note = _clientModel.ClientSource_edit.Memo;
                        return;
                    }
                    Note = "";
                    return;
                }
                // Reached only without an edit copy; if both sources are null, Note keeps its
                // current value.
                if (_clientModel.ClientSource != null)
                {
                    if (!string.IsNullOrEmpty(_clientModel.ClientSource.Memo))
                    {
                        Note = _clientModel.ClientSource.Memo;
                        return;
                    }
                    Note = "";
                }
            }
        }
    }
}
