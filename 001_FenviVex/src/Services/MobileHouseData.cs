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
        /// A private field with no property gets no value from default Newtonsoft deserialization,
        /// so this list stays null.
        /// </summary>
        private List<EncounterType> result;
    }

    /// <summary>
    /// 楼盘详细界面下拉列表返回结果
    /// </summary>
    public class HouseDetailNewResult
    {
        /// <summary>
        /// Same as above: the private field is never filled by default deserialization.
        /// </summary>
        private List<EncounterType> result;
    }
}
