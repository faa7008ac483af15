/*
 * Holds news data in several shapes. NewsDataOutput wraps a list of NewsDto. NewsItem is a display
 * item with a computed selection color and an assignable command. NewsDetailDto and NewsDetail
 * each carry a single article. NewsItem mirrors NewsDto's fields under capitalized names, and
 * nothing here converts one into the other.
 */
using System.Collections.Generic;

namespace FenviVex.Services
{
    public class NewsDataOutput:Models.BaseDto
    {
        public List<NewsDto> Items { get; set; }
    }

    public class NewsItem
    {
        public string Title { get; set; }
        public bool IsSelected { get; set; }

        /// <summary>
        /// Recomputed on each read: #afafaf while IsSelected is true, #333333 otherwise. Changing
        /// IsSelected raises no notification, so a binding sees the new color only when it reads
        /// the property again.
        /// </summary>
        public Xamarin.Forms.Color SelectedColor
        {
            get
            {
                if (IsSelected)
                {
                    return Xamarin.Forms.Color.FromHex("#afafaf");
                }
                return Xamarin.Forms.Color.FromHex("#333333");

            }
        }
        public string CategoryCode { get; set; }
        public string CategoryName { get; set; }
        public string ImageUrl { get; set; }
        public bool IsPublic { get; set; }
        public string PublishedTime { get; set; }
        public bool IsShareable { get; set; }
        public string ShareUrl { get; set; }
        public int Id { get; set; }
        public Xamarin.Forms.Command ItemCommand { get; set; }
    }

    public class NewsDto : Models.BaseDto
    {
        public string title { get; set; }
        public string categoryCode { get; set; }
        public string categoryName { get; set; }
        public string imageUrl { get; set; }
        public bool isPublic { get; set; }
        public string publishedTime { get; set; }
        public bool isShareable { get; set; }
        public string shareUrl { get; set; }
        public int id { get; set; }
    }

    public class NewsDetailDto:Models.BaseDto
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string ImageUrl { get; set; }
        public string PublishedTime { get; set; }
        /// <summary>
        /// Unlike the other members, this one keeps a lower-case name; NewsDetail spells it
        /// CategoryName.
        /// </summary>
        public string categoryName { get; set; }
        public string ShareUrl { get; set; }
        public int ID { get; set; }
    }

    public class NewsDetail:Models.BaseDto
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string ImageUrl { get; set; }
        public string PublishedTime { get; set; }
        public string ShareUrl { get; set; }
        public int ID { get; set; }
        public string CategoryName { get; set; }
    }
}
