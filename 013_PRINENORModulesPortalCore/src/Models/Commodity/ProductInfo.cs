/*
 * Holds one product as a serializable in-memory record and gives a way to copy it. Counts,
 * identifiers, prices, the star value and the creation time are plain value fields that default to
 * zero or DateTime.MinValue. Every text member keeps a nullable backing string but reads back as
 * an empty string, and the image collection is created on its first read. Clone reads each
 * property of the source into a new instance and clones each image entry into a fresh list, so the
 * copy and the source share no list. Because Clone goes through the getters, null text in the
 * source becomes empty text in the copy.
 */
using System;
using System.Collections.Generic;
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    /// <summary>
    /// 商品信息
    /// </summary>
    [System.SerializableAttribute()]
    public class ProductInfo
    {
        //
        // // 属性集合
        //

        int _Product_ID;
        /// <summary>
		/// 商品内码
		/// 数据表:tw_Product, 字段名:Product_ID
		///</summary>
        public int Product_ID
        {
            // Returns the stored identifier unchanged; on a new instance nothing has set it yet,
            // so it reads 0, and no code here tells a real identifier from that default.
            get
            {
                return this._Product_ID;
            }
            set
            {
                this._Product_ID = value;
            }
        }

        /// <summary>
        /// Binary serialization under the Serializable attribute stores backing fields such as this
        /// one, not the properties, so the saved state holds raw field values and the empty-string
        /// mapping of the text getters plays no part in it.
        /// </summary>
        int _ProductType_ID;
        /// <summary>
		/// 所属商品类型
		/// 数据表:tw_Product, 字段名:ProductType_ID
		///</summary>
        public int ProductType_ID
        {
            get
            {
                return this._ProductType_ID;
            }
            set
            {
                this._ProductType_ID = value;
            }
        }

        /// <summary>
        /// The category and brand identifiers are plain ints; zero is their default and nothing
        /// here checks that they point to existing records.
        /// </summary>
        int _ProductCategory_ID;
        /// <summary>
		/// 所属商品分类
		/// 数据表:tw_Product, 字段名:ProductCategory_ID
		///</summary>
        public int ProductCategory_ID
        {
            get
            {
                return this._ProductCategory_ID;
            }
            set
            {
                this._ProductCategory_ID = value;
            }
        }

        int _Brand_ID;
        /// <summary>
		/// 品牌
		/// 数据表:tw_Product, 字段名:Brand_ID
		///</summary>
        public int Brand_ID
        {
            get
            {
                return this._Brand_ID;
            }
            set
            {
                this._Brand_ID = value;
            }
        }

        string _Product_Code;
        /// <summary>
		/// 商品编码
		/// 数据表:tw_Product, 字段名:Product_Code
		///</summary>
        public string Product_Code
        {
            get
            {
                // The null test turns an unset code into an empty string, so callers can read
                // Length or concatenate without a null check; for example a new instance gives an
                // empty Product_Code while _Product_Code itself stays null. The same rule is
                // repeated in each text getter of this class.
                if (this._Product_Code == null)
                {
                    return string.Empty;
                }
                return this._Product_Code;
            }
            // The setter stores whatever it gets, null included, without trimming or length
            // checks; the mapping to empty text happens only when the value is read back.
            set
            {
                this._Product_Code = value;
            }
        }

        string _GoodsNo;
        /// <summary>
		/// 条形码
		/// 数据表:tw_Product, 字段名:GoodsNo
		///</summary>
        public string GoodsNo
        {
            get
            {
                if (this._GoodsNo == null)
                {
                    return string.Empty;
                }
                return this._GoodsNo;
            }
            set
            {
                this._GoodsNo = value;
            }
        }

        string _Product_Name;
        /// <summary>
		/// 商品名称
		/// 数据表:tw_Product, 字段名:Product_Name
		///</summary>
        public string Product_Name
        {
            get
            {
                if (this._Product_Name == null)
                {
                    return string.Empty;
                }
                return this._Product_Name;
            }
            set
            {
                this._Product_Name = value;
            }
        }

        string _Input_Code;
        /// <summary>
		/// 输入码
		/// 数据表:tw_Product, 字段名:Input_Code
		///</summary>
        public string Input_Code
        {
            get
            {
                if (this._Input_Code == null)
                {
                    return string.Empty;
                }
                return this._Input_Code;
            }
            set
            {
                this._Input_Code = value;
            }
        }

        string _Unit;
        /// <summary>
		/// 计量单位
		/// 数据表:tw_Product, 字段名:Unit
		///</summary>
        public string Unit
        {
            get
            {
                if (this._Unit == null)
                {
                    return string.Empty;
                }
                return this._Unit;
            }
            set
            {
                this._Unit = value;
            }
        }

        /// <summary>
        /// Prices use decimal, which holds base-ten fractions exactly, so 0.10 plus 0.20 is exactly
        /// 0.30 rather than a nearby binary value; no rounding, sign check or currency handling is
        /// applied here.
        /// </summary>
        decimal _Price;
        /// <summary>
		/// 建议零售价
		/// 数据表:tw_Product, 字段名:Price
		///</summary>
        public decimal Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
            }
        }

        /// <summary>
        /// Market_Price is kept apart from Price and nothing in this class compares them, so a
        /// market price below the suggested retail price is accepted as given.
        /// </summary>
        decimal _Market_Price;
        /// <summary>
		/// 市场价格
		/// 数据表:tw_Product, 字段名:Market_Price
		///</summary>
        public decimal Market_Price
        {
            get
            {
                return this._Market_Price;
            }
            set
            {
                this._Market_Price = value;
            }
        }

        /// <summary>
        /// A plain integer with no range check; how it orders products is decided by the code that
        /// reads it, not here.
        /// </summary>
        int _Order_Index;
        /// <summary>
		/// 排序值
		/// 数据表:tw_Product, 字段名:Order_Index
		///</summary>
        public int Order_Index
        {
            get
            {
                return this._Order_Index;
            }
            set
            {
                this._Order_Index = value;
            }
        }

        string _Promotion_Image;
        /// <summary>
		/// 主推图片
		/// 数据表:tw_Product, 字段名:Promotion_Image
		///</summary>
        public string Promotion_Image
        {
            get
            {
                if (this._Promotion_Image == null)
                {
                    return string.Empty;
                }
                return this._Promotion_Image;
            }
            set
            {
                this._Promotion_Image = value;
            }
        }

        string _Product_ShortDesc;
        /// <summary>
		/// 商品简介
		/// 数据表:tw_Product, 字段名:Product_ShortDesc
		///</summary>
        public string Product_ShortDesc
        {
            get
            {
                if (this._Product_ShortDesc == null)
                {
                    return string.Empty;
                }
                return this._Product_ShortDesc;
            }
            set
            {
                this._Product_ShortDesc = value;
            }
        }

        string _Product_Desc;
        /// <summary>
		/// 商品描述
		/// 数据表:tw_Product, 字段名:Product_Desc
		///</summary>
        public string Product_Desc
        {
            get
            {
                if (this._Product_Desc == null)
                {
                    return string.Empty;
                }
                return this._Product_Desc;
            }
            set
            {
                this._Product_Desc = value;
            }
        }

        string _SaleSupport_Desc;
        /// <summary>
		/// 售后服务
		/// 数据表:tw_Product, 字段名:SaleSupport_Desc
		///</summary>
        public string SaleSupport_Desc
        {
            get
            {
                if (this._SaleSupport_Desc == null)
                {
                    return string.Empty;
                }
                return this._SaleSupport_Desc;
            }
            set
            {
                this._SaleSupport_Desc = value;
            }
        }

        string _Parameters_Desc;
        /// <summary>
		/// 产品参数
		/// 数据表:tw_Product, 字段名:Parameters_Desc
		///</summary>
        public string Parameters_Desc
        {
            get
            {
                if (this._Parameters_Desc == null)
                {
                    return string.Empty;
                }
                return this._Parameters_Desc;
            }
            set
            {
                this._Parameters_Desc = value;
            }
        }

        string _PackingList_Desc;
        /// <summary>
		/// 包装列表
		/// 数据表:tw_Product, 字段名:PackingList_Desc
		///</summary>
        public string PackingList_Desc
        {
            get
            {
                if (this._PackingList_Desc == null)
                {
                    return string.Empty;
                }
                return this._PackingList_Desc;
            }
            set
            {
                this._PackingList_Desc = value;
            }
        }

        /// <summary>
        /// Stars is a byte, so it holds only 0 to 255; an int must be cast to assign it, and in an
        /// unchecked context (byte)300 keeps the low eight bits and becomes 44.
        /// </summary>
        byte _Stars;
        /// <summary>
		/// 推荐星级
		/// 数据表:tw_Product, 字段名:Stars
		///</summary>
        public byte Stars
        {
            get
            {
                return this._Stars;
            }
            set
            {
                this._Stars = value;
            }
        }

        /// <summary>
        /// Neither this setter nor the stock setter below rejects zero or negative numbers, so any
        /// bound on order or stock quantities has to be kept by the callers.
        /// </summary>
        int _Min_Order_Count;
        /// <summary>
		/// 最低订购数
		/// 数据表:tw_Product, 字段名:Min_Order_Count
		///</summary>
        public int Min_Order_Count
        {
            get
            {
                return this._Min_Order_Count;
            }
            set
            {
                this._Min_Order_Count = value;
            }
        }

        int _Stock_Count;
        /// <summary>
		/// 库存数量
		/// 数据表:tw_Product, 字段名:Stock_Count
		///</summary>
        public int Stock_Count
        {
            get
            {
                return this._Stock_Count;
            }
            set
            {
                this._Stock_Count = value;
            }
        }

        /// <summary>
        /// Weight is stored as a whole number; any fraction has to be dropped or scaled before it
        /// is assigned.
        /// </summary>
        int _Weight;
        /// <summary>
		/// 重量
		/// 数据表:tw_Product, 字段名:Weight
		///</summary>
        public int Weight
        {
            get
            {
                return this._Weight;
            }
            set
            {
                this._Weight = value;
            }
        }

        /// <summary>
        /// The yes-or-no members such as this one are kept as text, not bool, and this class never
        /// interprets the text; an unset flag reads as an empty string, which callers must treat as
        /// their own default.
        /// </summary>
        string _Is_New;
        /// <summary>
		/// 是否新品
		/// 数据表:tw_Product, 字段名:Is_New
		///</summary>
        public string Is_New
        {
            get
            {
                if (this._Is_New == null)
                {
                    return string.Empty;
                }
                return this._Is_New;
            }
            set
            {
                this._Is_New = value;
            }
        }

        string _Is_Commend;
        /// <summary>
		/// 是否推荐
		/// 数据表:tw_Product, 字段名:Is_Commend
		///</summary>
        public string Is_Commend
        {
            get
            {
                if (this._Is_Commend == null)
                {
                    return string.Empty;
                }
                return this._Is_Commend;
            }
            set
            {
                this._Is_Commend = value;
            }
        }

        string _Is_Hot;
        /// <summary>
		/// 是否热卖
		/// 数据表:tw_Product, 字段名:Is_Hot
		///</summary>
        public string Is_Hot
        {
            get
            {
                if (this._Is_Hot == null)
                {
                    return string.Empty;
                }
                return this._Is_Hot;
            }
            set
            {
                this._Is_Hot = value;
            }
        }

        string _Is_Has_SKU;
        /// <summary>
		/// 是否有SKU
		/// 数据表:tw_Product, 字段名:Is_Has_SKU
		///</summary>
        public string Is_Has_SKU
        {
            get
            {
                if (this._Is_Has_SKU == null)
                {
                    return string.Empty;
                }
                return this._Is_Has_SKU;
            }
            set
            {
                this._Is_Has_SKU = value;
            }
        }

        /// <summary>
        /// Hit_Count and the other counters below are plain overwrite-on-set values; the class has
        /// no increment method, so raising a count means reading, adding and setting it again.
        /// </summary>
        int _Hit_Count;
        /// <summary>
		/// 浏览次数
		/// 数据表:tw_Product, 字段名:Hit_Count
		///</summary>
        public int Hit_Count
        {
            get
            {
                return this._Hit_Count;
            }
            set
            {
                this._Hit_Count = value;
            }
        }

        int _Take_Count;
        /// <summary>
		/// 收藏数（喜欢人数）
		/// 数据表:tw_Product, 字段名:Take_Count
		///</summary>
        public int Take_Count
        {
            get
            {
                return this._Take_Count;
            }
            set
            {
                this._Take_Count = value;
            }
        }

        int _Order_Count;
        /// <summary>
		/// 订购数
		/// 数据表:tw_Product, 字段名:Order_Count
		///</summary>
        public int Order_Count
        {
            get
            {
                return this._Order_Count;
            }
            set
            {
                this._Order_Count = value;
            }
        }

        string _Is_Support_Comment;
        /// <summary>
		/// 是否支持评论
		/// 数据表:tw_Product, 字段名:Is_Support_Comment
		///</summary>
        public string Is_Support_Comment
        {
            get
            {
                if (this._Is_Support_Comment == null)
                {
                    return string.Empty;
                }
                return this._Is_Support_Comment;
            }
            set
            {
                this._Is_Support_Comment = value;
            }
        }

        int _Comment_Count;
        /// <summary>
		/// 评论数
		/// 数据表:tw_Product, 字段名:Comment_Count
		///</summary>
        public int Comment_Count
        {
            get
            {
                return this._Comment_Count;
            }
            set
            {
                this._Comment_Count = value;
            }
        }

        /// <summary>
        /// The good, neutral and bad review counts are not tied to Comment_Count here; nothing
        /// checks that their sum equals it.
        /// </summary>
        int _Haoping_Count;
        /// <summary>
		/// 好评数
		/// 数据表:tw_Product, 字段名:Haoping_Count
		///</summary>
        public int Haoping_Count
        {
            get
            {
                return this._Haoping_Count;
            }
            set
            {
                this._Haoping_Count = value;
            }
        }

        int _Zhongping_Count;
        /// <summary>
		/// 中评数
		/// 数据表:tw_Product, 字段名:Zhongping_Count
		///</summary>
        public int Zhongping_Count
        {
            get
            {
                return this._Zhongping_Count;
            }
            set
            {
                this._Zhongping_Count = value;
            }
        }

        int _Chaping_Count;
        /// <summary>
		/// 差评数
		/// 数据表:tw_Product, 字段名:Chaping_Count
		///</summary>
        public int Chaping_Count
        {
            get
            {
                return this._Chaping_Count;
            }
            set
            {
                this._Chaping_Count = value;
            }
        }

        int _Share_Count;
        /// <summary>
		/// 分享(转发)次数
		/// 数据表:tw_Product, 字段名:Share_Count
		///</summary>
        public int Share_Count
        {
            get
            {
                return this._Share_Count;
            }
            set
            {
                this._Share_Count = value;
            }
        }

        /// <summary>
        /// Holds the image reference as text only; it is independent of ImageList, and nothing here
        /// keeps the two in step.
        /// </summary>
        string _Product_Image1;
        /// <summary>
		/// 主图1
		/// 数据表:tw_Product, 字段名:Product_Image1
		///</summary>
        public string Product_Image1
        {
            get
            {
                if (this._Product_Image1 == null)
                {
                    return string.Empty;
                }
                return this._Product_Image1;
            }
            set
            {
                this._Product_Image1 = value;
            }
        }

        string _Product_Image_Is_ShowInView;
        /// <summary>
		/// 产品图是否展示
		/// 数据表:tw_Product, 字段名:Product_Image_Is_ShowInView
		///</summary>
        public string Product_Image_Is_ShowInView
        {
            get
            {
                if (this._Product_Image_Is_ShowInView == null)
                {
                    return string.Empty;
                }
                return this._Product_Image_Is_ShowInView;
            }
            set
            {
                this._Product_Image_Is_ShowInView = value;
            }
        }

        string _SEO_Title;
        /// <summary>
		/// SEO标题
		/// 数据表:tw_Product, 字段名:SEO_Title
		///</summary>
        public string SEO_Title
        {
            get
            {
                if (this._SEO_Title == null)
                {
                    return string.Empty;
                }
                return this._SEO_Title;
            }
            set
            {
                this._SEO_Title = value;
            }
        }

        string _SEO_Keywords;
        /// <summary>
		/// SEO关键字
		/// 数据表:tw_Product, 字段名:SEO_Keywords
		///</summary>
        public string SEO_Keywords
        {
            get
            {
                if (this._SEO_Keywords == null)
                {
                    return string.Empty;
                }
                return this._SEO_Keywords;
            }
            set
            {
                this._SEO_Keywords = value;
            }
        }

        string _SEO_Description;
        /// <summary>
		/// SEO描述
		/// 数据表:tw_Product, 字段名:SEO_Description
		///</summary>
        public string SEO_Description
        {
            get
            {
                if (this._SEO_Description == null)
                {
                    return string.Empty;
                }
                return this._SEO_Description;
            }
            set
            {
                this._SEO_Description = value;
            }
        }

        /// <summary>
        /// An unset DateTime field holds DateTime.MinValue, and its Kind is whatever the assigned
        /// value carried; the setter does no conversion between local and universal time.
        /// </summary>
        DateTime _Create_Date;
        /// <summary>
		/// 创建时间
		/// 数据表:tw_Product, 字段名:Create_Date
		///</summary>
        public DateTime Create_Date
        {
            get
            {
                return this._Create_Date;
            }
            set
            {
                this._Create_Date = value;
            }
        }

        string _Operator_Code;
        /// <summary>
		/// 操作人编码
		/// 数据表:tw_Product, 字段名:Operator_Code
		///</summary>
        public string Operator_Code
        {
            get
            {
                if (this._Operator_Code == null)
                {
                    return string.Empty;
                }
                return this._Operator_Code;
            }
            set
            {
                this._Operator_Code = value;
            }
        }

        string _Operator_Name;
        /// <summary>
		/// 操作人名称
		/// 数据表:tw_Product, 字段名:Operator_Name
		///</summary>
        public string Operator_Name
        {
            get
            {
                if (this._Operator_Name == null)
                {
                    return string.Empty;
                }
                return this._Operator_Name;
            }
            set
            {
                this._Operator_Name = value;
            }
        }

        string _Status;
        /// <summary>
		/// 状态
		/// 数据表:tw_Product, 字段名:Status
		///</summary>
        public string Status
        {
            get
            {
                if (this._Status == null)
                {
                    return string.Empty;
                }
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// Unlike the text members, this field's null is replaced on first read, so after one read
        /// the backing field itself is no longer null.
        /// </summary>
        List<ProductImageInfo> _ImageList;
        /// <summary>
		/// 商品图片集合
		/// 数据表:tw_ProductImage
		///</summary>
        public List<ProductImageInfo> ImageList
        {
            get
            {
                // Creating the list inside the getter and storing it means the getter never
                // returns null and that items added through ImageList.Add stay on this instance;
                // without the store, each read would hand out a new empty list and the added
                // images would be lost.
                if (this._ImageList == null)
                {
                    _ImageList = new List<ProductImageInfo>();
                }
                return this._ImageList;
            }
            // The setter keeps the caller's list object itself, so later changes made through the
            // caller's reference show up here; assigning null is allowed and the next read
            // replaces it with a new empty list.
            set
            {
                this._ImageList = value;
            }
        }

        /// <summary>
        /// Produces a separate ProductInfo whose values match this one as read through the getters,
        /// with its own image list of cloned entries, so edits to the copy's images or list do not
        /// reach the source.
        /// </summary>
        public ProductInfo Clone()
        {
            var model = new ProductInfo();

            // Values are copied property by property, not field by field; text read from a null
            // backing field arrives in the copy as an empty string, so the copy matches through
            // the getters but differs in its serialized fields.
            model.Product_ID = this.Product_ID;
            model.ProductType_ID = this.ProductType_ID;
            model.ProductCategory_ID = this.ProductCategory_ID;
            model.Brand_ID = this.Brand_ID;
            model.Product_Code = this.Product_Code;
            model.GoodsNo = this.GoodsNo;
            model.Product_Name = this.Product_Name;
            model.Input_Code = this.Input_Code;
            model.Unit = this.Unit;
            // decimal, int, byte and DateTime are value types, so these assignments copy the value
            // and later changes on either object stay separate.
            model.Price = this.Price;
            model.Market_Price = this.Market_Price;
            model.Order_Index = this.Order_Index;
            model.Promotion_Image = this.Promotion_Image;
            model.Product_ShortDesc = this.Product_ShortDesc;
            model.Product_Desc = this.Product_Desc;
            model.SaleSupport_Desc = this.SaleSupport_Desc;
            model.Parameters_Desc = this.Parameters_Desc;
            model.PackingList_Desc = this.PackingList_Desc;
            model.Stars = this.Stars;
            model.Min_Order_Count = this.Min_Order_Count;
            model.Stock_Count = this.Stock_Count;
            model.Weight = this.Weight;
            // The text flags are copied as strings; since strings are immutable, sharing the same
            // string object between both instances cannot let a change on one show in the other.
            model.Is_New = this.Is_New;
            model.Is_Commend = this.Is_Commend;
            model.Is_Hot = this.Is_Hot;
            model.Is_Has_SKU = this.Is_Has_SKU;
            model.Hit_Count = this.Hit_Count;
            model.Take_Count = this.Take_Count;
            model.Order_Count = this.Order_Count;
            model.Is_Support_Comment = this.Is_Support_Comment;
            model.Comment_Count = this.Comment_Count;
            model.Haoping_Count = this.Haoping_Count;
            model.Zhongping_Count = this.Zhongping_Count;
            model.Chaping_Count = this.Chaping_Count;
            model.Share_Count = this.Share_Count;
            model.Product_Image1 = this.Product_Image1;
            model.Product_Image_Is_ShowInView = this.Product_Image_Is_ShowInView;
            model.SEO_Title = this.SEO_Title;
            model.SEO_Keywords = this.SEO_Keywords;
            model.SEO_Description = this.SEO_Description;
            // Create_Date is copied as is, so the copy keeps the source's creation time rather
            // than taking the current time.
            model.Create_Date = this.Create_Date;
            model.Operator_Code = this.Operator_Code;
            model.Operator_Name = this.Operator_Name;
            // Each scalar property has its own line above; a property left out of this list would
            // keep its default value in the copy.
            model.Status = this.Status;

            // A fresh list is built instead of assigning this.ImageList, because assigning would
            // make both objects share one list and an add or remove on either would show on the
            // other.
            var imageList = new List<ProductImageInfo>();
            // Reading ImageList here runs the lazy getter, so a source whose list was null gains
            // an empty list as a side effect, and the loop then runs zero times, giving the copy
            // an empty list as well.
            foreach (var entity in this.ImageList)
            {
                // Each entry is cloned through ProductImageInfo.Clone rather than added as is, so
                // changing an image in the copy leaves the source's image untouched; a null entry
                // in the list would raise NullReferenceException at this call.
                imageList.Add(entity.Clone());
            }
            // The setter stores the new list directly, so the copy's getter returns it without
            // creating another.
            model.ImageList = imageList;

            return model;
        }
    }
}
