/*
 * Reads and writes rows of the prefixed Attributes table as AttributeInfo objects through
 * SQLHelper, keyed by Attribute_ID, in the same pattern as the other data-access classes. Insert,
 * Delete and Update take a SqlTransaction and run their statement on it. Commit and rollback are
 * left to the caller, since nothing here does either. The existence checks, GetEntity and the list
 * methods make their own calls on a connection string outside that transaction. List methods build
 * SQL from caller-supplied filter and order text or hand it to the shared paging procedure.
 * Failures are rethrown as a plain Exception tagged with the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.Commodity;

namespace PRINENOR.Modules.Portal.Core.DataAccess.Commodity
{
	public class Attribute:DAOBase
	{
		private const string CODE_PATH = "DAL.Attribute.";

		private static string Tb_Prefix = Config.DBConfig.Tb_Prefix;
		#region SQL语句
		/// <summary>
		/// Attribute_ID is one of the inserted columns, so the caller must supply the key in the
		/// entity.
		/// </summary>
		private string SQL_INSERT = "INSERT INTO "+Tb_Prefix+"Attributes(Attribute_ID,ProductType_ID,Attribute_Name,Order_Index,UsageMode,Value_Type)VALUES(@Attribute_ID,@ProductType_ID,@Attribute_Name,@Order_Index,@UsageMode,@Value_Type)";
		private string SQL_DELETE = "DELETE FROM "+Tb_Prefix+"Attributes WHERE Attribute_ID=@Attribute_ID";
		private string SQL_UPDATE = "UPDATE "+Tb_Prefix+"Attributes SET Attribute_ID=@Attribute_ID,ProductType_ID=@ProductType_ID,Attribute_Name=@Attribute_Name,Order_Index=@Order_Index,UsageMode=@UsageMode,Value_Type=@Value_Type WHERE Attribute_ID=@Attribute_ID";
		private string SQL_GETENTITY= "SELECT * FROM "+Tb_Prefix+"Attributes WHERE Attribute_ID=@Attribute_ID";
		private string SQL_EXISTS_BY_ID = "SELECT * FROM "+Tb_Prefix+"Attributes WHERE Attribute_ID=@Attribute_ID";
		private string SQL_EXISTS_BY_NAME= "SELECT * FROM "+Tb_Prefix+"Attributes WHERE Attribute_Name=@Attribute_Name";
		private string SQL_GETLIST= "SELECT * FROM "+Tb_Prefix+"Attributes";
		private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM "+Tb_Prefix+"Attributes";
		
		//存储过程名
		private string PRO_GETLIST ="va_Pager201301";
		#endregion
		/// <summary>
		/// Reassigned on every Insert and Update call; ExistsByName and the paged GetDataList use
		/// locals of the same name instead.
		/// </summary>
		private SqlParameter[] parms;


		#region 方法
		//常用方法

		//新增
		public bool Insert(AttributeInfo entity,SqlTransaction trans)
		{
		
			try
			{				
				parms = GetParameters(entity);
				// The statement runs within the caller's transaction, so an exception here leaves
				// that transaction for the caller to roll back.
				int impact = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_INSERT, parms);
				
				return impact>0;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.Insert(...):" + e.Message);
			}
		}
		//删除
		public bool Delete(int attribute_ID,SqlTransaction trans)
		{
		
			try
			{
				SqlParameter[] laParam=GetKeyParameter(attribute_ID);
				int impact = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_DELETE, laParam);
				
				return impact>0;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.Delete(...):" + e.Message);
			}
		}
		//修改
		public bool Update(AttributeInfo entity,SqlTransaction trans)
		{
		
			try
			{
				parms = GetParameters(entity);
				int impact = SQLHelper.ExecuteNonQuery(trans, CommandType.Text, SQL_UPDATE, parms);
				
				return impact>0;
				
			}
			catch(Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.Update(...):" + e.Message);
			}		
		}
		//是否存在对像
		public bool ExistsByID(int attribute_ID)
		{
		
			bool retValue=false;

			try
			{			
				SqlParameter[] laParam=GetKeyParameter(attribute_ID);
				
				// Runs on Config.DBConfig.ConnectionString rather than on any transaction, so it
				// checks outside whatever transaction Insert or Delete used.
				SqlDataReader dr=SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, laParam);
				if(dr.Read())
				{
					retValue=true;
				}
				dr.Close();

				return retValue;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.ExistsByID(...):" + e.Message);
			}
		}		

		//是否存在对像
		public bool ExistsByName(string attribute_Name)
		{
		
			bool retValue=false;

			try
			{			
				SqlParameter[] parms=new SqlParameter[]{
					SQLHelper.MakeInParam("@Attribute_Name",SqlDbType.VarChar,attribute_Name)};
				
				SqlDataReader dr=SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_NAME, parms);
				if(dr.Read())
				{
					retValue=true;
				}
				dr.Close();

				return retValue;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.ExistsByName(...):" + e.Message);
			}
		}		
		
		//获取实体实件
		public AttributeInfo GetEntity(int attribute_ID)
		{
			// A missing Attribute_ID returns this blank AttributeInfo rather than null.
			AttributeInfo entity = new AttributeInfo();
			try
			{
				SqlParameter[] laParam=GetKeyParameter(attribute_ID);
				SqlDataReader dr=SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, laParam);		
				if (dr.Read())
				{ 
					// Fields are mapped inline with no DBNull checks; a NULL in an int column
					// throws InvalidCastException, which is then wrapped.
					entity.Attribute_ID = Convert.ToInt32(dr["Attribute_ID"]);
					entity.ProductType_ID = Convert.ToInt32(dr["ProductType_ID"]);
					entity.Attribute_Name = dr["Attribute_Name"].ToString();
					entity.Order_Index = Convert.ToInt32(dr["Order_Index"]);
					entity.UsageMode = dr["UsageMode"].ToString();
					entity.Value_Type = dr["Value_Type"].ToString();
				}
				dr.Close();

				return entity;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.GetEntity(...):" + e.Message);
			}
		}		
		//获取记录集
		public DataTable GetDataList(string sqlFilter,string orderBy)
		{
		
			// Null becomes empty; filters starting with WHERE or AND are rejected because the
			// method adds " WHERE 1=1 AND " itself, e.g. "ProductType_ID=3" gives "SELECT * FROM
			// xAttributes WHERE 1=1 AND ProductType_ID=3".
			sqlFilter = sqlFilter == null? string.Empty : sqlFilter;
			String sqlFilterUpper = sqlFilter.ToUpper().Trim();
			//参数[sqlFilter]的值不能以\"where\"开头！
			if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			
			string sql=SQL_GETLIST;
			if (!string.IsNullOrEmpty(sqlFilter))
			{
				sql += " WHERE 1=1 AND " + sqlFilter;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				sql += " ORDER BY " + orderBy;
			}

			try
			{
				DataSet ds= SQLHelper.ExecuteDataset(Config.DBConfig.ConnectionString, CommandType.Text, sql);
				return ds.Tables[0]; 
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.GetDataList(...):" + e.Message);
			}
		}
		
		
		//获取分页记录集
		public DataTable GetDataList(int currPage,int pageSize,string sqlFilter,string orderBy)
		{
		//通用存储过程的实现方法，真分页
			sqlFilter = sqlFilter == null? string.Empty : sqlFilter;

			String sqlFilterUpper = sqlFilter.ToUpper().Trim();
			//参数[sqlFilter]的值不能以\"where\"开头！
			if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");

			
			// Same paging procedure as the other tables, told to page xAttributes by Attribute_ID;
			// the filter is passed without a WHERE prefix.
			SqlParameter[] parms = {
					SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"Attributes"),
					SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
					SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"Attribute_ID"),
					SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
					SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
					SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			};
			try
			{
				// Uses ConnectionString, not Config.DBConfig.ConnectionString as the non-paged
				// reads do.
				DataSet ds= SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure,PRO_GETLIST, parms);
				return ds.Tables[0]; 
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.GetDataList(...):" + e.Message);
			}
		}
		
		//获取符合条件的记录总数
		public int GetDataListCnt(string sqlFilter)
		{
		
			try
			{

				// Validation runs inside the try, so its message is returned with the
				// GetDataListCnt tag.
				sqlFilter = sqlFilter == null? string.Empty : sqlFilter;

				String sqlFilterUpper = sqlFilter.ToUpper().Trim();
				//参数[sqlFilter]的值不能以\"where\"开头！
				if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
				if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
				
				if (!string.IsNullOrEmpty(sqlFilter))
				{
					// e.g. "ProductType_ID=3" becomes "SELECT COUNT(*) FROM xAttributes WHERE
					// ProductType_ID=3"; no "1=1 AND" is added here.
					sqlFilter = "WHERE " + sqlFilter;
				}
				string sql = SQL_GETLIST_CNT + " " + sqlFilter;
				
				return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Attribute.Attribute.GetDataListCnt(...):" + e.Message);
			}
		}
		
		private SqlParameter[] GetParameters(AttributeInfo entity)
		{
			// Six parameters, the key included, which both Insert and Update need since each
			// statement references @Attribute_ID.
			SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int, entity.Attribute_ID),
					SQLHelper.MakeInParam("@ProductType_ID",SqlDbType.Int, entity.ProductType_ID),
					SQLHelper.MakeInParam("@Attribute_Name",SqlDbType.VarChar, entity.Attribute_Name),
					SQLHelper.MakeInParam("@Order_Index",SqlDbType.Int, entity.Order_Index),
					SQLHelper.MakeInParam("@UsageMode",SqlDbType.VarChar, entity.UsageMode),
					SQLHelper.MakeInParam("@Value_Type",SqlDbType.VarChar, entity.Value_Type)
					};

			return parms;
		}
	
			private SqlParameter[] GetKeyParameter(int attribute_ID)
		{
			SqlParameter[] parms=new SqlParameter[]{
					SQLHelper.MakeInParam("@Attribute_ID",SqlDbType.Int, attribute_ID)
			};						
			return parms;
		}
		#endregion
	}
}
