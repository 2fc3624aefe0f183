/*
 * Holds one product brand as a serializable record: id, name, an input code, logo, company URL,
 * description, ordering index, three SEO strings and a status. Each of the nine string properties
 * returns an empty string while its field is null, and the two ints default to 0. Clone copies all
 * eleven properties through the getters into a new instance, so a null field in the source becomes
 * an empty string in the copy.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;

    [Serializable]
    public class BrandInfo
    {
        private int _Brand_ID;
        private string _Brand_Name;
        /// <summary>
        /// _Input_Code is kept as its own string. Nothing here derives it from _Brand_Name or
        /// updates it when the name changes.
        /// </summary>
        private string _Input_Code;
        private string _Brand_Logo;
        /// <summary>
        /// The company URL is stored as given, with no format check.
        /// </summary>
        private string _Company_URL;
        private string _Brand_Desc;
        /// <summary>
        /// _Order_Index defaults to 0 and accepts any int, including duplicates across brands.
        /// </summary>
        private int _Order_Index;
        private string _SEO_Title;
        private string _SEO_Keywords;
        private string _SEO_Description;
        private string _Status;

        public BrandInfo Clone()
        {
            return new BrandInfo
            {
                Brand_ID = Brand_ID,
                Brand_Name = Brand_Name,
                Input_Code = Input_Code,
                Brand_Logo = Brand_Logo,
                Company_URL = Company_URL,
                Brand_Desc = Brand_Desc,
                Order_Index = Order_Index,
                SEO_Title = SEO_Title,
                SEO_Keywords = SEO_Keywords,
                SEO_Description = SEO_Description,
                Status = Status
            };
        }

        public int Brand_ID
        {
            get { return _Brand_ID; }
            set { _Brand_ID = value; }
        }

        public string Brand_Name
        {
            get
            {
                if (_Brand_Name == null)
                {
                    return string.Empty;
                }
                return _Brand_Name;
            }
            set { _Brand_Name = value; }
        }

        public string Input_Code
        {
            get
            {
                if (_Input_Code == null)
                {
                    return string.Empty;
                }
                return _Input_Code;
            }
            set { _Input_Code = value; }
        }

        public string Brand_Logo
        {
            get
            {
                if (_Brand_Logo == null)
                {
                    return string.Empty;
                }
                return _Brand_Logo;
            }
            set { _Brand_Logo = value; }
        }

        public string Company_URL
        {
            get
            {
                if (_Company_URL == null)
                {
                    return string.Empty;
                }
                return _Company_URL;
            }
            set { _Company_URL = value; }
        }

        /// <summary>
        /// The description is returned exactly as stored, with no length limit; an unset one reads
        /// as "".
        /// </summary>
        public string Brand_Desc
        {
            get
            {
                if (_Brand_Desc == null)
                {
                    return string.Empty;
                }
                return _Brand_Desc;
            }
            set { _Brand_Desc = value; }
        }

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        /// <summary>
        /// The three SEO strings are independent of Brand_Name and Brand_Desc. An unset SEO title
        /// reads as an empty string rather than falling back to the brand name.
        /// </summary>
        public string SEO_Title
        {
            get
            {
                if (_SEO_Title == null)
                {
                    return string.Empty;
                }
                return _SEO_Title;
            }
            set { _SEO_Title = value; }
        }

        public string SEO_Keywords
        {
            get
            {
                if (_SEO_Keywords == null)
                {
                    return string.Empty;
                }
                return _SEO_Keywords;
            }
            set { _SEO_Keywords = value; }
        }

        public string SEO_Description
        {
            get
            {
                if (_SEO_Description == null)
                {
                    return string.Empty;
                }
                return _SEO_Description;
            }
            set { _SEO_Description = value; }
        }

        /// <summary>
        /// Status accepts any string and reads as "" when unset.
        /// </summary>
        public string Status
        {
            get
            {
                if (_Status == null)
                {
                    return string.Empty;
                }
                return _Status;
            }
            set { _Status = value; }
        }
    }
}
