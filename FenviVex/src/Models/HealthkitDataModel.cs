/*
 * Plain data shapes for a list of step records, each an integer step count paired with a record
 * date held as a string.
 */
using System.Collections.Generic;

namespace FenviVex.Models
{
    public class HealthkitDataModel
    {
        public List<HealthkitData> StepsList { get; set; }
    }


    public class HealthkitData
    {
        public int steps { get; set; }

        public string recordDate { get; set; }
    }
}
