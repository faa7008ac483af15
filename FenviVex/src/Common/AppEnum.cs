/*
 * Looks up the text of the DescriptionAttribute on an enum member by reflection, returning "未知"
 * when no member or attribute is found; the HTTP helper casts an int to the nested enum and reuses
 * that lookup.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace FenviVex.Common
{
    public class AppEnum
    {
        /// <summary>
        /// 获取枚举的描述
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public static string GetEnumDescription(System.Enum en)
        {
            Type type = en.GetType();  //获取类型   
            // The member is found by the name from ToString, so an undefined value such as
            // (HttpStatusCode)404 yields "404", matches no member, and falls through to "未知".
            System.Reflection.MemberInfo[] memberInfos = type.GetMember(en.ToString());   //获取成员   
            if (memberInfos != null && memberInfos.Length > 0)
            {
                object[] attrs = memberInfos[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);  //获取描述特性  
                if (attrs != null && attrs.Length > 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;   //返回当前描述  
                }
            }
            return "未知";
        }

        public static string GetHttpStatusCode_Description(int value)
        {
           // Example: 401 gives Unauthorized and its description; 500 is not defined in the enum,
           // so it returns "未知".
           return GetEnumDescription((HttpStatusCode)value);
        }

        public enum HttpStatusCode
        {
            [Description("成功")]
            OK = 200,
            [Description("错误的请求")]
            BadRequest = 400,
            [Description("用户未认证")]
            Unauthorized = 401,
        }
    
    }   

    
}
