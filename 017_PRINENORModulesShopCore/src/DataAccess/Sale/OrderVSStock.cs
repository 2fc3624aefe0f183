/*
 * Records which outbound bill numbers belong to an order in the Order_VS_Stock table, and reads
 * them back. Both methods build parameterized SQL and run it through SQLHelper on the caller's
 * SqlTransaction, so an insert and a later lookup can join the same transaction. Each insert call
 * adds one link row. The lookup gathers every bill number linked to an order into a list. Any
 * failure is rethrown as a plain Exception whose message starts with a method path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Shop.Core.Config;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    /// <summary>
    /// 订单与库存车辆对应操作的类。
    /// </summary>
    public class OrderVSStock : DAOBase
    {
        /// <summary>
        /// Static fields are set before any instance field, so the SQL strings below already
        /// include the configured prefix when each instance is built.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        #region SQL语句
        /// <summary>
        /// 插入订单与库存车辆对应
        /// </summary>
        private string SQL_INSERT_ORDER_VS_STOCK = @"INSERT INTO " + Tb_Prefix + @"Order_VS_Stock(Order_ID,ChargeItem_Out_Bill_No)VALUES(@Order_ID,@ChargeItem_Out_Bill_No)";

        /// <summary>
        /// 根据订单编号获取车辆明细
        /// </summary>
        private string SQL_GET_ORDER_VS_STOCK = @"SELECT * FROM " + Tb_Prefix + @"Order_VS_Stock WHERE Order_ID=@Order_ID";

        #endregion 定义SQL语句


        private const string CODE_PATH = @"DAL.OrderVSStock.";

        private SqlParameter[] parms = null;

        /// <summary>
        /// 插入订单与库存明细对应
        /// </summary>
        /// <param name="orderID">订单自增标识</param>
        /// <param name="chargeItemOutBillNo">库存预分配明细的出库单号</param>
        /// <param name="trans">事务对象</param>
        /// <returns>true/false</returns>
        public bool Insert_Order_VS_Stock(int orderID, string chargeItemOutBillNo, SqlTransaction trans)
        {
            try
            {
                // The SQL parameter names must match the placeholders in SQL_INSERT_ORDER_VS_STOCK
                // exactly.
                parms = new SqlParameter[2];
                parms[0] = SQLHelper.MakeInParam("@Order_ID", SqlDbType.Int, orderID);
                parms[1] = SQLHelper.MakeInParam("@ChargeItem_Out_Bill_No", SqlDbType.VarChar, chargeItemOutBillNo);

                // A single-row INSERT ... VALUES normally reports 1 affected row, so true means
                // the link row was written inside the caller's transaction.
                int count = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT_ORDER_VS_STOCK, parms);
                return count > 0;
            }
            catch (Exception ex)
            {
                // The caller only gets a plain Exception with the prefixed message text, not the
                // original exception object.
                throw new Exception("DAL.OrderVSStock.ChargeExtend.Insert_ChargeItem_VS_Stock(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据订单号获取出库单号
        /// </summary>
        /// <param name="orderID">订单编号</param>
        /// <param name="outBillNoList">出库单号</param>
        /// <param name="trans">事务对象</param>
        /// <returns>true:有明细;false:没有明细</returns>
        public bool TryGetChargeItemOutBillNo(int orderID, out List<string> outBillNoList, SqlTransaction trans)
        {
            // The out parameter must be set on every path. It stays null, not an empty list, when
            // the order has no rows.
            outBillNoList = null;
            bool res = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[] { 
                    SQLHelper.MakeInParam("@Order_ID",SqlDbType.Int,orderID)
                };

                // The SELECT returns one result set, so only the first table of the DataSet is
                // read.
                DataTable dtOrderVSStock = SQLHelper.ExecuteDataset(trans, CommandType.Text, SQL_GET_ORDER_VS_STOCK, parms).Tables[0];

                foreach (DataRow drOrderVSStock in dtOrderVSStock.Rows)
                {
                    // A NULL column comes back as DBNull, and its ToString gives an empty string.
                    // Such a row is added as an empty entry rather than skipped.
                    string outBillNo = drOrderVSStock["ChargeItem_Out_Bill_No"].ToString();
                    if (outBillNoList == null)
                    {
                        outBillNoList = new List<string>();
                    }
                    outBillNoList.Add(outBillNo);
                }

                // For example, an order with two link rows yields a two-item list and true. An
                // order with none leaves the list null and returns false.
                if (outBillNoList != null && outBillNoList.Count > 0)
                {
                    res = true;
                }
                else
                {
                    res = false;
                }

                return res;
            }
            catch (Exception ex)
            {
                throw new Exception("DAL.OrderVSStock.ChargeExtend.TryGetChargeItemOutBillNo(...):" + ex.Message);
            }
        }
    }

}
