/*
 * Binds one listing card in a micro shop list, extending BaseHouse so that ProjectName and the
 * shared OnPropertyChanged come from there. Each stored property follows one pattern: compare with
 * the current value, return on a match, otherwise store it and raise the property's name. The
 * three tag visibility flags are computed from the tag text, so each tag setter also raises its
 * visibility name, while the colors are fixed hex values that never notify. Prices and the publish
 * date are kept as display strings, and the detail command is assigned by whatever code builds the
 * card.
 */
using FenviVex.Models.HouseSourceModel;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.Models.MimShopModel
{
    public class MyMicroShopModel: BaseHouse
    {
        int realtyID;
        /// <summary>
        /// 房源ID
        /// </summary>
        public int RealtyID
        {
            get
            {
                return realtyID;
            }
            set
            {
                // Integer IDs compare by value, so reassigning the same ID raises nothing.
                if (realtyID == value)
                    return;

                realtyID = value;
                OnPropertyChanged("RealtyID");
            }
        }

        string _projectSecondName;
        /// <summary>
        /// 房源名称
        /// </summary>
        public string ProjectSecondName
        {
            get
            {
                return _projectSecondName;
            }
            set
            {
                // This uses the same ordinal check as BaseHouse.ProjectName, and null replaced by
                // null counts as equal, so clearing a name that is already null stays silent.
                if (string.Equals(_projectSecondName, value, StringComparison.Ordinal))
                    return;

                _projectSecondName = value;
                OnPropertyChanged("ProjectSecondName");
            }
        }

        string businessCircle;
        /// <summary>
        /// 商圈
        /// </summary>
        public string BusinessCircle
        {
            get
            {
                return businessCircle;
            }
            set
            {
                if (string.Equals(businessCircle, value, StringComparison.Ordinal))
                    return;

                businessCircle = value;
                OnPropertyChanged("BusinessCircle");
            }
        }

        string projectType;
        /// <summary>
        /// 房源类型
        /// </summary>
        public string ProjectType
        {
            get
            {
                return projectType;
            }
            set
            {
                if (string.Equals(projectType, value, StringComparison.Ordinal))
                    return;

                projectType = value;
                OnPropertyChanged("ProjectType");
            }
        }

        /// <summary>
        /// Returns one fixed hex color regardless of ProjectType and has no setter, so no change
        /// event is ever raised for it.
        /// </summary>
        public Color ProjectTypeColor
        {
            get{
                return Color.FromHex("#16d998");
            }
        }

        Uri projectImage;
        /// <summary>
        /// 楼盘图片
        /// </summary>
        public Uri ProjectImage
        {
            get
            {
                return projectImage;
            }
            set
            {
                // Uri compares by value rather than by reference, so assigning a new Uri built
                // from the same address does not notify.
                if (Equals(projectImage, value))
                    return;

                projectImage = value;
                OnPropertyChanged("ProjectImage");
            }
        }

        string tag1;
        /// <summary>
        /// 标签1
        /// </summary>
        public string Tag1
        {
            get
            {
                return tag1;
            }
            set
            {
                if (string.Equals(tag1, value, StringComparison.Ordinal))
                    return;

                tag1 = value;
                // Tag1Visible is derived from Tag1, so it is raised here as well; without this, a
                // view bound to the visibility would stay stale when the tag goes from empty to
                // text or back.
                OnPropertyChanged("Tag1Visible");
                OnPropertyChanged("Tag1");
            }
        }

        string tag2;
        /// <summary>
        /// 标签2
        /// </summary>
        public string Tag2
        {
            get
            {
                return tag2;
            }
            set
            {
                if (string.Equals(tag2, value, StringComparison.Ordinal))
                    return;

                tag2 = value;
                // Same pairing as Tag1: the derived visibility flag is raised before the tag text.
                OnPropertyChanged("Tag2Visible");
                OnPropertyChanged("Tag2");
            }
        }

        string tag3;
        /// <summary>
        /// 标签3
        /// </summary>
        public string Tag3
        {
            get
            {
                return tag3;
            }
            set
            {
                if (string.Equals(tag3, value, StringComparison.Ordinal))
                    return;

                tag3 = value;
                // Raises Tag3Visible for the same reason as the other tag setters.
                OnPropertyChanged("Tag3Visible");
                OnPropertyChanged("Tag3");
            }
        }

        List<TagItem> tagList;
        /// <summary>
        /// 标签集合
        /// </summary>
        public List<TagItem> TagList
        {
            get
            {
                return tagList;
            }
            set
            {
                // List uses reference equality, so adding to or removing from the same list
                // instance raises nothing; only assigning a different list notifies.
                if (Equals(tagList, value))
                    return;

                tagList = value;
                OnPropertyChanged("TagList");
            }
        }

        public bool Tag1Visible
        {
            get
            {
                // Null and empty text both hide the tag; for example, Tag1 = "" gives false and
                // Tag1 = "New" gives true.
                if (!string.IsNullOrEmpty(Tag1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Tag2Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag2))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Tag3Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag3))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Color Tag1Color
        {
            get {
                // Each tag color is a constant hex value tied to its slot, not to the tag text.
                return Color.FromHex("#ffa509");
            }
        }

        public Color Tag2Color
        {
            get
            {
                return Color.FromHex("#7ed225");
            }
        }

        public Color Tag3Color
        {
            get
            {
                return Color.FromHex("#8795f7");
            }
        }
        string publishDate;
        /// <summary>
        /// 发布日期
        /// </summary>
        public string PublishDate
        {
            get
            {
                return publishDate;
            }
            set
            {
                // The date is stored as the given string, so any formatting has to happen before
                // it is set.
                if (string.Equals(publishDate, value, StringComparison.Ordinal))
                    return;

                publishDate = value;
                OnPropertyChanged("PublishDate");
            }
        }

        string detail;
        /// <summary>
        /// 描述
        /// </summary>
        public string Detail
        {
            get
            {
                return detail;
            }
            set
            {
                if (string.Equals(detail, value, StringComparison.Ordinal))
                    return;

                detail = value;
                OnPropertyChanged("Detail");
            }
        }

        string uintPrice;
        /// <summary>
        /// 单价
        /// </summary>
        public string UintPrice
        {
            get
            {
                return uintPrice;
            }
            set
            {
                // Unit and total prices are plain text; nothing here parses them or checks that
                // one relates to the other.
                if (string.Equals(uintPrice, value, StringComparison.Ordinal))
                    return;

                uintPrice = value;
                OnPropertyChanged("UintPrice");
            }
        }

        string totalPrice;
        /// <summary>
        /// 总价
        /// </summary>
        public string TotalPrice
        {
            get
            {
                return totalPrice;
            }
            set
            {
                if (string.Equals(totalPrice, value, StringComparison.Ordinal))
                    return;

                totalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }

        bool isHot;
        /// <summary>
        /// 是否为推荐信息
        /// </summary>
        public bool IsHot
        {
            get
            {
                return isHot;
            }
            set
            {
                // The flag is only stored; no color or visibility in this class depends on it.
                if (isHot == value)
                    return;

                isHot = value;
                OnPropertyChanged("IsHot");
            }
        }

        Command detailCommand;

        public Command DetailCommand
        {
            get
            {
                return detailCommand;
            }
            set
            {
                // The command is compared with object.Equals, so assigning the same instance again
                // is silent.
                if (Equals(detailCommand, value))
                    return;

                detailCommand = value;
                OnPropertyChanged("DetailCommand");
            }
        }
    }
}
