using System;

namespace FenviVex.Models.ClientSource
{
	/// <summary>
	/// Response to adding a follow-up; check returnState first, as returnData holds the follow-up
	/// ID as text, not a number.
	/// </summary>
	public class AddFollowUpRoot : BaseDto
	{
		/// <summary>
		/// 返回结果状态码 成功：20000000 
		/// </summary>
		/// <value>The state of the return.</value>
		public Int32 returnState { get; set; }

		/// <summary>
		/// 客户跟进ID
		/// </summary>
		/// <value>The return data.</value>
		public string returnData { get; set; }

		/// <summary>
		/// 返回错误信息 返回状态码为成功时可不提示错误信息
		/// </summary>
		/// <value>The error message.</value>
		public string errorMsg { get; set; }
	}
}
