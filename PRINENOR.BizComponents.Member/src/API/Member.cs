/*
 * Member account operations for other modules. They read a member row into MemberBasicInfo by
 * reflection, pre-check a consumption against the account balance, and apply balance,
 * account-book, order-total and last-consume-date changes. The write methods run inside the
 * caller's SqlTransaction, so the caller commits or rolls back all of them together. A typical
 * flow calls ConsumePrepare first and then AddAccountBookItem with a negative amount inside the
 * transaction. Every public method rethrows failures as a plain Exception whose message starts
 * with CODE_PATH and the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.FX.Core.Config;
using PRINENOR.BizComponents.Member.Entities.Models;
using DataList = PRINENOR.BizComponents.SystemBasic.DataInterface.DataList;
using PayType = PRINENOR.BizComponents.SystemBasic.Entities.Enums.Payment.PayType;

namespace PRINENOR.BizComponents.Member.API
{
    /// <summary>
    /// 会员接口：供各业务模块调用的会员账户与统计操作
    /// </summary>
    public static partial class Member
    {
        /// <summary>
        /// Shared prefix for every rethrown error message across the partial class, for example
        /// "BizComponents.Member.API.Member.GetEntity(M001):...".
        /// </summary>
        private const string CODE_PATH = "BizComponents.Member.API.Member.";

        private const string SQL_UPDATE_BALANCE = "UPDATE va_Members SET Account_Balance=Account_Balance+@Amount WHERE MemberID=@MemberID";
        /// <summary>
        /// Used only after the update and inside the same transaction, so it returns the balance
        /// that already includes the change.
        /// </summary>
        private const string SQL_GET_BALANCE = "SELECT Account_Balance FROM va_Members WHERE MemberID=@MemberID";
        private const string SQL_INSERT_ACCOUNTBOOK = "INSERT INTO va_Member_AccountBooks(MemberID,Operate_Amount,Balance,Operate_Date,Operator_Code,Operator_Name,Shop_Code,Shop_Name,Summary)VALUES(@MemberID,@Operate_Amount,@Balance,@Operate_Date,@Operator_Code,@Operator_Name,@Shop_Code,@Shop_Name,@Summary)";
        private const string SQL_UPDATE_TOTALORDERAMOUNT = "UPDATE va_Members SET Total_Order_Amount=Total_Order_Amount+@Amount WHERE MemberID=@MemberID";
        private const string SQL_UPDATE_TOTALORDERCOUNT = "UPDATE va_Members SET Total_Order_Count=Total_Order_Count+@Count WHERE MemberID=@MemberID";
        private const string SQL_UPDATE_LASTCONSUMEDATE = "UPDATE va_Members SET Last_Consume_Date=@Last_Consume_Date WHERE MemberID=@MemberID";

        /// <summary>
        /// 取会员基本信息（会员不存在时返回空实体，其MemberID为空）
        /// </summary>
        /// <param name="memberID">会员编号</param>
        public static MemberBasicInfo GetEntity(string memberID)
        {
            try
            {
                MemberBasicInfo entity = new MemberBasicInfo();
                // A null row means no member matched, and the freshly constructed entity is
                // returned as is. Callers detect this through its empty MemberID, as
                // ConsumePrepare does.
                DataRow dr = DataList.GetRow("va_Members", "MemberID", memberID);
                if (dr == null)
                    return entity;

                // Only public properties whose name equals a column are copied. Properties without
                // a column keep their default values, and extra columns are ignored.
                foreach (System.Reflection.PropertyInfo prop in typeof(MemberBasicInfo).GetProperties())
                {
                    if (!dr.Table.Columns.Contains(prop.Name))
                        continue;
                    object value = dr[prop.Name];
                    // DBNull maps to DateHelper.NULL_DATE for DateTime and to 0 for decimal. Every
                    // other property receives value.ToString(), so a null text column becomes ""
                    // and any mapped property that is neither DateTime nor decimal must be a
                    // string for SetValue to succeed.
                    if (prop.PropertyType == typeof(DateTime))
                        prop.SetValue(entity, value == DBNull.Value ? DateHelper.NULL_DATE : Convert.ToDateTime(value), null);
                    else if (prop.PropertyType == typeof(decimal))
                        prop.SetValue(entity, value == DBNull.Value ? 0M : Convert.ToDecimal(value), null);
                    else
                        prop.SetValue(entity, value.ToString(), null);
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(" + memberID + "):" + ex.Message);
            }
        }

        /// <summary>
        /// 消费预检：验证会员是否存在，以及账户余额是否足以支付其中的余额支付部分
        /// </summary>
        /// <param name="transactionInfo">消费交易信息</param>
        /// <param name="systemConfig">核心系统配置</param>
        /// <param name="memberInfo">返回会员基本信息</param>
        /// <param name="errorMsg">返回错误信息</param>
        /// <returns>true=可以消费，false=不可消费</returns>
        public static bool ConsumePrepare(MemberConsumeTransactionInfo transactionInfo, SystemConfig systemConfig, out MemberBasicInfo memberInfo, out string errorMsg)
        {
            memberInfo = null;
            errorMsg = null;
            try
            {
                // The entity is assigned before any check, so the caller receives it even when the
                // method returns false.
                memberInfo = GetEntity(transactionInfo.MemberID);
                if (memberInfo.MemberID == "")
                {
                    errorMsg = "会员不存在！";
                    return false;
                }

                decimal accountPayAmount = 0;
                // Only payments whose PayType_Code equals the numeric text of PayType.AccountPay
                // (ToString("d")) are added up, and other pay types are not checked. Example: two
                // account payments of 30 and 20 give 50, and a balance of 40 then fails.
                foreach (MemberConsumePaymentInfo payment in transactionInfo.Payments)
                {
                    if (payment.PayType_Code == PayType.AccountPay.ToString("d"))
                        accountPayAmount += payment.PayAmount;
                }
                // The comparison is strict, so a total equal to the balance, such as 40 against
                // 40, is allowed.
                if (accountPayAmount > memberInfo.Account_Balance)
                {
                    errorMsg = "会员账户余额不足！";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConsumePrepare(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 添加会员账户流水账记录（同时变更账户余额）
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="operateAmount">变动金额（正数为存入，负数为支出）</param>
        /// <param name="operateDate">发生日期</param>
        /// <param name="operatorCode">操作员编码</param>
        /// <param name="operatorName">操作员姓名</param>
        /// <param name="shopCode">发生店铺的编码</param>
        /// <param name="shopName">发生店铺的名称</param>
        /// <param name="summary">摘要</param>
        /// <param name="systemConfig">核心系统配置</param>
        /// <param name="trans">调用方的数据库事务</param>
        /// <returns>true=操作成功，false=会员不存在</returns>
        public static bool AddAccountBookItem(string memberID, decimal operateAmount, DateTime operateDate, string operatorCode, string operatorName, string shopCode, string shopName, string summary, SystemConfig systemConfig, SqlTransaction trans)
        {
            try
            {
                SqlParameter memberParam = SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID);
                // Zero affected rows means no such MemberID. The method returns false before any
                // account-book row is written.
                if (SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE_BALANCE, memberParam, SQLHelper.MakeInParam("@Amount", SqlDbType.Decimal, operateAmount)) == 0)
                    return false;
                // Reading inside the same transaction picks up the change just made. Example:
                // balance 100 with operateAmount -30 becomes 70, and the book row records -30 with
                // balance 70.
                decimal balance = Convert.ToDecimal(SQLHelper.ExecuteScalar(trans, CommandType.Text, SQL_GET_BALANCE, SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID)));

                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID),
                    SQLHelper.MakeInParam("@Operate_Amount", SqlDbType.Decimal, operateAmount),
                    SQLHelper.MakeInParam("@Balance", SqlDbType.Decimal, balance),
                    SQLHelper.MakeInParam("@Operate_Date", SqlDbType.DateTime, operateDate),
                    SQLHelper.MakeInParam("@Operator_Code", SqlDbType.VarChar, operatorCode),
                    SQLHelper.MakeInParam("@Operator_Name", SqlDbType.VarChar, operatorName),
                    SQLHelper.MakeInParam("@Shop_Code", SqlDbType.VarChar, shopCode),
                    SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, shopName),
                    SQLHelper.MakeInParam("@Summary", SqlDbType.VarChar, summary)
                };
                // The resulting balance is stored with the book entry, so each entry records the
                // balance after its own change.
                return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT_ACCOUNTBOOK, parms) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AddAccountBookItem(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新会员累计下单金额
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="amount">变动金额</param>
        /// <param name="trans">调用方的数据库事务</param>
        public static bool UpdateTotalOrderAmount(string memberID, decimal amount, SqlTransaction trans)
        {
            // Adds amount to Total_Order_Amount, so a negative amount reduces the total. The call
            // returns false when no member matched.
            return Execute("UpdateTotalOrderAmount", trans, SQL_UPDATE_TOTALORDERAMOUNT, memberID, SQLHelper.MakeInParam("@Amount", SqlDbType.Decimal, amount));
        }

        /// <summary>
        /// 更新会员累计下单次数
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="count">变动次数</param>
        /// <param name="trans">调用方的数据库事务</param>
        public static bool UpdateTotalOrderCount(string memberID, int count, SqlTransaction trans)
        {
            // Adds count to Total_Order_Count rather than setting it, so a return or cancellation
            // can pass a negative count.
            return Execute("UpdateTotalOrderCount", trans, SQL_UPDATE_TOTALORDERCOUNT, memberID, SQLHelper.MakeInParam("@Count", SqlDbType.Int, count));
        }

        /// <summary>
        /// 更新会员最后消费日期
        /// </summary>
        /// <param name="memberID">会员编号</param>
        /// <param name="consumeDate">消费日期</param>
        /// <param name="trans">调用方的数据库事务</param>
        public static bool UpdateLastConsumeDate(string memberID, DateTime consumeDate, SqlTransaction trans)
        {
            // Overwrites Last_Consume_Date with consumeDate even if the stored date is later.
            return Execute("UpdateLastConsumeDate", trans, SQL_UPDATE_LASTCONSUMEDATE, memberID, SQLHelper.MakeInParam("@Last_Consume_Date", SqlDbType.DateTime, consumeDate));
        }

        //在事务中执行一条针对会员的更新语句（会员不存在时返回false）
        private static bool Execute(string method, SqlTransaction trans, string sql, string memberID, SqlParameter valueParam)
        {
            try
            {
                // The SQL text must use @MemberID plus exactly the one parameter carried by
                // valueParam. More than zero affected rows means the member existed.
                return SQLHelper.ExecuteNonQuery(trans, CommandType.Text, sql, SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID), valueParam) > 0;
            }
            catch (Exception ex)
            {
                // The caller's method name is built into the message, giving for example
                // "...Member.UpdateTotalOrderCount(...):" followed by the original message.
                throw new Exception(CODE_PATH + method + "(...):" + ex.Message);
            }
        }
    }
}
