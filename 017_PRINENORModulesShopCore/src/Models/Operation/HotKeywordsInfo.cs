/*
 * Holds one serializable hot-keyword record for the shop: an id, type, content, search count,
 * link, link open mode and order index. String properties keep whatever value is set, but reading
 * a null one returns an empty string. Clone builds a new record by copying every property through
 * those getters.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation
{
    #region HotKeywordsInfo - 热门关键词信息实体类
    /// <summary>
    /// 热门关键词信息实体类
    /// </summary>
    [Serializable]
    public class HotKeywordsInfo
    {
        private int _RID;
        /// <summary>
        /// 记录ID
        /// </summary>
        public int RID { get { return _RID; } set { _RID = value; } }

        /// <summary>
        /// The field may hold null, but the getter returns String.Empty, so readers never see null
        /// for this value or for the other string properties below.
        /// </summary>
        private string _Keywords_Type;
        /// <summary>
        /// 关键词类型
        /// </summary>
        public string Keywords_Type { get { return (_Keywords_Type == null) ? String.Empty : _Keywords_Type; } set { _Keywords_Type = value; } }

        private string _Keywords_Content;
        /// <summary>
        /// 关键词内容
        /// </summary>
        public string Keywords_Content { get { return (_Keywords_Content == null) ? String.Empty : _Keywords_Content; } set { _Keywords_Content = value; } }

        private int _Keywords_SearchCnt;
        /// <summary>
        /// 相关搜索商品数量
        /// </summary>
        public int Keywords_SearchCnt { get { return _Keywords_SearchCnt; } set { _Keywords_SearchCnt = value; } }

        private string _Keywords_Link;
        /// <summary>
        /// 跳转链接
        /// </summary>
        public string Keywords_Link { get { return (_Keywords_Link == null) ? String.Empty : _Keywords_Link; } set { _Keywords_Link = value; } }

        private string _Link_OpenType;
        /// <summary>
        /// 跳转链接打开方式
        /// </summary>
        public string Link_OpenType { get { return (_Link_OpenType == null) ? String.Empty : _Link_OpenType; } set { _Link_OpenType = value; } }

        /// <summary>
        /// This is a plain int with no range check, and it is 0 when never set.
        /// </summary>
        private int _Order_Index;
        /// <summary>
        /// 顺序索引编号
        /// </summary>
        public int Order_Index { get { return _Order_Index; } set { _Order_Index = value; } }

        #region ==方法==========================

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public HotKeywordsInfo Clone()
        {
            // The copy goes through the public getters, so a null string in the source comes out
            // as String.Empty in the clone. For example, if Keywords_Link was never set, the
            // clone's field holds "" rather than null. Any property added later must also be
            // copied here.
            HotKeywordsInfo m = new HotKeywordsInfo();
            m.RID = this.RID;
            m.Keywords_Type = this.Keywords_Type;
            m.Keywords_Content = this.Keywords_Content;
            m.Keywords_SearchCnt = this.Keywords_SearchCnt;
            m.Keywords_Link = this.Keywords_Link;
            m.Link_OpenType = this.Link_OpenType;
            m.Order_Index = this.Order_Index;

            return m;
        }

        #endregion
    }
    #endregion
}
