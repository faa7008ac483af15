/*
 * Defines two data shapes: a history entry with status, operator, time and id, and a root record
 * that holds project, client and site-manager details plus a list of those entries.
 */
using System.Collections.Generic;

namespace FenviVex.Models
{
    public class HistoryItem
    {
        public string status { get; set; }
        public string operator1 { get; set; }
        /// <summary>
        /// Time is kept as a plain string, so nothing here parses or checks it.
        /// </summary>
        public string time { get; set; }
		public int id { get; set; }
    }

    public class RootHistoryItem
    {
        public string status { get; set; }
        public string closeNote { get; set; }
        public string projectName { get; set; }
        public string projectPropertyType { get; set; }
        public string clientName { get; set; }
        public string clientPhone { get; set; }
        public string siteManager { get; set; }
        public string siteManagerPhone { get; set; }
        /// <summary>
        /// Starts as null, because the class never creates the list itself.
        /// </summary>
        public List<HistoryItem> history { get; set; }
		public int id { get; set; }
	}
}
