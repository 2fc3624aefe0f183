/*
 * Reads the va_SMSInterfaces row whose Interface_ID matches and copies the ID, the name and the
 * verification-code send page address into an SMSInterfaceInfo. With no match, every property of
 * the returned entity is null. Errors are rethrown with the method path in front of the message.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 短信接口数据接口（va_SMSInterfaces）
    /// </summary>
    public static class SMSInterface
    {
        /// <summary>
        /// 根据接口编号获取短信接口（不存在时返回空实体）
        /// </summary>
        /// <param name="interfaceID">接口编号</param>
        public static SMSInterfaceInfo GetEntity(string interfaceID)
        {
            try
            {
                SMSInterfaceInfo entity = new SMSInterfaceInfo();
                DataRow dr = DataList.GetRow("va_SMSInterfaces", "Interface_ID", interfaceID);
                // Callers should check Interface_ID before using the send page address, since a
                // miss leaves both null.
                if (dr != null)
                {
                    entity.Interface_ID = dr["Interface_ID"].ToString();
                    entity.Interface_Name = dr["Interface_Name"].ToString();
                    entity.Interface_VerificationCodeSendPage_URL = dr["Interface_VerificationCodeSendPage_URL"].ToString();
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception("SystemBasic.DataInterface.SMSInterface.GetEntity(...):" + ex.Message);
            }
        }
    }
}
