/*
 * Holds a contact's name and phone number as settable strings.
 */
namespace FenviVex.Models
{
    public class ContactsModel
    {
        public ContactsModel()
        {
        }

		public string NameStr
		{
			get; set;
		}

        public string TelPhoneNumberStr
        {
			get; set;
        }

		public override string ToString()
		{
			// No separator is added, so "Ann" and "555" give "Ann555"; a null part adds nothing.
			return NameStr + TelPhoneNumberStr;
		}
	}
}
