/*
 * Reads and writes rows of the prefixed Teachers table as TeacherInfo objects through SQLHelper,
 * each public method making its own call on a connection string. Write methods build a parameter
 * array from the entity (GetParameters) or from the key (GetKeyParameter), run a non-query and
 * report whether any row changed. Single-row reads map a reader row through FillEntity. List reads
 * return the first DataTable of a data set built from caller-supplied filter and order text, and
 * ConvertDataRowToEntity turns such rows back into entities. Each database failure is rethrown as
 * a plain Exception whose message is a method tag plus the inner message, so the original
 * exception type is not kept.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Models.CM;

namespace PRINENOR.Modules.Portal.Core.DataAccess.CM
{
	public class Teacher:DAOBase
	{
		private const string CODE_PATH = "DAL.Teacher.";

		/// <summary>
		/// Read from config once, when the class is first used; every SQL string below concatenates
		/// it into the table name, e.g. prefix "x" gives "xTeachers".
		/// </summary>
		private static string Tb_Prefix = Config.DBConfig.Tb_Prefix;
		#region SQL语句
		private string SQL_INSERT = "INSERT INTO "+Tb_Prefix+"Teachers(Category_ID,Teacher_Name,Teacher_Sex,Teacher_Age,Teacher_Photo,BeGoodAt,Teacher_Intro,Add_Date,Add_Operator_Code,Add_Operator_Name,Status)VALUES(@Category_ID,@Teacher_Name,@Teacher_Sex,@Teacher_Age,@Teacher_Photo,@BeGoodAt,@Teacher_Intro,@Add_Date,@Add_Operator_Code,@Add_Operator_Name,@Status)";
		private string SQL_DELETE = "DELETE FROM "+Tb_Prefix+"Teachers WHERE RID=@RID";
		/// <summary>
		/// Every column except RID is overwritten, including Add_Date and the operator fields, so
		/// the entity passed to Update must carry all current values or those columns take whatever
		/// the entity holds.
		/// </summary>
		private string SQL_UPDATE = "UPDATE "+Tb_Prefix+"Teachers SET Category_ID=@Category_ID,Teacher_Name=@Teacher_Name,Teacher_Sex=@Teacher_Sex,Teacher_Age=@Teacher_Age,Teacher_Photo=@Teacher_Photo,BeGoodAt=@BeGoodAt,Teacher_Intro=@Teacher_Intro,Add_Date=@Add_Date,Add_Operator_Code=@Add_Operator_Code,Add_Operator_Name=@Add_Operator_Name,Status=@Status WHERE RID=@RID";
		private string SQL_UPDATE_STATUS = "UPDATE "+Tb_Prefix+"Teachers SET Status=@Status WHERE RID=@RID";
		private string SQL_UPDATE_IMAGE = "UPDATE "+Tb_Prefix+"Teachers SET Teacher_Photo=@Teacher_Photo WHERE RID=@RID";
		private string SQL_GETENTITY= "SELECT * FROM "+Tb_Prefix+"Teachers WHERE RID=@RID";
		/// <summary>
		/// Same text as SQL_GETENTITY; ExistsByID only checks whether a first row comes back.
		/// </summary>
		private string SQL_EXISTS_BY_ID = "SELECT * FROM "+Tb_Prefix+"Teachers WHERE RID=@RID";
		private string SQL_EXISTS_BY_NAME= "SELECT * FROM "+Tb_Prefix+"Teachers WHERE Teacher_Name=@Teacher_Name";
		private string SQL_GETLIST= "SELECT * FROM "+Tb_Prefix+"Teachers";
		private string SQL_GETLIST_CNT = "SELECT COUNT(*) FROM "+Tb_Prefix+"Teachers";
        /// <summary>
        /// {0} is filled with the row count by String.Format in GetTopXDataList.
        /// </summary>
        private string SQL_GET_TOPX_LIST = "SELECT TOP {0} * FROM " + Tb_Prefix + "Teachers";
		//存储过程名
		private string PRO_GETLIST ="va_Pager201301";
		#endregion
		/// <summary>
		/// Instance field reassigned by Insert, Update, UpdateStatus and UpdateImage on every call;
		/// ExistsByName and the paged GetDataList declare a local of the same name instead.
		/// </summary>
		private SqlParameter[] parms;


		#region 方法
		//常用方法

		//新增
		public bool Insert(TeacherInfo entity)
		{
		
			try
			{				
				parms = GetParameters(entity);
				int impact = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_INSERT, parms);
				
				// An UPDATE or DELETE that matches no RID affects zero rows and yields false, not
				// an exception.
				return impact>0;
			}
			catch (Exception e)
			{
				// The inner exception's message is kept but its type and stack are replaced by
				// this generic Exception.
				throw new Exception("DAL.Teacher.Insert(...):" + e.Message);
			}
		}
		//删除
		public bool Delete(int rID)
		{
		
			try
			{
				SqlParameter[] laParam=GetKeyParameter(rID);
				int impact = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_DELETE, laParam);
				
				return impact>0;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Teacher.Delete(...):" + e.Message);
			}
		}
		//修改
		public bool Update(TeacherInfo entity)
		{
		
			try
			{
				parms = GetParameters(entity);
				int impact = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE, parms);
				
				return impact>0;
				
			}
			catch(Exception e)
			{
				throw new Exception("DAL.Teacher.Update(...):" + e.Message);
			}		
		}
		//更新状态
		public bool UpdateStatus(string key, string value)
		{
		
			try
			{
				// int.Parse(key) throws on a null or non-numeric key; that happens inside the try,
				// so the caller sees it wrapped with the UpdateStatus tag.
				parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Status",SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@RID", SqlDbType.Int, int.Parse(key))};
					
				int impact = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_STATUS, parms);
				
				return impact>0;
				
			}
			catch(Exception e)
			{
				throw new Exception("DAL.Teacher.Teacher.UpdateStatus(...):" + e.Message);
			}		
		}
		//更新图片
		public bool UpdateImage(string key, string value)
		{
		
			try
			{
				// Touches only Teacher_Photo, so the other columns keep their stored values,
				// unlike Update, which rewrites them all.
				parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@Teacher_Photo",SqlDbType.VarChar, value),
					SQLHelper.MakeInParam("@RID", SqlDbType.Int, int.Parse(key))};
					
				int impact = SQLHelper.ExecuteNonQuery(Config.DBConfig.ConnectionString, CommandType.Text, SQL_UPDATE_IMAGE, parms);
				
				return impact>0;
				
			}
			catch(Exception e)
			{
				throw new Exception("DAL.Teacher.Teacher.UpdateImage(...):" + e.Message);
			}		
		}		

		//是否存在对像
		public bool ExistsByID(int rID)
		{
		
			bool retValue=false;

			try
			{			
				SqlParameter[] laParam=GetKeyParameter(rID);
				
				SqlDataReader dr=SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_EXISTS_BY_ID, laParam);
				// Any returned row counts as existing; the row's contents are never read.
				if(dr.Read())
				{
					retValue=true;
				}
				dr.Close();

				return retValue;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Teacher.ExistsByID(...):" + e.Message);
			}
		}		

		//是否存在对像
		public bool ExistsByName(string teacher_Name)
		{
		
			bool retValue=false;

			try
			{			
				SqlParameter[] parms=new SqlParameter[]{
					SQLHelper.MakeInParam("@Teacher_Name",SqlDbType.VarChar,teacher_Name)};
				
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
				throw new Exception("DAL.Teacher.ExistsByName(...):" + e.Message);
			}
		}		
		
		//获取实体实件
		public TeacherInfo GetEntity(int rID)
		{
			// Created before the query, so an RID with no row returns a blank TeacherInfo rather
			// than null.
			TeacherInfo entity = new TeacherInfo();
			try
			{
				SqlParameter[] laParam=GetKeyParameter(rID);
				SqlDataReader dr=SQLHelper.ExecuteReader(Config.DBConfig.ConnectionString, CommandType.Text, SQL_GETENTITY, laParam);		
				if (dr.Read())
				{ 
					FillEntity(entity, dr);
				}
				dr.Close();

				return entity;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Teacher.GetEntity(...):" + e.Message);
			}
		}		

		/// <summary>
		/// Maps the reader's current row with no DBNull checks: Convert.ToInt32 or
		/// Convert.ToDateTime on a NULL column throws InvalidCastException, while a NULL text
		/// column becomes "" through DBNull.ToString().
		/// </summary>
		private void FillEntity(TeacherInfo entity, SqlDataReader dr)
		{
			entity.RID= Convert.ToInt32(dr["RID"]);
			entity.Category_ID= Convert.ToInt32(dr["Category_ID"]);
			entity.Teacher_Name= dr["Teacher_Name"].ToString();
			entity.Teacher_Sex= dr["Teacher_Sex"].ToString();
			entity.Teacher_Age= dr["Teacher_Age"].ToString();
			entity.Teacher_Photo= dr["Teacher_Photo"].ToString();
			entity.BeGoodAt= dr["BeGoodAt"].ToString();
			entity.Teacher_Intro= dr["Teacher_Intro"].ToString();
			entity.Add_Date= Convert.ToDateTime(dr["Add_Date"]);
			entity.Add_Operator_Code= dr["Add_Operator_Code"].ToString();
			entity.Add_Operator_Name= dr["Add_Operator_Name"].ToString();
			entity.Status= dr["Status"].ToString();
		}		
		//获取记录集
		public DataTable GetDataList(string sqlFilter,string orderBy)
		{
		
			// A null filter is treated as empty, so no WHERE clause is added.
			sqlFilter = sqlFilter == null? string.Empty : sqlFilter;
			// Only the start of the trimmed, upper-cased filter is tested, so " and x=1" is
			// rejected, but so is a condition that begins with a column such as "ANDx=1"; "AND"
			// later in the text is allowed.
			String sqlFilterUpper = sqlFilter.ToUpper().Trim();
			//参数[sqlFilter]的值不能以\"where\"开头！
			if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			
			string sql=SQL_GETLIST;
			if (!string.IsNullOrEmpty(sqlFilter))
			{
				// The prefix "1=1 AND " comes from this method, which is why the filter may not
				// start with WHERE or AND; e.g. "Status='1'" with orderBy "Add_Date DESC" gives
				// "SELECT * FROM xTeachers WHERE 1=1 AND Status='1' ORDER BY Add_Date DESC".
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
				throw new Exception("DAL.Teacher.GetDataList(...):" + e.Message);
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

			
			// The filter goes to the stored procedure without any WHERE or AND prefix; the
			// procedure also receives the prefixed table name and RID as the key field, and how it
			// reads PageIndex and PageSize is up to the procedure.
			SqlParameter[] parms = {
					SQLHelper.MakeInParam("@TableName",SqlDbType.VarChar,Tb_Prefix+"Teachers"),
					SQLHelper.MakeInParam("@SqlFilter",SqlDbType.VarChar,sqlFilter),
					SQLHelper.MakeInParam("@KeyFieldName",SqlDbType.VarChar,"RID"),
					SQLHelper.MakeInParam("@OrderBy",SqlDbType.VarChar,orderBy),
					SQLHelper.MakeInParam("@PageIndex",SqlDbType.Int,currPage),
					SQLHelper.MakeInParam("@PageSize",SqlDbType.Int,pageSize)
			};
			try
			{
				// Passes ConnectionString here, whereas the non-paged methods pass
				// Config.DBConfig.ConnectionString.
				DataSet ds= SQLHelper.ExecuteDataset(ConnectionString, CommandType.StoredProcedure,PRO_GETLIST, parms);
				return ds.Tables[0]; 
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Teacher.GetDataList(...):" + e.Message);
			}
		}
		
		//获取符合条件的记录总数
		public int GetDataListCnt(string sqlFilter)
		{
		
			// The WHERE/AND checks sit inside this try, so their messages come back prefixed with
			// the GetDataListCnt tag.
			try
			{

				sqlFilter = sqlFilter == null? string.Empty : sqlFilter;

				String sqlFilterUpper = sqlFilter.ToUpper().Trim();
				//参数[sqlFilter]的值不能以\"where\"开头！
				if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
				if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
				
				if (!string.IsNullOrEmpty(sqlFilter))
				{
					// Unlike GetDataList there is no "1=1 AND": "Status='1'" gives "SELECT
					// COUNT(*) FROM xTeachers WHERE Status='1'", and an empty filter leaves only a
					// trailing space.
					sqlFilter = "WHERE " + sqlFilter;
				}
				string sql = SQL_GETLIST_CNT + " " + sqlFilter;
				
				// The cast assumes the scalar is a boxed int; a null result would make it throw,
				// which is then wrapped.
				return (int)SQLHelper.ExecuteScalar(ConnectionString, CommandType.Text, sql);
			}
			catch (Exception e)
			{
				throw new Exception("DAL.Teacher.GetDataListCnt(...):" + e.Message);
			}
		}
		//获取TopXDataList
		public DataTable GetTopXDataList(int topNum,string sqlFilter,string orderBy)
		{
		
			sqlFilter = sqlFilter == null? string.Empty : sqlFilter;
			String sqlFilterUpper = sqlFilter.ToUpper().Trim();
			//参数[sqlFilter]的值不能以\"where\"开头！
			if (sqlFilterUpper.StartsWith("WHERE")) throw new Exception("参数[sqlFilter]的值不能以\"where\"开头！");
			if (sqlFilterUpper.StartsWith("AND")) throw new Exception("参数[sqlFilter]的值不能以\"and\"开头！");
			
			// e.g. topNum 5 gives "SELECT TOP 5 * FROM xTeachers", before the filter and order
			// text are appended as in GetDataList.
			string sql = String.Format(SQL_GET_TOPX_LIST,topNum.ToString());
			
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
				throw new Exception("DAL.Teacher.GetTopXDataList(...):" + e.Message);
			}
		}
		
		private SqlParameter[] GetParameters(TeacherInfo entity)
		{
			SqlParameter[] parms = new SqlParameter[]{
					SQLHelper.MakeInParam("@RID",SqlDbType.Int, entity.RID),
					SQLHelper.MakeInParam("@Category_ID",SqlDbType.Int, entity.Category_ID),
					SQLHelper.MakeInParam("@Teacher_Name",SqlDbType.VarChar, entity.Teacher_Name),
					SQLHelper.MakeInParam("@Teacher_Sex",SqlDbType.VarChar, entity.Teacher_Sex),
					SQLHelper.MakeInParam("@Teacher_Age",SqlDbType.VarChar, entity.Teacher_Age),
					SQLHelper.MakeInParam("@Teacher_Photo",SqlDbType.VarChar, entity.Teacher_Photo),
					SQLHelper.MakeInParam("@BeGoodAt",SqlDbType.VarChar, entity.BeGoodAt),
					SQLHelper.MakeInParam("@Teacher_Intro",SqlDbType.Text, entity.Teacher_Intro),
					SQLHelper.MakeInParam("@Add_Date",SqlDbType.DateTime, entity.Add_Date),
					SQLHelper.MakeInParam("@Add_Operator_Code",SqlDbType.VarChar, entity.Add_Operator_Code),
					SQLHelper.MakeInParam("@Add_Operator_Name",SqlDbType.VarChar, entity.Add_Operator_Name),
					SQLHelper.MakeInParam("@Status",SqlDbType.VarChar, entity.Status)
					};

			return parms;
		}
	
			private SqlParameter[] GetKeyParameter(int rID)
		{
			SqlParameter[] parms=new SqlParameter[]{
					SQLHelper.MakeInParam("@RID",SqlDbType.Int, rID)
			};						
			return parms;
		}


		/// <summary>
		/// 将DataRow转换成具体的TeacherInfo数据实体
		/// </summary>
		/// <param name="row">原始数据DataRow</param>
		/// <returns>具名的数据实体</returns>
		public TeacherInfo ConvertDataRowToEntity(DataRow row)
		{
		
			TeacherInfo entity = new TeacherInfo();
				if(row["RID"] != DBNull.Value) 
				{
					entity.RID = Convert.ToInt32(row["RID"]);
				}
				if(row["Category_ID"] != DBNull.Value) 
				{
					entity.Category_ID = Convert.ToInt32(row["Category_ID"]);
				}
				if(row["Teacher_Name"] != DBNull.Value) 
				{
					entity.Teacher_Name = row["Teacher_Name"].ToString();
				}
				if(row["Teacher_Sex"] != DBNull.Value) 
				{
					entity.Teacher_Sex = row["Teacher_Sex"].ToString();
				}
				if(row["Teacher_Age"] != DBNull.Value) 
				{
					entity.Teacher_Age = row["Teacher_Age"].ToString();
				}
				if(row["Teacher_Photo"] != DBNull.Value) 
				{
					entity.Teacher_Photo = row["Teacher_Photo"].ToString();
				}
				if(row["BeGoodAt"] != DBNull.Value) 
				{
					entity.BeGoodAt = row["BeGoodAt"].ToString();
				}
				if(row["Teacher_Intro"] != DBNull.Value) 
				{
					entity.Teacher_Intro = row["Teacher_Intro"].ToString();
				}
				if(row["Add_Date"] != DBNull.Value) 
				{
					entity.Add_Date = Convert.ToDateTime(row["Add_Date"]);
				}
				if(row["Add_Operator_Code"] != DBNull.Value) 
				{
					entity.Add_Operator_Code = row["Add_Operator_Code"].ToString();
				}
				if(row["Add_Operator_Name"] != DBNull.Value) 
				{
					entity.Add_Operator_Name = row["Add_Operator_Name"].ToString();
				}
				if(row["Status"] != DBNull.Value) 
				{
					entity.Status = row["Status"].ToString();
				}
			return entity;
					
		}
		#endregion
	}
}
