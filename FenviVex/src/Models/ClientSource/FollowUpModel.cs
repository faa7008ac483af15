/*
 * A page of follow-up records: FollowUpModelCSRoot holds the total count and the items, and each
 * item is a FollowUpModelCS.
 */
using System.Collections.ObjectModel;
using FenviVex.Common;

namespace FenviVex.Models.ClientSource
{
    public class FollowUpModelCS
    {
        public string employeeName { get; set; }
        public string departmentName { get; set; }
        public string content { get; set; }
        public string createDateTime { get; set; }
        public int followRegisterType { get; set; }
        public string followRegisterName { get; set; }
        public string realtyValidity { get; set; }
        public string realtyValidityName { get; set; }
    }

    public class FollowUpModelCSRoot : BaseDto
    {
        public int totalCount { get; set;}
        /// <summary>
        /// An ObservableCollection, so a view bound to items sees items added or removed later.
        /// </summary>
        public ObservableCollection<FollowUpModelCS> items { get; set; }
    }
}
