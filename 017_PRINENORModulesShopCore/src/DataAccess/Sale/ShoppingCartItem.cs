/*
 * Reads and writes shopping-cart item rows in the table named by DBConfig.Tb_Prefix plus
 * ShoppingCartItems, converting between rows and ShoppingCartItemInfo objects through SQLHelper.
 * Writes build SqlParameter arrays, either from a whole entity via GetParameters or inline for
 * partial updates keyed by RID, and treat a nonzero affected-row count as success. Single-row
 * reads open a reader, copy the first matching row with FillEntity and otherwise return the
 * unfilled entity. List reads return a DataTable whose rows ConvertDataRowToEntity turns into
 * entities. Database failures are rethrown as a new Exception whose message is a method path
 * followed by the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
    public class ShoppingCartItem : DAOBase
    {
        private const string CODE_PATH = @"DAL.ShoppingCartItem.";

        /// <summary>
        /// Read once from DBConfig when the type is initialized; the instance SQL strings below are
        /// built from it at construction, so a later change to DBConfig.Tb_Prefix does not reach
        /// existing strings.
        /// </summary>
        private static string Tb_Prefix = DBConfig.Tb_Prefix;

        /// <summary>
        /// Holds the parameter array built by the last Insert, UpdateQuantityAndAmount or
        /// UpdateCharges call on this instance; the other methods build local arrays instead.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// RID is not in the column list. The database assigns it, and the trailing SELECT
        /// SCOPE_IDENTITY() in the same batch returns it as the single scalar that Insert reads.
        /// </summary>
        private string SQL_INSERT
            = @"INSERT INTO " + Tb_Prefix + @"ShoppingCartItems("
            + @"Cart_ID,SKU_ID,SKU,SKU_Content,Product_Category,Brand_ID,Product_ID,Product_Code,Product_Name,"
            + @"Unit,Price,Quantity,Costs,Discounts,Charges,Discount_Desc,Weight,Product_Image,Activity_ID,Activity_Type,Add_Date"
            + @")VALUES("
            + @"@Cart_ID,@SKU_ID,@SKU,@SKU_Content,@Product_Category,@Brand_ID,@Product_ID,@Product_Code,@Product_Name,"
            + @"@Unit,@Price,@Quantity,@Costs,@Discounts,@Charges,@Discount_Desc,@Weight,@Product_Image,@Activity_ID,@Activity_Type,@Add_Date"
            + @");SELECT SCOPE_IDENTITY() AS ID";

        private string SQL_DELETE     = @"DELETE FROM " + Tb_Prefix+ @"ShoppingCartItems WHERE RID=@RID";
        /// <summary>
        /// Removes every item row of one cart in a single statement, whatever the number of rows.
        /// </summary>
        private string SQL_DELETE_BY_CARTID = @"DELETE FROM " + Tb_Prefix + @"ShoppingCartItems WHERE Cart_ID=@Cart_ID";

        /// <summary>
        /// Overwrites the quantity and all four money columns together, leaving Discount_Desc and
        /// the activity columns as they were.
        /// </summary>
        private string SQL_UPDATE_QUANTITYANDAMOUNT
            = @"UPDATE " + Tb_Prefix + @"ShoppingCartItems SET "
            + @"Quantity=@Quantity,Price=@Price,Costs=@Costs,Discounts=@Discounts,Charges=@Charges "
            + @"WHERE RID=@RID";

        /// <summary>
        /// Overwrites the money columns plus the discount text and activity link, leaving Quantity
        /// and Price as they were.
        /// </summary>
        private string SQL_UPDATE_CHARGES
            = @"UPDATE " + Tb_Prefix + @"ShoppingCartItems SET "
            + @"Costs=@Costs,Discounts=@Discounts,Charges=@Charges,Discount_Desc=@Discount_Desc,"
            + @"Activity_ID=@Activity_ID,Activity_Type=@Activity_Type "
            + @"WHERE RID=@RID";

        private string SQL_GETENTITY = @"SELECT * FROM " + Tb_Prefix+ @"ShoppingCartItems WHERE RID=@RID";

        private string SQL_GETENTITY_BY_SKUID = @"SELECT * FROM " + Tb_Prefix + @"ShoppingCartItems WHERE Cart_ID=@Cart_ID AND SKU_ID=@SKU_ID";

        private string SQL_GETENTITY_BY_PRODUCTID = @"SELECT * FROM " + Tb_Prefix + @"ShoppingCartItems WHERE Cart_ID=@Cart_ID AND Product_ID=@Product_ID";

        /// <summary>
        /// Same text as SQL_GETENTITY_BY_SKUID, but ExistsBySKUID only checks whether a first row
        /// comes back.
        /// </summary>
        private string SQL_EXISTS_BY_SKUID = @"SELECT * FROM " + Tb_Prefix + @"ShoppingCartItems WHERE Cart_ID=@Cart_ID AND SKU_ID=@SKU_ID";

        private string SQL_EXISTS_BY_PRODUCTCODE = @"SELECT * FROM " + Tb_Prefix + @"ShoppingCartItems WHERE Cart_ID=@Cart_ID AND Product_Code=@Product_Code";

        /// <summary>
        /// Base text for the unpaged list; GetDataList appends the filter and ORDER BY at run time.
        /// </summary>
        private string SQL_GETLIST     = @"SELECT * FROM " + Tb_Prefix + @"ShoppingCartItems";
        private string SQL_GETLIST_CNT = @"SELECT COUNT(*) FROM " + Tb_Prefix + @"ShoppingCartItems";
        /// <summary>
        /// Name of the stored procedure that the paged GetDataList overload calls.
        /// </summary>
        private string PRO_GETLIST     = @"va_Pager201301";

        public ShoppingCartItem()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Insert(ShoppingCartItemInfo entity, out int keyID)
        {
            // keyID stays 0 unless the scalar comes back non-null and positive, so 0 is how a
            // caller sees that no identity was returned.
            keyID = 0;
            try
            {
                parms = GetParameters(entity);
                object returnObj = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
                // SCOPE_IDENTITY() yields a numeric value, which Convert.ToInt32 accepts. For
                // example, a returned 57 passes the check and is then parsed from its text "57"
                // into keyID = 57.
                if (returnObj != null && Convert.ToInt32(returnObj) > 0)
                {
                    keyID = int.Parse(returnObj.ToString());
                }
                // Returns true whenever the statement ran without an exception; callers tell a
                // missing identity apart only through keyID.
                return true;
            }
            catch (Exception ee)
            {
                // Only the message text of the caught exception is carried into the new one,
                // prefixed with the method path.
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.Insert(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int rID)
        {
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, parms);
                // False means no row had this RID; it is not an error signal, because errors
                // surface as exceptions.
                return result > 0 ? true : false;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.Delete(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        /// <param name="cartID">购物车ID</param>
        public bool DeleteByCartID(int cartID)
        {
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID)
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_DELETE_BY_CARTID, parms);
                // Returns false for a cart that already had no items, so false here does not mean
                // the delete failed.
                return result > 0 ? true : false;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.DeleteByCartID(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 清空购物车
        /// </summary>
        /// <param name="cartID">购物车ID</param>
        public bool DeleteByCartID(int cartID,SqlTransaction trans)
        {
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID)
                };
                // Runs on the caller's transaction and its connection, so the delete commits or
                // rolls back with the caller's other work. The caller owns the transaction and
                // must commit or roll it back.
                int result = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE_BY_CARTID, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.DeleteByCartID(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 更新购买数量及金额
        /// </summary>
        /// <param name="cartItemID">RID</param>
        public bool UpdateQuantityAndAmount(int cartItemID,decimal newQuantity, decimal newPrice,
            decimal newCosts,decimal newDiscounts,decimal newCharges)
        {
            try
            {
                // Every value replaces the stored one outright rather than being added to it, so
                // the caller passes final quantity and totals already computed.
                parms = new SqlParameter[] 
                {
                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,cartItemID),
                    SQLHelper.MakeInParam("@Quantity", SqlDbType.Decimal, newQuantity),
                    SQLHelper.MakeInParam("@Price",SqlDbType.Decimal,newPrice),
                    SQLHelper.MakeInParam("@Costs",SqlDbType.Decimal,newCosts),
                    SQLHelper.MakeInParam("@Discounts",SqlDbType.Decimal,newDiscounts),
                    SQLHelper.MakeInParam("@Charges",SqlDbType.Decimal,newCharges)
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_QUANTITYANDAMOUNT, parms);
                return result > 0 ? true : false;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.UpdateQuantityAndAmount(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 更新附加费用
        /// </summary>
        /// <param name="cartItemID">RID</param>
        public bool UpdateCharges(int cartItemID, decimal costs,decimal discounts, decimal charges,
            string activityName, int activityID, string activityType)
        {
            try
            {
                // activityName is written to the Discount_Desc column, and activityID and
                // activityType go to the activity columns.
                parms = new SqlParameter[] 
                {
                    SQLHelper.MakeInParam("@RID",SqlDbType.Int,cartItemID),
                    SQLHelper.MakeInParam("@Costs",SqlDbType.Decimal,costs),
                    SQLHelper.MakeInParam("@Discounts",SqlDbType.Decimal,discounts),
                    SQLHelper.MakeInParam("@Charges",SqlDbType.Decimal,charges),
                    SQLHelper.MakeInParam("@Discount_Desc",SqlDbType.VarChar,activityName),
                    SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,activityID),
                    SQLHelper.MakeInParam("@Activity_Type",SqlDbType.VarChar,activityType),
                };
                int result = SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_CHARGES, parms);
                // True when the RID matched a row; a missing RID gives false without an exception.
                return result > 0 ? true : false;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.UpdateCharges(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 判断是否存在指定SKUID的实体
        /// </summary>
        /// <param name="SKUID">SKUID</param>
        public bool ExistsBySKUID(int cartID, string SKUID)
        {
            // Starts false so that a query returning no rows reports absence.
            bool exists = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID),
                    SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,SKUID)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_SKUID, parms);
                // One Read is enough: any matching row, or several duplicates, gives true.
                if (dr.Read())
                {
                    exists = true;
                }
                // The reader is closed before returning so its connection is released; this
                // happens on the success path.
                dr.Close();
                return exists;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.ExistsBySKUID(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 判断是否存在指定ProductCode的实体
        /// </summary>
        /// <param name="productCode">ProductCode</param>
        public bool ExistsByProductCode(int cartID, string productCode)
        {
            // Same pattern as ExistsBySKUID, matching on Product_Code within the cart instead of
            // SKU_ID.
            bool exists = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID),
                    SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar,productCode)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_PRODUCTCODE, parms);
                if (dr.Read())
                {
                    exists = true;
                }
                dr.Close();
                return exists;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.ExistsByProductCode(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 根据ID获得实体对象
        /// </summary>
        public ShoppingCartItemInfo GetEntity(int cartItemID)
        {
            // Created before the query so the method never returns null. When no row has this RID,
            // the caller gets an unfilled entity and must test its fields rather than null.
            ShoppingCartItemInfo entity = new ShoppingCartItemInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(cartItemID);
                // GetKeyParameter supplies the single @RID parameter, shared with Delete.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetEntity(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 获得指定SKUID的实体
        /// </summary>
        /// <param name="SKUID">SKUID</param>
        public ShoppingCartItemInfo GetEntityBySKUID(int cartID, string SKUID)
        {
            ShoppingCartItemInfo entity = new ShoppingCartItemInfo();
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID),
                    SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,SKUID)
                };
                // Without ORDER BY, if several rows share this cart and SKU_ID only the first one
                // the server returns is read.
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY_BY_SKUID, parms);
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetEntityBySKUID(...):" + ee.Message);
            }
        }

        /// <summary>
        /// 获得指定产品ID的实体
        /// </summary>
        /// <param name="productID">ProductID</param>
        public ShoppingCartItemInfo GetEntityByProductID(int cartID, int productID)
        {
            // As with the other lookups, an unfilled entity is returned when the cart holds no row
            // for this product.
            ShoppingCartItemInfo entity = new ShoppingCartItemInfo();
            try
            {
                SqlParameter[] parms = new SqlParameter[]
                {
                    SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,cartID),
                    SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,productID)
                };
                SqlDataReader dr = SQLHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY_BY_PRODUCTID, parms);
                if (dr.Read())
                {
                    FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetEntityByProductID(...):" + ee.Message);
            }
        }

        #region 私有方法
        /// <summary>
        /// Copies every column of the reader's current row without DBNull checks. A NULL text
        /// column becomes an empty string through DBNull.ToString(). A NULL numeric or date column
        /// makes Convert throw, and the calling method's catch wraps that exception.
        /// </summary>
        private void FillEntity(ShoppingCartItemInfo entity, SqlDataReader dr)
        {
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.Cart_ID = Convert.ToInt32(dr["Cart_ID"]);
            entity.SKU_ID = dr["SKU_ID"].ToString();
            entity.SKU = dr["SKU"].ToString();
            entity.SKU_Content = dr["SKU_Content"].ToString();
            entity.Product_Category = dr["Product_Category"].ToString();
            entity.Brand_ID = Convert.ToInt32(dr["Brand_ID"]);
            entity.Product_ID = Convert.ToInt32(dr["Product_ID"]);
            entity.Product_Code = dr["Product_Code"].ToString();
            entity.Product_Name = dr["Product_Name"].ToString();
            entity.Unit = dr["Unit"].ToString();
            entity.Price = Convert.ToDecimal(dr["Price"]);
            entity.Quantity = Convert.ToDecimal(dr["Quantity"]);
            entity.Costs = Convert.ToDecimal(dr["Costs"]);
            entity.Discounts = Convert.ToDecimal(dr["Discounts"]);
            entity.Charges = Convert.ToDecimal(dr["Charges"]);
            entity.Discount_Desc = dr["Discount_Desc"].ToString();
            entity.Weight = Convert.ToInt32(dr["Weight"]);
            entity.Product_Image = dr["Product_Image"].ToString();
            entity.Activity_ID = Convert.ToInt32(dr["Activity_ID"]);
            entity.Activity_Type = dr["Activity_Type"].ToString();
            entity.Add_Date = Convert.ToDateTime(dr["Add_Date"]);
        }

        /// <summary>
        /// Unpaged list of rows matching a caller-written condition, optionally sorted. For
        /// example, sqlFilter "Cart_ID=5" with orderBy "Add_Date DESC" yields "SELECT * FROM
        /// &lt;prefix&gt;ShoppingCartItems WHERE 1=1 AND Cart_ID=5 ORDER BY Add_Date DESC".
        /// </summary>
        public DataTable GetDataList(string sqlFilter,string orderBy)
        {
            // A null filter is treated as empty, which returns the whole table.
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            // The upper-cased, trimmed copy is used only for the prefix checks; the original text
            // is what goes into the SQL. For example, "  and Cart_ID=5" becomes "AND CART_ID=5"
            // and is rejected.
            string _sqlFilter = sqlFilter.ToUpper().Trim();

            if (_sqlFilter.StartsWith(@"WHERE"))
            {
                // These checks run before the try block, so their exceptions reach the caller
                // without the method-path prefix.
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (_sqlFilter.StartsWith(@"AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            string sqlText = SQL_GETLIST;
            if (!string.IsNullOrEmpty(sqlFilter))
            {
                // The fixed "WHERE 1=1 AND" supplies the keywords itself, which is why the filter
                // must be a bare condition.
                sqlText = sqlText + @" WHERE 1=1 AND " + sqlFilter;
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                sqlText = sqlText + @" ORDER BY " + orderBy;
            }

            try
            {
                // The filter and order text are inserted verbatim, so they must be well-formed
                // T-SQL fragments. The first table of the result holds the rows.
                DataSet ds = SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, sqlText);
                return ds.Tables[0];
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetDataList(...):" + ee.Message);
            }
        }

        /// <summary>
        /// Paged list: the table name, filter, key column RID, ordering, page index and page size
        /// go to the stored procedure, which builds and runs the query.
        /// </summary>
        public DataTable GetDataList(int currPage,int pageSize,string sqlFilter,string orderBy)
        {
            sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
            string _sqlFilter = sqlFilter.ToUpper().Trim();

            if (_sqlFilter.StartsWith(@"WHERE"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
            }
            if (_sqlFilter.StartsWith(@"AND"))
            {
                throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
            }

            // The filter goes in as a parameter value without the "WHERE 1=1 AND" wrapper that the
            // unpaged overload adds. An empty filter is passed as an empty string, not NULL.
            SqlParameter[] parms = {
                SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix + "ShoppingCartItems"),
                SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
                SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
                SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
                SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
                SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
            };

            try
            {
                // Uses the ConnectionString inherited from DAOBase rather than
                // DBConfig.ConnectionString, which the other methods use.
                DataSet ds = SQLHelper.ExecuteDataset(this.ConnectionString, CommandType.StoredProcedure, PRO_GETLIST, parms);
                return ds.Tables[0];
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetDataList(...):" + ee.Message);
            }
        }


        /// <summary>
        /// Counts rows matching the same style of bare condition. Here the validation runs inside
        /// the try, so rejected filters come back wrapped with the method-path prefix.
        /// </summary>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                sqlFilter = sqlFilter == null ? string.Empty : sqlFilter;
                string _sqlFilter = sqlFilter.ToUpper().Trim();

                if (_sqlFilter.StartsWith(@"WHERE"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
                }
                else if (_sqlFilter.StartsWith(@"AND"))
                {
                    throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
                }

                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // Only "WHERE " is prepended here, with no "1=1 AND". For example, "Cart_ID=5"
                    // gives "SELECT COUNT(*) FROM <prefix>ShoppingCartItems WHERE Cart_ID=5"; an
                    // empty filter leaves just a trailing space.
                    sqlFilter = @"WHERE " + sqlFilter;
                }

                string commandText = SQL_GETLIST_CNT + @" " + sqlFilter;
                // COUNT(*) returns an int, so the boxed scalar can be unboxed directly with a
                // cast.
                return (int)SQLHelper.ExecuteScalar(this.ConnectionString, CommandType.Text, commandText);
            }
            catch (Exception ee)
            {
                throw new Exception("DAL.ShoppingCartItem.ShoppingCartItem.GetDataListCnt(...):" + ee.Message);
            }
        }

        /// <summary>
        /// Builds one parameter per column of the entity, in table column order, for Insert to bind
        /// against SQL_INSERT's placeholders.
        /// </summary>
        private SqlParameter[] GetParameters(ShoppingCartItemInfo entity)
        {
            SqlParameter[] parms = new SqlParameter[]
            {
                SQLHelper.MakeInParam("@RID",SqlDbType.Int,entity.RID),
                SQLHelper.MakeInParam("@Cart_ID",SqlDbType.Int,entity.Cart_ID),
                SQLHelper.MakeInParam("@SKU_ID",SqlDbType.VarChar,entity.SKU_ID),
                SQLHelper.MakeInParam("@SKU",SqlDbType.VarChar,entity.SKU),
                SQLHelper.MakeInParam("@SKU_Content",SqlDbType.VarChar,entity.SKU_Content),
                SQLHelper.MakeInParam("@Product_Category",SqlDbType.VarChar,entity.Product_Category),
                SQLHelper.MakeInParam("@Brand_ID",SqlDbType.Int,entity.Brand_ID),
                SQLHelper.MakeInParam("@Product_ID",SqlDbType.Int,entity.Product_ID),
                SQLHelper.MakeInParam("@Product_Code",SqlDbType.VarChar,entity.Product_Code),
                SQLHelper.MakeInParam("@Product_Name",SqlDbType.VarChar,entity.Product_Name),
                SQLHelper.MakeInParam("@Unit", SqlDbType.VarChar, entity.Unit),
                SQLHelper.MakeInParam("@Price",SqlDbType.Decimal,entity.Price),
                SQLHelper.MakeInParam("@Quantity",SqlDbType.Decimal,entity.Quantity),
                SQLHelper.MakeInParam("@Costs",SqlDbType.Decimal,entity.Costs),
                SQLHelper.MakeInParam("@Discounts",SqlDbType.Decimal,entity.Discounts),
                SQLHelper.MakeInParam("@Charges",SqlDbType.Decimal,entity.Charges),
                SQLHelper.MakeInParam("@Discount_Desc",SqlDbType.VarChar,entity.Discount_Desc),
                SQLHelper.MakeInParam("@Weight",SqlDbType.Int,entity.Weight),
                SQLHelper.MakeInParam("@Product_Image",SqlDbType.VarChar,entity.Product_Image),
                SQLHelper.MakeInParam("@Activity_ID",SqlDbType.Int,entity.Activity_ID),
                SQLHelper.MakeInParam("@Activity_Type",SqlDbType.VarChar,entity.Activity_Type),
                SQLHelper.MakeInParam("@Add_Date",SqlDbType.DateTime,entity.Add_Date)
            };
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms = new SqlParameter[] 
            { 
                SQLHelper.MakeInParam("@RID",SqlDbType.Int,rID)
            };
            return parms;
        }

        /// <summary>
        /// 将DataRow中的数据填充至实体中
        /// </summary>
        public ShoppingCartItemInfo ConvertDataRowToEntity(System.Data.DataRow row)
        {
            // Each column is copied only when it is not DBNull, so NULL columns leave the entity's
            // default values in place rather than throwing. Every column name must still exist in
            // the row's table, as it does for rows from the SELECT * of GetDataList.
            ShoppingCartItemInfo entity = new ShoppingCartItemInfo();

            if (row["RID"] != DBNull.Value)
            {
                entity.RID = Convert.ToInt32(row["RID"]);
            }
            if (row["Cart_ID"] != DBNull.Value)
            {
                entity.Cart_ID = Convert.ToInt32(row["Cart_ID"]);
            }
            if (row["SKU_ID"] != DBNull.Value)
            {
                entity.SKU_ID = row["SKU_ID"].ToString();
            }
            if (row["SKU"] != DBNull.Value)
            {
                entity.SKU = row["SKU"].ToString();
            }
            if (row["SKU_Content"] != DBNull.Value)
            {
                entity.SKU_Content = row["SKU_Content"].ToString();
            }
            if (row["Product_Category"] != DBNull.Value)
            {
                entity.Product_Category = row["Product_Category"].ToString();
            }
            if (row["Brand_ID"] != DBNull.Value)
            {
                entity.Brand_ID = Convert.ToInt32(row["Brand_ID"]);
            }
            if (row["Product_ID"] != DBNull.Value)
            {
                entity.Product_ID = Convert.ToInt32(row["Product_ID"]);
            }
            if (row["Product_Code"] != DBNull.Value)
            {
                entity.Product_Code = row["Product_Code"].ToString();
            }
            if (row["Product_Name"] != DBNull.Value)
            {
                entity.Product_Name = row["Product_Name"].ToString();
            }
            if (row["Unit"] != DBNull.Value)
            {
                entity.Unit = row["Unit"].ToString();
            }
            if (row["Price"] != DBNull.Value)
            {
                entity.Price = Convert.ToDecimal(row["Price"]);
            }
            if (row["Quantity"] != DBNull.Value)
            {
                entity.Quantity = Convert.ToDecimal(row["Quantity"]);
            }
            if (row["Costs"] != DBNull.Value)
            {
                entity.Costs = Convert.ToDecimal(row["Costs"]);
            }
            if (row["Discounts"] != DBNull.Value)
            {
                entity.Discounts = Convert.ToDecimal(row["Discounts"]);
            }
            if (row["Charges"] != DBNull.Value)
            {
                entity.Charges = Convert.ToDecimal(row["Charges"]);
            }
            if (row["Discount_Desc"] != DBNull.Value)
            {
                entity.Discount_Desc = row["Discount_Desc"].ToString();
            }
            if (row["Weight"] != DBNull.Value)
            {
                entity.Weight = Convert.ToInt32(row["Weight"]);
            }
            if (row["Product_Image"] != DBNull.Value)
            {
                entity.Product_Image = row["Product_Image"].ToString();
            }
            if (row["Activity_ID"] != DBNull.Value)
            {
                entity.Activity_ID = Convert.ToInt32(row["Activity_ID"]);
            }
            if (row["Activity_Type"] != DBNull.Value)
            {
                entity.Activity_Type = row["Activity_Type"].ToString();
            }
            if (row["Add_Date"] != DBNull.Value)
            {
                entity.Add_Date = Convert.ToDateTime(row["Add_Date"]);
            }

            // Returns a new entity per call; the row itself is not modified.
            return entity;
        }
        #endregion
    }
}
