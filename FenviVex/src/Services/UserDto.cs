/*
 * Groups small data types around users and related results. Several come in near-duplicate pairs,
 * such as UserDto and User, UserHeadDto and UserHead, and MessageNumberDto and MessageNumber;
 * nothing here converts between them. SecondMiniShopAdd and LeaseMiniShopAdd repeat MiniShopAdd's
 * two members. RootMortgage bundles a list of MortageList rate bands with a DiscountsMortgage list
 * of name/value items.
 */
using System;
using System.Collections.Generic;

namespace FenviVex.Services
{
    public class SecondMiniShopAdd:Models.BaseDto
    {
        public bool isAdd { get; set; }
        public string ReturnRecord { get; set; }
        public SecondMiniShopAdd()
        {

        }
    }

    public class LeaseMiniShopAdd : Models.BaseDto
    {
        public bool isAdd { get; set; }
        public string ReturnRecord { get; set; }
    }

    public class UserDto:Models.BaseDto
    {
        /// <summary>
        /// UserDto has UserId, CccnCode, openId, openUrl and tenantName, which User lacks, so
        /// copying into a User drops them.
        /// </summary>
        public long UserId { get; set; }
        public string Name { get; set; }
        public string AvatarUrl { get; set; }
        public string CccnCode { get; set; }
        public string CityName { get; set; }
        public int CityId { get; set; }
        public string Title { get; set; }
        public string Mobile { get; set; }
        public string Token { get; set; }
        public string openId { get; set; }
        public string openUrl { get; set; }
        public string tenantName { get; set; }

        public UserDto()
        {
        }
    }

    public class User
    {
        public string Name { get; set; }
        public string AvatarUrl { get; set; }
        public string CityName { get; set; }
        public int CityId { get; set; }
        public string Title { get; set; }
        public string Mobile { get; set; }
        public string Token { get; set; }

        public User()
        {
        }
    }

    public class MessageNumberDto
    {
        /// <summary>
        /// The count is a string, so any arithmetic on it needs parsing first.
        /// </summary>
        public string NumberOfNewMessages { get; set; }

        public MessageNumberDto()
        {
        }
    }

    public class MessageNumber
    {
        public string NumberOfNewMessages { get; set; }
    }

    public class FeedBackDto:Models.BaseDto
    {
        public int feedbackId { get; set; }
    }

    public class FeedBack:Models.BaseDto
    {
        public int FeedbackId { get; set; }
        public string error { get; set; }
        public string debugMessage { get; set; }
    }


    public class UserHeadDto:Models.BaseDto
    {
        public string AvatarUrl { get; set; }
        /// <summary>
        /// IsSucess is spelled this way in both UserHeadDto and UserHead; a rename has to change
        /// both, along with anything bound to them.
        /// </summary>
        public bool IsSucess { get; set; }
    }

    public class UserHead
    {
        public string AvatarUrl { get; set; }
        public bool IsSucess { get; set; }
    }

    public class RootMortgage:Models.BaseDto
    {
        public List<MortageList> mortageList { get; set; }
        public DiscountsMortgage discounts { get; set; }
    }

    public class DiscountsMortgage
    {
        public List<ItemsMortgage> items { get; set; }
    }

    public class ItemsMortgage
    {
        public string name { get; set; }
        public string value { get; set; }
        public int id { get; set; }
        public string creationTime { get; set; }
    }

    public class MortageList
    {
        public int id { get; set; }
        public double businessRate { get; set; }
        public double publicRate { get; set; }
        /// <summary>
        /// low and high are integer bounds kept beside the two rates. Nothing here checks that low
        /// does not exceed high or that bands do not overlap.
        /// </summary>
        public int low { get; set; }
        public int high { get; set; }
        /// <summary>
        /// This is a DateTime, while ItemsMortgage.creationTime is a string.
        /// </summary>
        public DateTime creationTime { get; set; }
    }
}
