/*
 * Fetches one va_Payments row by PayType_Code and maps its code, name and status into a
 * PaymentInfo. A missing row yields a blank entity.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 支付方式数据接口
    /// </summary>
    public static class Payment
    {
        /// <summary>
        /// 根据支付方式代码获取支付方式（不存在时返回空实体）
        /// </summary>
        /// <param name="payTypeCode">支付方式代码</param>
        public static PaymentInfo GetEntity(string payTypeCode)
        {
            try
            {
                PaymentInfo entity = new PaymentInfo();
                DataRow dr = DataList.GetRow("va_Payments", "PayType_Code", payTypeCode);
                // With no match, the entity's getters still return "" rather than null, so a blank
                // result can be compared without a null check.
                if (dr != null)
                {
                    entity.PayType_Code = dr["PayType_Code"].ToString();
                    entity.PayType_Name = dr["PayType_Name"].ToString();
                    entity.Status = dr["Status"].ToString();
                }
                return entity;
            }
            catch (Exception ex)
            {
                // Only the message text survives, prefixed with the method path.
                throw new Exception("SystemBasic.DataInterface.Payment.GetEntity(...):" + ex.Message);
            }
        }
    }
}
