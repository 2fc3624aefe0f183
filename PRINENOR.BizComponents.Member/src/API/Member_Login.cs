/*
 * Handles member registration and login bookkeeping. Create rejects a duplicate MemberID and,
 * unless overriding is allowed, a duplicate mobile number. It then reads the va_Members column set
 * and builds an INSERT from the MemberBasicInfo properties that match columns, adding the gift
 * points. AddLoginLog writes one login log row, and UpdateLastLoginDate stamps the member's last
 * login. These methods open their own connection from DBConfig.ConnectionString rather than
 * joining a caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.BizComponents.Member.Entities.Models;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.Member.API
{
    /// <summary>
    /// 会员接口：会员登记与登录
    /// </summary>
    public static partial class Member
    {
        /// <summary>
        /// Both existence checks count matching rows, and any count above 0 means the value is
        /// taken.
        /// </summary>
        private const string SQL_EXISTS_MEMBERID = "SELECT COUNT(*) FROM va_Members WHERE MemberID=@MemberID";
        private const string SQL_EXISTS_MOBILENO = "SELECT COUNT(*) FROM va_Members WHERE MobileNo=@MobileNo";
        /// <summary>
        /// TOP 0 returns the table's column schema with no rows. This shows which property names
        /// are real columns.
        /// </summary>
        private const string SQL_GET_COLUMNS = "SELECT TOP 0 * FROM va_Members";
        private const string SQL_INSERT_LOGINLOG = "INSERT INTO va_Member_LoginLogs(MemberID,Member_Name,Login_System,Login_IP,Login_DateTime)VALUES(@MemberID,@Member_Name,@Login_System,@Login_IP,@Login_DateTime)";
        private const string SQL_UPDATE_LASTLOGINDATE = "UPDATE va_Members SET Last_Login_Date=@Last_Login_Date WHERE MemberID=@MemberID";

        /// <summary>
        /// 会员登记（建档）
        /// </summary>
        /// <param name="memberInfo">会员基本信息</param>
        /// <param name="isOverrideSameMobileNoMember">是否允许与已有会员同一手机号</param>
        /// <param name="createMemberFee">开卡费（本系统不收取开卡费，不记账）</param>
        /// <param name="pointValue">赠送积分（计入账户积分）</param>
        /// <param name="systemConfig">核心系统配置</param>
        /// <param name="operatorInfo">操作员信息</param>
        /// <param name="apiURLParams">接口参数</param>
        /// <param name="extendColumns">扩展列</param>
        /// <param name="memberID">返回会员编号</param>
        /// <param name="errorMsg">返回错误信息</param>
        /// <returns>true=登记成功，false=登记失败</returns>
        public static bool Create(MemberBasicInfo memberInfo, bool isOverrideSameMobileNoMember, decimal createMemberFee, int pointValue, SystemConfig systemConfig, object operatorInfo, Dictionary<string, string> apiURLParams, List<BizEntityExtendColumnInfo> extendColumns, out string memberID, out string errorMsg)
        {
            memberID = null;
            errorMsg = null;
            try
            {
                // A duplicate ID ends with false and a message rather than an exception.
                if (Convert.ToInt32(SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_MEMBERID, SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberInfo.MemberID))) > 0)
                {
                    errorMsg = "该会员编号已经存在！";
                    return false;
                }
                // The mobile-number check is skipped entirely when isOverrideSameMobileNoMember is
                // true.
                if (!isOverrideSameMobileNoMember && Convert.ToInt32(SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_MOBILENO, SQLHelper.MakeInParam("@MobileNo", SqlDbType.VarChar, memberInfo.MobileNo))) > 0)
                {
                    errorMsg = "该手机号已经登记为会员！";
                    return false;
                }

                //会员表有的列才写入（统计列取默认值）
                DataColumnCollection columns = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, SQL_GET_COLUMNS).Tables[0].Columns;
                List<string> names = new List<string>();
                List<SqlParameter> parms = new List<SqlParameter>();
                foreach (System.Reflection.PropertyInfo prop in typeof(MemberBasicInfo).GetProperties())
                {
                    if (!columns.Contains(prop.Name))
                        continue;
                    object value = prop.GetValue(memberInfo, null);
                    // The gift points are added to any points already on the entity. Example:
                    // Account_Points 10 with pointValue 50 inserts 60.
                    if (prop.Name == "Account_Points")
                        value = memberInfo.Account_Points + pointValue;
                    // DateTime and decimal properties get matching SQL types. Any other type,
                    // including the summed points, is sent as VarChar.
                    SqlDbType dbType = prop.PropertyType == typeof(DateTime) ? SqlDbType.DateTime : prop.PropertyType == typeof(decimal) ? SqlDbType.Decimal : SqlDbType.VarChar;
                    names.Add(prop.Name);
                    // A null property value is sent as an empty string, so every listed column
                    // receives a value.
                    parms.Add(SQLHelper.MakeInParam("@" + prop.Name, dbType, value ?? string.Empty));
                }
                // Column names come from matched property names, never from input values. Example:
                // MemberID and MobileNo give "INSERT INTO
                // va_Members(MemberID,MobileNo)VALUES(@MemberID,@MobileNo)".
                string strSQL = "INSERT INTO va_Members(" + string.Join(",", names.ToArray()) + ")VALUES(@" + string.Join(",@", names.ToArray()) + ")";
                // The affected-row count is ignored, and reaching the next line counts as success.
                SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, strSQL, parms.ToArray());

                // The returned member ID is the caller-supplied one, since the insert generates
                // none here.
                memberID = memberInfo.MemberID;
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Create(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 记录会员登录日志
        /// </summary>
        /// <param name="loginLogInfo">登录日志</param>
        /// <param name="errorMsg">返回错误信息</param>
        public static bool AddLoginLog(MemberLoginLogInfo loginLogInfo, out string errorMsg)
        {
            errorMsg = null;
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, loginLogInfo.MemberID),
                    SQLHelper.MakeInParam("@Member_Name", SqlDbType.VarChar, loginLogInfo.Member_Name ?? string.Empty),
                    SQLHelper.MakeInParam("@Login_System", SqlDbType.VarChar, loginLogInfo.Login_System),
                    SQLHelper.MakeInParam("@Login_IP", SqlDbType.VarChar, loginLogInfo.Login_IP),
                    SQLHelper.MakeInParam("@Login_DateTime", SqlDbType.DateTime, loginLogInfo.Login_DateTime)
                };
                // The method returns true when the log row is inserted, and errorMsg is never set
                // on the non-exception path.
                return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT_LOGINLOG, parms) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AddLoginLog(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新会员最后登录日期
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="loginDate">登录日期</param>
        public static void UpdateLastLoginDate(string memberID, DateTime loginDate)
        {
            try
            {
                // No existence check is made, so a missing MemberID updates nothing and the void
                // method gives no sign of it.
                SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_LASTLOGINDATE, SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID), SQLHelper.MakeInParam("@Last_Login_Date", SqlDbType.DateTime, loginDate));
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateLastLoginDate(...):" + ex.Message);
            }
        }
    }
}
