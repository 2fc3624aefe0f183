/*
 * Stores and looks up shopping-cart rows, keyed by an integer RID and also found by MemberID,
 * through SQLHelper with table names built from the configured prefix. Insert runs an INSERT and
 * SELECT SCOPE_IDENTITY() as one batch and returns the new RID through an out parameter; Update
 * rewrites a row by RID. The lookups read at most the first matching row into a new
 * ShoppingCartInfo through FillEntity, and ConvertDataRowToEntity maps a DataRow while skipping
 * null columns. Exceptions are rethrown with CODE_PATH and the method name prefixed to the
 * message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.DataAccess.Sale
{
	public class ShoppingCart : DAOBase
	{
        //文件代码页路径
        private const String CODE_PATH = "DAL.ShoppingCart.";        
        
        /// <summary>
        /// Insert and Update store their parameter array here; the lookups use a local of the same
        /// name instead.
        /// </summary>
        private SqlParameter[] parms;
        //精简字符串
        static String Tb_Prefix = Config.DBConfig.Tb_Prefix;
        //SQL脚本
        private String SQL_INSERT        = "INSERT INTO " + Tb_Prefix + "ShoppingCarts(MemberID,Customer_Type,Create_Date)VALUES(@MemberID,@Customer_Type,@Create_Date);SELECT SCOPE_IDENTITY() AS ID";
        /// <summary>
        /// RID appears only in WHERE, so Update selects a row by entity.RID and never changes it.
        /// </summary>
        private String SQL_UPDATE        = "UPDATE " + Tb_Prefix + "ShoppingCarts SET MemberID=@MemberID,Customer_Type=@Customer_Type,Create_Date=@Create_Date WHERE RID=@RID";
        private String SQL_GETENTITY     = "SELECT * FROM " + Tb_Prefix + "ShoppingCarts WHERE RID=@RID";
        /// <summary>
        /// When a member has several carts, the lookup reads only the first row returned, and no
        /// ORDER BY fixes which one that is.
        /// </summary>
        private String SQL_GETENTITY_BY_MEMBERID = "SELECT * FROM " + Tb_Prefix + "ShoppingCarts WHERE MemberID=@MemberID";
        private String SQL_EXISTS_BY_MEMBERID = "SELECT * FROM " + Tb_Prefix + "ShoppingCarts WHERE MemberID=@MemberID";

		#region 构造函数
		public ShoppingCart(){}
		#endregion

        #region 增、删、改

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Insert(ShoppingCartInfo entity ,out int cartID)
        {
            // Stays 0 unless the batch returns a positive identity.
            cartID = 0;
            try
            {
                parms = GetParameters(entity);

            // SCOPE_IDENTITY() yields a numeric value. Convert.ToInt32 accepts it, and its string
            // form parses back, so 42 ends up as cartID 42.
            object result= SQLHelper.ExecuteScalar(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_INSERT, parms);
            if (result != null && Convert.ToInt32(result) > 0)
            {
                cartID = int.Parse(result.ToString());
            }

            // Returns true on every path that does not throw, so cartID is what shows whether a
            // new RID came back.
            return true;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.Insert(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        public bool Update(ShoppingCartInfo entity)
        {
            try
            {
                parms = GetParameters(entity);
                // Because GetParameters includes @RID, entity.RID picks the row to update, and the
                // result is false when no row has that RID.
                int result = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_UPDATE, parms);
                return result > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.Update(...):" + ex.Message);
            }
        }

        #endregion

        #region 查询方法

        /// <summary>
        /// 记录是否已经存在
        /// MemberID
        /// </summary>
        public bool ExistsByMemberID(String memberID)
        {
            Boolean flag = false;
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                 SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID) };
                // Any row for the member counts as existing.
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_EXISTS_BY_MEMBERID, parms);
                if (dr.Read())
                {
                    flag = true;
                }
                dr.Close();
                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.ExistsByMemberID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取实体对象
        /// </summary>
        public ShoppingCartInfo GetEntity(int rID)
        {
            // When no row matches, the returned entity keeps its default RID and other default
            // field values.
            ShoppingCartInfo entity = new ShoppingCartInfo();
            try
            {
                SqlParameter[] parms = GetKeyParameter(rID);
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY, parms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据会员ID
        /// 获取实体对象
        /// </summary>
        public ShoppingCartInfo GetEntityByMemberID(String memberID)
        {
            ShoppingCartInfo entity = new ShoppingCartInfo();
            try
            {
                SqlParameter[] parms = new SqlParameter[]{
                 SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, memberID) };
                SqlDataReader dr = SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, this.SQL_GETENTITY_BY_MEMBERID, parms);
                if (dr.Read())
                {
                    this.FillEntity(entity, dr);
                }
                dr.Close();
                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ShoppingCart.GetEntityByMemberID(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Convert.ToInt32 and Convert.ToDateTime throw on a DBNull RID or Create_Date, which the
        /// calling lookup then wraps, while a null MemberID or Customer_Type becomes an empty
        /// string.
        /// </summary>
        private void FillEntity(ShoppingCartInfo entity, SqlDataReader dr)
        {
            entity.RID = Convert.ToInt32(dr["RID"]);
            entity.MemberID = dr["MemberID"].ToString();
            entity.Customer_Type = dr["Customer_Type"].ToString();
            entity.Create_Date = Convert.ToDateTime(dr["Create_Date"]);
        }
        
        #endregion

        #region 数据转化

        private SqlParameter[] GetParameters(ShoppingCartInfo entity)
        {
            // SQL_INSERT has no @RID placeholder, so entity.RID matters only to Update, where it
            // selects the row.
            SqlParameter[] parms = new SqlParameter[]{
                 	SQLHelper.MakeInParam("@RID", SqlDbType.Int, entity.RID), 	
                    SQLHelper.MakeInParam("@MemberID", SqlDbType.VarChar, entity.MemberID),
	 	SQLHelper.MakeInParam("@Customer_Type", SqlDbType.VarChar, entity.Customer_Type),
	 	SQLHelper.MakeInParam("@Create_Date", SqlDbType.DateTime, entity.Create_Date)};
            return parms;
        }

        private SqlParameter[] GetKeyParameter(int rID)
        {
            SqlParameter[] parms = new SqlParameter[]{
                 	SQLHelper.MakeInParam("@RID", SqlDbType.Int, rID)};
            return parms;
        }

        /// <summary>
        /// 将DataRow转化为实体
        /// </summary>
        public ShoppingCartInfo ConvertDataRowToEntity(DataRow row)
        {
            // Each column is copied only when it is not DBNull, so a row with a null Create_Date
            // leaves the default DateTime in place instead of throwing.
            ShoppingCartInfo entity = new ShoppingCartInfo();
            if (row["RID"] != System.DBNull.Value)
                entity.RID = Convert.ToInt32(row["RID"]);
            if (row["MemberID"] != System.DBNull.Value)
                entity.MemberID = row["MemberID"].ToString();
            if (row["Customer_Type"] != System.DBNull.Value)
                entity.Customer_Type = row["Customer_Type"].ToString();
            if (row["Create_Date"] != System.DBNull.Value)
                entity.Create_Date = Convert.ToDateTime(row["Create_Date"]);

            return entity;        
        }
        #endregion

    }
}
