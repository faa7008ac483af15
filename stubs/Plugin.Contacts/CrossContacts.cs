// Stand-in for Plugin.Contacts (not served by any registry): written from the app's calls. The address book is contacts.json in Stubs.StandIn.DataFolder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Plugin.Contacts.Abstractions;
using Stubs;

namespace Plugin.Contacts.Abstractions
{
    public class Phone
    {
        public string Number { get; set; }
    }

    public class Contact
    {
        public string DisplayName { get; set; }
        public string LastName { get; set; }
        public List<Phone> Phones { get; set; } = new List<Phone>();
    }

    public interface IContacts
    {
        Task<bool> RequestPermission();
        bool PreferContactAggregation { get; set; }
        IQueryable<Contact> Contacts { get; }
    }
}

namespace Plugin.Contacts
{
    public static class CrossContacts
    {
        public static IContacts Current { get; set; } = new ContactsStandIn();
    }

    /// <summary>Reads [{"DisplayName":..,"LastName":..,"Phones":[{"Number":..}]}]; empty when the file is missing.</summary>
    class ContactsStandIn : IContacts
    {
        /// <summary>
        /// Grants access at once without asking, unlike Plugin.Contacts, which requests contact
        /// permission from the platform and can be refused.
        /// </summary>
        public Task<bool> RequestPermission()
        {
            return Task.FromResult(true);
        }

        public bool PreferContactAggregation { get; set; }

        public IQueryable<Contact> Contacts
        {
            get
            {
                var folder = StandIn.DataFolder;
                var path = folder == null ? null : Path.Combine(folder, "contacts.json");
                if (path == null || !File.Exists(path))
                    return new List<Contact>().AsQueryable();
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                var contacts = JsonSerializer.Deserialize<List<Contact>>(File.ReadAllText(path), options) ?? new List<Contact>();
                foreach (var contact in contacts)
                    contact.Phones = contact.Phones ?? new List<Phone>();
                return contacts.AsQueryable();
            }
        }
    }
}
