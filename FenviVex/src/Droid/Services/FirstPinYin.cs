/*
 * Computes a one-letter index key for a string. Chinese characters are replaced by their first
 * pinyin reading and other characters are kept. The key is the uppercased first character if it is
 * A–Z, otherwise "*".
 */
using System;
using FenviVex.Services;
using System.Text;
using Microsoft.International.Converters.PinYinConverter;

namespace FenviVex.Droid.Services
{
    class FirstPinYin:IFirstPinYinChar
    {
        public string GetFirstPinYin(string str)
        {
            return GetPinYin(str);
        }

        /// <summary>  
        /// 获取拼音首字母(大写)  
        /// </summary>  
        public string GetPinYin(String str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (ChineseChar.IsValidChar(c))
                {
                    sb.Append(GetPinYin(c));
                } else
                {
                    sb.Append(c);
                }
            }
            if (sb.Length == 0)
            {
                return "*";
            }
            // For example, "abc" gives "A" and "9a" gives "*"; an empty string hits the earlier
            // "*" return.
            char firstCharOfPun = sb.ToString().Substring(0, 1).ToUpper().ToCharArray()[0];


            if ((firstCharOfPun >= 'A' && firstCharOfPun <= 'Z'))
            {
                return firstCharOfPun + "";
            } else
            {
                return "*";
            }


        }

        public string GetPinYin(char c)
        {

            ChineseChar chineseChar = new ChineseChar(c);
            string pinyin = chineseChar.Pinyins[0];
            // Drops the last character of the first listed reading, so a reading such as "ZHONG1"
            // becomes "ZHONG".
            string pinyinWithoutTone = pinyin.Substring(0, pinyin.Length - 1);

            return pinyinWithoutTone;

        }

    }
}
