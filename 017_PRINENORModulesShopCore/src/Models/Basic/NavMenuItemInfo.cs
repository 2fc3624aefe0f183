/*
 * Holds one navigation menu entry as a mutable, serializable set of fields with a copy method.
 * Each string property hides a null backing field behind an empty string on read, and the int
 * fields start at zero, so a caller reading any property never gets null. Clone builds a new
 * instance by reading each property, so it carries the null-to-empty mapping into the copy.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Basic
{
    /// <summary>
    /// NavMenuItemInfo:T_NavMenuItem
    /// </summary>
    [Serializable]
    public class NavMenuItemInfo
    {
        #region Model
        private int _RID;
        private string _Item_Name;
        private string _Item_Link;
        private int _Order_Index;
        private string _Item_Type;
        private string _Open_Type;
        /// <summary>
        /// Backing fields stay null until they are set. The [Serializable] attribute serializes
        /// these fields rather than the properties, so a serialized object keeps null where the
        /// property getter would return an empty string.
        /// </summary>
        private string _Status;
        /// <summary>
        /// int_PK
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string Item_Name
        {
            get { return _Item_Name == null ? string.Empty : _Item_Name; }
            set { _Item_Name = value; }
        }
        /// <summary>
        /// 菜单链接
        /// </summary>
        public string Item_Link
        {
            get { return _Item_Link == null ? string.Empty : _Item_Link; }
            set { _Item_Link = value; }
        }
        /// <summary>
        /// 显示顺序
        /// </summary>
        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }
        /// <summary>
        /// 菜单类型
        /// </summary>
        public string Item_Type
        {
            get { return _Item_Type == null ? string.Empty : _Item_Type; }
            set { _Item_Type = value; }
        }
        /// <summary>
        /// 打开方式
        /// </summary>
        public string Open_Type
        {
            get { return _Open_Type == null ? string.Empty : _Open_Type; }
            set { _Open_Type = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return _Status == null ? string.Empty : _Status; }
            set { _Status = value; }
        }
        #endregion Model

        /// <summary>
        /// 复制一个当前对象
        /// </summary>
        /// <returns>复制后的对象</returns>
        public NavMenuItemInfo Clone()
        {
            // The copy reads through the getters, so a null string field here becomes string.Empty
            // in obj. Strings are immutable, so the original and the copy can share the same
            // string instances without affecting each other.
            NavMenuItemInfo obj = new NavMenuItemInfo();
            obj.RID = this.RID;
            obj.Item_Name = this.Item_Name;
            obj.Item_Link = this.Item_Link;
            obj.Order_Index = this.Order_Index;
            obj.Item_Type = this.Item_Type;
            obj.Open_Type = this.Open_Type;
            obj.Status = this.Status;
            return obj;
        }
    }
}
