/*
 * Holds everything about one product: identifiers and codes, prices, texts, flags, counters, SEO
 * fields and creator details. It also holds three child lists: ImageList, Attributes and SKUList.
 * Every string getter turns null into string.Empty, and each list is created empty on first read,
 * so a freshly constructed product can be filled or displayed without null checks. Clone copies
 * every scalar property, then rebuilds each list from per-item clones; SKUInfo.Clone in turn
 * clones its Items, so the copy is independent all the way down.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 商品信息
    /// </summary>
    [Serializable]
    public class ProductInfo
    {
        #region GeneratedCode

        /// <summary>
        /// The child models ProductImageInfo, ProductAttributeInfo and SKUInfo each carry their own
        /// Product_ID. Adding an item to a list here neither sets nor checks that ID against this
        /// one.
        /// </summary>
        private Int32 _Product_ID;
        public Int32 Product_ID
        {
            get { return this._Product_ID; }
            set { this._Product_ID = value; }
        }

        /// <summary>
        /// ProductType_ID, ProductCategory_ID and Brand_ID are bare ints defaulting to 0. Nothing
        /// in this class checks that Attributes belong to the type named here.
        /// </summary>
        private Int32 _ProductType_ID;
        public Int32 ProductType_ID
        {
            get { return this._ProductType_ID; }
            set { this._ProductType_ID = value; }
        }

        private Int32 _ProductCategory_ID;
        public Int32 ProductCategory_ID
        {
            get { return this._ProductCategory_ID; }
            set { this._ProductCategory_ID = value; }
        }

        private Int32 _Brand_ID;
        public Int32 Brand_ID
        {
            get { return this._Brand_ID; }
            set { this._Brand_ID = value; }
        }

        /// <summary>
        /// Product_Code, GoodsNo and Input_Code are separate strings with no format, uniqueness or
        /// length check here; each reads as string.Empty when unset.
        /// </summary>
        private String _Product_Code;
        public String Product_Code
        {
            get { return this._Product_Code == null ? string.Empty: this._Product_Code;}
            set { this._Product_Code = value; }
        }

        private String _GoodsNo;
        public String GoodsNo
        {
            get { return this._GoodsNo == null ? string.Empty: this._GoodsNo;}
            set { this._GoodsNo = value; }
        }
        
        private String _Product_Name;
        public String Product_Name
        {
            get { return this._Product_Name == null ? string.Empty: this._Product_Name;}
            set { this._Product_Name = value; }
        }
        
        private String _Input_Code;
        public String Input_Code
        {
            get { return this._Input_Code == null ? string.Empty: this._Input_Code;}
            set { this._Input_Code = value; }
        }
        
        private String _Unit;
        /// <summary>
        /// 单位
        /// </summary>
        public String Unit
        {
            get { return this._Unit == null ? string.Empty: this._Unit;}
            set { this._Unit = value; }
        }
        
        /// <summary>
        /// Decimal keeps money exact in base ten. For example, 0.10m + 0.20m equals 0.30m exactly,
        /// whereas the same sum in double is not exactly 0.3.
        /// </summary>
        private Decimal _Price;
        public Decimal Price
        {
            get { return this._Price; }
            set { this._Price = value; }
        }

        /// <summary>
        /// Market_Price is stored independently of Price; nothing here requires one to be above,
        /// below or equal to the other.
        /// </summary>
        private Decimal _Market_Price;
        public Decimal Market_Price
        {
            get { return this._Market_Price; }
            set { this._Market_Price = value; }
        }

        private Int32 _Order_Index;
        public Int32 Order_Index
        {
            get { return this._Order_Index; }
            set { this._Order_Index = value; }
        }

        private String _Promotion_Image;
        public String Promotion_Image
        {
            get { return this._Promotion_Image == null ? string.Empty: this._Promotion_Image;}
            set { this._Promotion_Image = value; }
        }
        
        private String _Product_ShortDesc;
        public String Product_ShortDesc
        {
            get { return this._Product_ShortDesc == null ? string.Empty: this._Product_ShortDesc;}
            set { this._Product_ShortDesc = value; }
        }
        
        private String _Product_Desc;
        public String Product_Desc
        {
            get { return this._Product_Desc == null ? string.Empty: this._Product_Desc;}
            set { this._Product_Desc = value; }
        }
        
        private String _SaleSupport_Desc;
        public String SaleSupport_Desc
        {
            get { return this._SaleSupport_Desc == null ? string.Empty: this._SaleSupport_Desc;}
            set { this._SaleSupport_Desc = value; }
        }
        
        private String _Parameters_Desc;
        public String Parameters_Desc
        {
            get { return this._Parameters_Desc == null ? string.Empty: this._Parameters_Desc;}
            set { this._Parameters_Desc = value; }
        }
        
        private String _PackingList_Desc;
        public String PackingList_Desc
        {
            get { return this._PackingList_Desc == null ? string.Empty: this._PackingList_Desc;}
            set { this._PackingList_Desc = value; }
        }
        
        private String _AdditionalInfo;
        public String AdditionalInfo
        {
            get { return this._AdditionalInfo == null ? string.Empty: this._AdditionalInfo;}
            set { this._AdditionalInfo = value; }
        }
        
        /// <summary>
        /// A flat string kept beside the Attributes list. No code in this class builds one from the
        /// other, so changing either one leaves the other unchanged.
        /// </summary>
        private String _AttributesString;
        public String AttributesString
        {
            get { return this._AttributesString == null ? string.Empty: this._AttributesString;}
            set { this._AttributesString = value; }
        }
        
        /// <summary>
        /// Byte limits Stars to 0 through 255. Assigning a larger int needs a cast, and in the
        /// default unchecked context (byte)300 becomes 44.
        /// </summary>
        private Byte _Stars;
        public Byte Stars
        {
            get { return this._Stars; }
            set { this._Stars = value; }
        }

        /// <summary>
        /// Plain int with no lower bound enforced; zero or a negative value is accepted here.
        /// </summary>
        private Int32 _Min_Order_Count;
        /// <summary>
        /// 最低订购数量
        /// </summary>
        public Int32 Min_Order_Count
        {
            get { return this._Min_Order_Count; }
            set { this._Min_Order_Count = value; }
        }

        /// <summary>
        /// Stock_Count is held apart from the Stock of each SKUInfo in SKUList; nothing here sums
        /// or compares them.
        /// </summary>
        private Int32 _Stock_Count;
        public Int32 Stock_Count
        {
            get { return this._Stock_Count; }
            set { this._Stock_Count = value; }
        }

        /// <summary>
        /// Weight is a whole number, so a fractional amount cannot be stored at this scale. SKUInfo
        /// has its own Weight that is not linked to this one.
        /// </summary>
        private Int32 _Weight;
        /// <summary>
        /// 重量
        /// </summary>
        public Int32 Weight
        {
            get { return this._Weight; }
            set { this._Weight = value; }
        }

        /// <summary>
        /// Is_New, Is_Commend, Is_Hot, Is_Promotional and Is_Has_SKU are string flags, not bools.
        /// This class gives no meaning to particular values, and an unset flag reads as
        /// string.Empty.
        /// </summary>
        private String _Is_New;
        public String Is_New
        {
            get { return this._Is_New == null ? string.Empty: this._Is_New;}
            set { this._Is_New = value; }
        }
        
        private String _Is_Commend;
        public String Is_Commend
        {
            get { return this._Is_Commend == null ? string.Empty: this._Is_Commend;}
            set { this._Is_Commend = value; }
        }
        
        private String _Is_Hot;
        public String Is_Hot
        {
            get { return this._Is_Hot == null ? string.Empty: this._Is_Hot;}
            set { this._Is_Hot = value; }
        }
        
        private String _Is_Promotional;
        public String Is_Promotional
        {
            get { return this._Is_Promotional == null ? string.Empty: this._Is_Promotional;}
            set { this._Is_Promotional = value; }
        }
        
        /// <summary>
        /// Is_Has_SKU is not derived from SKUList; a product can carry SKUs with this flag empty,
        /// or the reverse.
        /// </summary>
        private String _Is_Has_SKU;
        public String Is_Has_SKU
        {
            get { return this._Is_Has_SKU == null ? string.Empty: this._Is_Has_SKU;}
            set { this._Is_Has_SKU = value; }
        }
        
        /// <summary>
        /// Hit_Count, Take_Count, Order_Count and Share_Count are plain settable ints with no
        /// increment logic here. Int32 tops out at 2,147,483,647.
        /// </summary>
        private Int32 _Hit_Count;
        public Int32 Hit_Count
        {
            get { return this._Hit_Count; }
            set { this._Hit_Count = value; }
        }

        private Int32 _Take_Count;
        public Int32 Take_Count
        {
            get { return this._Take_Count; }
            set { this._Take_Count = value; }
        }

        private Int32 _Order_Count;
        public Int32 Order_Count
        {
            get { return this._Order_Count; }
            set { this._Order_Count = value; }
        }

        private String _Is_Support_Comment;
        /// <summary>
        /// 是否支持评论
        /// </summary>
        public String Is_Support_Comment
        {
            get { return this._Is_Support_Comment == null ? string.Empty: this._Is_Support_Comment;}
            set { this._Is_Support_Comment = value; }
        }
        
        /// <summary>
        /// Comment_Count is stored rather than computed. Nothing keeps it equal to Haoping_Count +
        /// Zhongping_Count + Chaping_Count; for example, 5 + 3 + 1 = 9 is never checked against it.
        /// </summary>
        private Int32 _Comment_Count;
        /// <summary>
        /// 评论数量
        /// </summary>
        public Int32 Comment_Count
        {
            get { return this._Comment_Count; }
            set { this._Comment_Count = value; }
        }

        private Int32 _Haoping_Count;
        /// <summary>
        /// 好评数量
        /// </summary>
        public Int32 Haoping_Count
        {
            get { return this._Haoping_Count; }
            set { this._Haoping_Count = value; }
        }

        private Int32 _Zhongping_Count;
        /// <summary>
        /// 中评数量
        /// </summary>
        public Int32 Zhongping_Count
        {
            get { return this._Zhongping_Count; }
            set { this._Zhongping_Count = value; }
        }

        private Int32 _Chaping_Count;
        /// <summary>
        /// 差评数量
        /// </summary>
        public Int32 Chaping_Count
        {
            get { return this._Chaping_Count; }
            set { this._Chaping_Count = value; }
        }

        private Int32 _Share_Count;
        public Int32 Share_Count
        {
            get { return this._Share_Count; }
            set { this._Share_Count = value; }
        }

        /// <summary>
        /// Product_Image1 and Product_Leaflet are single strings separate from ImageList; setting
        /// one does not add to or change the list.
        /// </summary>
        private String _Product_Image1;
        public String Product_Image1
        {
            get { return this._Product_Image1 == null ? string.Empty: this._Product_Image1;}
            set { this._Product_Image1 = value; }
        }
        
        private String _Product_Leaflet;
        public String Product_Leaflet
        {
            get { return this._Product_Leaflet == null ? string.Empty: this._Product_Leaflet;}
            set { this._Product_Leaflet = value; }
        }
        
        private String _SEO_Title;
        /// <summary>
        /// SEO标题
        /// </summary>
        public String SEO_Title
        {
            get { return this._SEO_Title == null ? string.Empty: this._SEO_Title;}
            set { this._SEO_Title = value; }
        }
        
        private String _SEO_Keywords;
        /// <summary>
        /// SEO关键词
        /// </summary>
        public String SEO_Keywords
        {
            get { return this._SEO_Keywords == null ? string.Empty: this._SEO_Keywords;}
            set { this._SEO_Keywords = value; }
        }
        
        private String _SEO_Description;
        /// <summary>
        /// SEO描述
        /// </summary>
        public String SEO_Description
        {
            get { return this._SEO_Description == null ? string.Empty: this._SEO_Description;}
            set { this._SEO_Description = value; }
        }
        
        /// <summary>
        /// DateTime.MinValue until assigned, since nothing in this class sets a creation time.
        /// </summary>
        private DateTime _Create_Date;
        public DateTime Create_Date
        {
            get { return this._Create_Date; }
            set { this._Create_Date = value; }
        }

        private String _Operator_Code;
        /// <summary>
        /// 创建人编码
        /// </summary>
        public String Operator_Code
        {
            get { return this._Operator_Code == null ? string.Empty: this._Operator_Code;}
            set { this._Operator_Code = value; }
        }
        
        private String _Operator_Name;
        /// <summary>
        /// 创建人
        /// </summary>
        public String Operator_Name
        {
            get { return this._Operator_Name == null ? string.Empty: this._Operator_Name;}
            set { this._Operator_Name = value; }
        }
        
        /// <summary>
        /// Status is a free string with no allowed values enforced here.
        /// </summary>
        private String _Status;
        public String Status
        {
            get { return this._Status == null ? string.Empty: this._Status;}
            set { this._Status = value; }
        }
        #endregion
        #region List
        /// <summary>
        /// ImageList, Attributes and SKUList all follow the same pattern. Each backing field stays
        /// null until its property is read or assigned. The getter replaces a null field, including
        /// one set explicitly to null, with a new empty list.
        /// </summary>
        private List<ProductImageInfo> _ImageList;
        public List<ProductImageInfo> ImageList
        {
            get
            {
                if (this._ImageList == null)
                {
                    this._ImageList = new List<ProductImageInfo>();
                }
                return this._ImageList;
            }
            set { this._ImageList = value; }
        }
        
        private List<ProductAttributeInfo> _Attributes;
        public List<ProductAttributeInfo> Attributes
        {
            get
            {
                if (this._Attributes == null)
                {
                    this._Attributes = new List<ProductAttributeInfo>();
                }
                return this._Attributes;
            }
            set { this._Attributes = value; }
        }

        private List<SKUInfo> _SKUList;
        public List<SKUInfo> SKUList
        {
            get
            {
                if (this._SKUList == null)
                {
                    this._SKUList = new List<SKUInfo>();
                }
                return this._SKUList;
            }
            set { this._SKUList = value; }
        }
        #endregion
        
        #region Clone
        /// <summary>
        /// Copies scalars through their getters, so any null string on the source becomes
        /// string.Empty on the copy. Price, Market_Price, Stars and the DateTime are value types
        /// copied outright.
        /// </summary>
        public ProductInfo Clone()
        {
            ProductInfo p = new ProductInfo();
            p.Product_ID = this.Product_ID;
            p.ProductType_ID = this.ProductType_ID;
            p.ProductCategory_ID = this.ProductCategory_ID;
            p.Brand_ID = this.Brand_ID;
            p.Product_Code = this.Product_Code;
            p.GoodsNo = this.GoodsNo;
            p.Product_Name = this.Product_Name;
            p.Input_Code = this.Input_Code;
            p.Unit = this.Unit;
            p.Price = this.Price;
            p.Market_Price = this.Market_Price;
            p.Order_Index = this.Order_Index;
            p.Promotion_Image = this.Promotion_Image;
            p.Product_ShortDesc = this.Product_ShortDesc;
            p.Product_Desc = this.Product_Desc;
            p.SaleSupport_Desc = this.SaleSupport_Desc;
            p.Parameters_Desc = this.Parameters_Desc;
            p.PackingList_Desc = this.PackingList_Desc;
            p.AdditionalInfo = this.AdditionalInfo;
            p.AttributesString = this.AttributesString;
            p.Stars = this.Stars;
            p.Min_Order_Count = this.Min_Order_Count;
            p.Stock_Count = this.Stock_Count;
            p.Weight = this.Weight;
            p.Is_New = this.Is_New;
            p.Is_Commend = this.Is_Commend;
            p.Is_Hot = this.Is_Hot;
            p.Is_Has_SKU = this.Is_Has_SKU;
            p.Is_Promotional = this.Is_Promotional;
            p.Hit_Count = this.Hit_Count;
            p.Take_Count = this.Take_Count;
            p.Order_Count = this.Order_Count;
            p.Is_Support_Comment = this.Is_Support_Comment;
            p.Comment_Count = this.Comment_Count;
            p.Haoping_Count = this.Haoping_Count;
            p.Zhongping_Count = this.Zhongping_Count;
            p.Chaping_Count = this.Chaping_Count;
            p.Share_Count = this.Share_Count;
            p.Product_Image1 = this.Product_Image1;
            p.Product_Leaflet = this.Product_Leaflet;
            p.SEO_Title = this.SEO_Title;
            p.SEO_Keywords = this.SEO_Keywords;
            p.SEO_Description = this.SEO_Description;
            p.Create_Date = this.Create_Date;
            p.Operator_Code = this.Operator_Code;
            p.Operator_Name = this.Operator_Name;
            p.Status = this.Status;
            // Reading ImageList, Attributes and SKUList here creates empty lists on the source if
            // they were still null. Each list is then rebuilt from per-item clones; a null entry
            // in any of them would throw NullReferenceException.
            List<ProductImageInfo> ImageListList = new List<ProductImageInfo>();
            foreach (ProductImageInfo var in this.ImageList)
            {
                ImageListList.Add(var.Clone());
            }
            p.ImageList = ImageListList;
            List<ProductAttributeInfo> AttributesList = new List<ProductAttributeInfo>();
            foreach (ProductAttributeInfo var in this.Attributes)
            {
                AttributesList.Add(var.Clone());
            }
            p.Attributes = AttributesList;
            // SKUInfo.Clone also deep-copies its Items. Editing an SKU item on the copy therefore
            // leaves the original product's SKUs unchanged.
            List<SKUInfo> SKUListList = new List<SKUInfo>();
            foreach (SKUInfo var in this.SKUList)
            {
                SKUListList.Add(var.Clone());
            }
            p.SKUList = SKUListList;
            return p;
        }
        #endregion
    }
}
