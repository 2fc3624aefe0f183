/*
 * One spec-and-value pairing within an SKU. It links SKU_ID, Spec_ID and Value_ID and keeps the
 * spec name and value text next to them. Null strings read as string.Empty. Clone, called by
 * SKUInfo.Clone for each item, copies all five properties into a new instance.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// SKU项
    /// </summary>
    [Serializable]
    public class SKUItemInfo
    {
        #region GeneratedCode

        private String _SKU_ID;
        public String SKU_ID
        {
            get { return this._SKU_ID == null ? string.Empty: this._SKU_ID;}
            set { this._SKU_ID = value; }
        }
        
        private Int32 _Spec_ID;
        public Int32 Spec_ID
        {
            get { return this._Spec_ID; }
            set { this._Spec_ID = value; }
        }

        private Int32 _Value_ID;
        public Int32 Value_ID
        {
            get { return this._Value_ID; }
            set { this._Value_ID = value; }
        }

        /// <summary>
        /// Spec_Name and Value_Text are stored copies; changing Spec_ID or Value_ID does not
        /// refresh them.
        /// </summary>
        private String _Spec_Name;
        public String Spec_Name
        {
            get { return this._Spec_Name == null ? string.Empty: this._Spec_Name;}
            set { this._Spec_Name = value; }
        }
        
        private String _Value_Text;
        public String Value_Text
        {
            get { return this._Value_Text == null ? string.Empty: this._Value_Text;}
            set { this._Value_Text = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Every property is an int or an immutable string, so this flat copy shares nothing that
        /// could change later.
        /// </summary>
        public SKUItemInfo Clone()
        {
            SKUItemInfo p = new SKUItemInfo();
            p.SKU_ID = this.SKU_ID;
            p.Spec_ID = this.Spec_ID;
            p.Value_ID = this.Value_ID;
            p.Spec_Name = this.Spec_Name;
            p.Value_Text = this.Value_Text;
            return p;
        }
        #endregion
    }
}
