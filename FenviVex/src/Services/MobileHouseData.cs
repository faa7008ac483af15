using System.Collections.Generic;

namespace FenviVex.Services
{
    /// <summary>
    /// 带看类型
    /// </summary>
    public class EncounterType
    {
        /// <summary>
        /// Lower-case names match the JSON keys directly, with no attribute mapping.
        /// </summary>
        public int key { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// 带看类型下拉列表返回结果
    /// </summary>
    public class EncounterTypeResult
    {
        /// <summary>
        /// A private field is filled by default Newtonsoft deserialization through the public property below.
        /// </summary>
        private List<EncounterType> result;

        public List<EncounterType> Result
        {
            get { return result; }
            set { result = value; }
        }
    }

    /// <summary>
    /// 楼盘详细界面下拉列表返回结果
    /// </summary>
    public class HouseDetailNewResult
    {
        /// <summary>
        /// Same as above: the private field is filled by default deserialization through the public property.
        /// </summary>
        private List<EncounterType> result;

        public List<EncounterType> Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
