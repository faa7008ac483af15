/*
 * Defines data for follow-up records and their picker options. Record and RecordLook extend
 * BaseDto with record fields, and RecordLook nests a list of its own type. Result and PickerData
 * each pair two observable collections of key/value options: Result uses FollowRegisterType and
 * RealtyValidity, and PickerData uses Follow and Realty. SetFollowUp carries a return state,
 * return data and an error message.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.Services
{
    public class Record:Models.BaseDto
    {
        public string employeeName { get; set; }
        public string departmentName { get; set; }
        public string content { get; set; }
        public string createDateTime { get; set; }
        /// <summary>
        /// followRegisterType and realtyValidity are nullable codes, each with a separate name
        /// string beside it; nothing here keeps a code and its name consistent.
        /// </summary>
        public int? followRegisterType { get; set; }
        public string followRegisterName { get; set; }
        public int? realtyValidity { get; set; }
        public string realtyValidityName { get; set; }
        public int realtyID { get; set; }
        public int tradeType { get; set; }
        public string realtyNum { get; set; }
        public string communityName { get; set; }
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public Command ToHouseDetail { get; set; }
        public int Id { get; set; }
    }

    //每个用户的跟进总记录
    public class RecordLook:Models.BaseDto
    {
        public int encounterID { get; set; }
        public string employeeName { get; set; }
        public string departmentName { get; set; }
        public string sourceNum { get; set; }
        public string customerSourceNum { get; set; }
        public string encounterCode { get; set; }
        public string content { get; set; }
        public string dateTime { get; set; }
        public string customerInfo { get; set; }
        public string realtyInfo { get; set; }
        public string tradeType { get; set; }
        public string encounterType { get; set; }
        /// <summary>
        /// The self-typed list allows nesting to any depth. It starts null, so code that walks it
        /// must check for null at each level.
        /// </summary>
        public List<RecordLook> listRecordLook { get; set; }
    }

    //获取跟进记录选择框数据
    public class FollowRegisterType
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    public class RealtyValidity
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    public class Result
    {
        public System.Collections.ObjectModel.ObservableCollection<FollowRegisterType> followRegisterType { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<RealtyValidity> realtyValidity { get; set; }
    }

    public class PickerData : Models.BaseDto
    {
        public System.Collections.ObjectModel.ObservableCollection<Follow> followRegisterType { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Realty> realtyValidity { get; set; }
    }


    /// <summary>
    /// Follow and Realty match FollowRegisterType and RealtyValidity member for member, yet they
    /// are distinct types, so moving data between them takes a field-by-field copy.
    /// </summary>
    public class Follow
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    public class Realty
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }
    }

    //上传本次跟进数据
    public class SetFollowUp : Models.BaseDto
    {
        public int returnState { get; set; }
        public string returnData { get; set; }
        public string errorMsg { get; set; }
    }
}
