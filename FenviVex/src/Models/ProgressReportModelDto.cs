/*
 * Same fields as ProgressReportModel but without the derived color or the command, so it carries
 * only plain data.
 */
namespace FenviVex.Models
{
    public class ProgressReportModelDto
    {
        public string title { get; set; }
        public string content { get; set; }
        public string time { get; set; }
        public string extra1 { get; set; }
        public string externalUrl { get; set; }
        public string internalUrl { get; set; }
        public int id { get; set; }
    }
}
