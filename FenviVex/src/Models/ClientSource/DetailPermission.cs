/*
 * Per-action permission flags for a client's detail view.
 */
namespace FenviVex.Models.ClientSource
{
    public class DetailPermission
    {
        /// <summary>
        /// Each flag is bool?, so null stays distinct from false and the reader decides how to
        /// treat it; CustomerAccessPermission has similar names typed as string or bool, so filling
        /// this from it needs conversion.
        /// </summary>
        public bool? DeleteCustomer { get; set; }
        public bool? AddContact { get; set; }
        public bool? AddCustomerOwnerPrivate { get; set; }
        public bool? ModifyCustomerOwnerPrivate { get; set; }
        public bool? ModifyCustomer { get; set; }
        public bool? QueryContact { get; set; }
        public bool? UnActiveContact { get; set; }
        public bool? ModifyCommissionDate { get; set; }
        public bool? CustomerSatatusToActive { get; set; }
        public bool? CustomerSatatusToUnActive { get; set; }
        public bool? PrivateCustomerShared { get; set; }
        public bool? ReadCustomerEncounter { get; set; }
        public bool? AddFollowUp { get; set; }
        public bool? HideCustomerContactPhone { get; set; }
    }
}
