/*
 * Reads and writes role records and their links to privileges and users, building SQL text or
 * naming a stored procedure from the table and procedure prefixes in DBConfig and running it
 * through the helper against the configured connection string. Methods that change data report
 * false when the helper returns zero. Read methods return the first DataTable of the result, or a
 * single DataRow. The fields cmdText and parms are shared by every method, and each method assigns
 * them before use, so nothing carries over from one call to the next. GranPrivileges is different:
 * it opens its own connection so that deleting and re-inserting a role's privileges for one module
 * runs in one transaction.
 */
using System;
using Dalrora.UPMS.Components.Config;
using System.Data.SqlClient; 
using System.Data;
using SqlHelper = PRINENOR.Utils.SQLHelper;

namespace Dalrora.UPMS.Components.DAL
{
	/// <summary>
	/// Role
	///</summary>
	public class Role
	{
		#region 私有变量	
		///
		/// 构造函数
		///
		public Role() 
		{
		}

		//当前要执行的字符串
		private string cmdText;
		//参数
		private SqlParameter[] parms;
		/// <summary>
		/// These field initializers run once per instance, so the table and procedure prefixes are
		/// the DBConfig values at construction time.
		/// </summary>
		private string PROC_ADDROLE = DBConfig.Procfix + "AddRole";

		//更新数据库内容
		private string SQL_UPDATE_ALL = "UPDATE " + DBConfig.Tbfix + "Roles SET RoleName=@RoleName,RoleDesc=@RoleDesc,StateFlag=@StateFlag where RoleID=@RoleID";

		//删除数据库内容
		private string SQL_DELETE = "DELETE FROM " + DBConfig.Tbfix + "Roles where RoleID=@RoleID";

		/// <summary>
		/// Both GetRoleDataList overloads use this list; unlike the single-record list below, it
		/// leaves out HasDataExportPrivs.
		/// </summary>
		private string SQL_SELECT_FIELDS = "RoleID,RoleName,RoleDesc,SortIndex,StateFlag,HasGlobalDataPrivs";

		//得到一个模块内容
		private string SQL_SELECT_GETSINGLERECORDINFO_FIELDS =	"RoleID,RoleName,RoleDesc,SortIndex,StateFlag,HasGlobalDataPrivs,HasDataExportPrivs";

		/// <summary>
		/// Changes only the global data flag, so the other columns keep their values.
		/// </summary>
		private string SQL_UPDATE_DATAPRIVS = "UPDATE " + DBConfig.Tbfix + "Roles SET HasGlobalDataPrivs=@HasGlobalDataPrivs where RoleID=@RoleID";

		/// <summary>
		/// Changes only the export flag; pairs with UpdateDataExportPrivs.
		/// </summary>
		private string SQL_UPDATE_DATAEXPORTPRIVS = "UPDATE " + DBConfig.Tbfix + "Roles SET HasDataExportPrivs=@HasDataExportPrivs where RoleID=@RoleID";

		#endregion

		/// <summary>
		/// 增加角色
		/// </summary>
		/// <param name="roleName">角色名称</param>
		/// <param name="roleDesc">角色描述</param>		
		/// <param name="stateFlag">角色状态标志</param>
		/// <returns></returns>			
		public bool AddRole(string roleName,string roleDesc,int stateFlag)
		{			
			// Starts true and becomes false only when the helper returns 0.
			bool ret=true;

			// Parameter names must match the ones the stored procedure declares; StateFlag is
			// passed through as given.
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleName",SqlDbType.VarChar,50,roleName),		
										SqlHelper.MakeInParam("@RoleDesc",SqlDbType.VarChar,200,roleDesc),
										SqlHelper.MakeInParam("@StateFlag",SqlDbType.Int,4,stateFlag)																	
									  };			
			int len=SqlHelper.ExecuteNonQuery(
							DBConfig.ConnectionString,//连接串			
							CommandType.StoredProcedure,//指明是sp		
							this.PROC_ADDROLE,//调用名	
							parms);//参数	
			if(len==0)
			{
				ret=false;
			}
			return ret;
		}


		/// <summary>
		/// 删除角色
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <returns></returns>		
		public bool DeleteRole(int roleID)
		{			
			bool ret=true;

			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID)																								
									  };						
			// Removes only the Roles row; this method leaves rows in Role_R_Privilege and
			// User_R_Role for this RoleID as they are.
			cmdText=SQL_DELETE;

			int len=SqlHelper.ExecuteNonQuery(
							DBConfig.ConnectionString,//连接串			
							CommandType.Text,//指明是text		
							cmdText,//sql语句
							parms);//参数	
			if(len==0)
			{
				ret=false;
			}
			return ret;
		}

		/// <summary>
		/// 修改角色表全部字段
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <param name="roleName">角色名称</param>
		/// <param name="roleDesc">角色描述</param>		
		/// <param name="stateFlag">角色状态标志</param>
		/// <returns></returns>	
		public bool UpdateRole(int roleID,string roleName,string roleDesc,int stateFlag)
		{			
			bool ret=true;

			// Parameters are bound by name, so their order here need not match the order in the
			// SQL text.
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID),
										SqlHelper.MakeInParam("@RoleDesc",SqlDbType.VarChar,200,roleDesc),
										SqlHelper.MakeInParam("@RoleName",SqlDbType.VarChar,50,roleName),
										SqlHelper.MakeInParam("@StateFlag",SqlDbType.Int,4,stateFlag)					
									  };
			// SortIndex and both privilege flags are not part of this update.
			cmdText=SQL_UPDATE_ALL;

			int len=SqlHelper.ExecuteNonQuery(
							DBConfig.ConnectionString,//连接串			
							CommandType.Text,//指明是text		
							cmdText,//sql语句
							parms);//参数	
			if(len==0)
			{
				ret=false;
			}
			return ret;
		}

		/// <summary>
		/// 得到角色列表
		/// </summary>
		/// <param name="sqlCondition">SQL条件</param>
		/// <returns>角色的DataTable</returns>		
		public DataTable GetRoleDataList(string sqlCondition)
		{
			string strOrderBy="SortIndex ASC";

			// sqlCondition is pasted in verbatim, so it must be empty or a whole clause such as
			// "WHERE StateFlag=1", which gives "... Roles WHERE StateFlag=1 ORDER BY SortIndex
			// ASC".
			cmdText="SELECT "+SQL_SELECT_FIELDS+" FROM "+DBConfig.Tbfix + "Roles "+sqlCondition+" ORDER BY " +strOrderBy ;				

			// 返回DataTable 
			return SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText).Tables[0];	
		}

		/// <summary>
		/// 分页得到角色列表
		/// </summary>
		/// <param name="currPage">当前页</param>
		/// <param name="pageSize">每页记录数</param>
		/// <param name="sqlCondition">SQL条件</param>
		/// <returns>角色的DataTable</returns>
		public DataTable GetRoleDataList(int currPage,int pageSize,string sqlCondition)
		{
			//角色排序
			try
			{
				string strOrderBy="SortIndex ASC";

				// currPage is 1-based, and the helper receives (currPage-1)*pageSize as its start.
				// For example, page 3 with 20 per page passes 40 and 20.
				cmdText="SELECT "+SQL_SELECT_FIELDS+" FROM "+DBConfig.Tbfix + "Roles "+sqlCondition+" ORDER BY " +strOrderBy ;				
			
				// 返回DataTable 
				return SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText,(currPage-1)*pageSize,pageSize).Tables[0];	
			}
			catch (Exception e)
			{
				// Only the message survives, prefixed with the method name; the original exception
				// type and stack trace are lost.
				throw new Exception("DAL.Role.GetRoleDataList : " + e.Message);
			}
		}

		/// <summary>
		/// 得到角色数量
		/// </summary>
		/// <param name="sqlCondition">SQL条件</param>
		/// <returns>角色数量</returns>
		public int GetRoleDataListCnt(string sqlCondition)
		{
			try
			{
				// Takes the same condition as the list methods, so a count and a page built from
				// one condition describe the same rows.
				cmdText="SELECT COUNT(*) FROM "+DBConfig.Tbfix + "Roles "+sqlCondition;				
			
				// 返回count 
				return (int)SqlHelper.ExecuteScalar(DBConfig.ConnectionString,CommandType.Text,cmdText);
			}
			catch (Exception e)
			{
				// Wraps like the paged list: the original exception's type is replaced and only
				// its message is kept.
				throw new Exception("DAL.Role.GetRoleDataListCnt : " + e.Message);
			}
		}

		/// <summary>
		/// 获取查询出来的第一行record
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <returns>DataRow</returns>
		public DataRow GetRoleRow(int roleID)
		{						
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID)															
									  };			
			
			// Unlike the list queries, this one also reads HasDataExportPrivs.
			cmdText = "SELECT "+SQL_SELECT_GETSINGLERECORDINFO_FIELDS+" FROM "+DBConfig.Tbfix + "Roles where RoleID=@RoleID";
			
			DataTable dataTable=SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText,parms).Tables[0];
		
			// Returns null when no role has this ID, so callers must check before reading columns.
			if(dataTable.Rows.Count>0)
			{
				return dataTable.Rows[0];
			}	
			return null;
		}

		/// <summary>
		/// 角色授权
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <param name="moduleID">功能ID</param>
		/// <param name="privilegIDs">权限列表</param>
		/// <returns>bool</returns>
		public bool GranPrivileges(int roleID,int moduleID,System.Collections.Generic.List<string> privilegIDs)
		{
			// Uses its own connection rather than the helper's connection-string overloads, so
			// that the delete and every insert share one transaction.
			SqlConnection conn=new SqlConnection(DBConfig.ConnectionString); 
			conn.Open();
			SqlTransaction trans=conn.BeginTransaction();

			try
			{
				bool ret = true;

                bool brt = true;
                
                parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID),
										SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID)													
									  };
				
				// Clears every existing link for this role and module first, so the passed list
				// becomes the complete new set.
				cmdText="DELETE FROM "+ DBConfig.Tbfix + "Role_R_Privilege where RoleID=@RoleID AND ModuleID=@ModuleID";

				SqlHelper.ExecuteNonQuery(trans,CommandType.Text,cmdText,parms);
				
                // One command is reused for every insert and is tied to the same transaction and
                // connection.
                SqlCommand sqlCommnd = new SqlCommand();

                sqlCommnd.CommandType = CommandType.Text;
                sqlCommnd.Transaction = trans;
                sqlCommnd.Connection = trans.Connection;
                               
				// With an empty list only the delete runs and is committed, leaving the role with
				// no privileges for this module.
				for(int i=0;i<privilegIDs.Count;i++)
				{
                    try
                    {
                        // Each ID is a string but is bound as an Int parameter.
                        object objPriv = privilegIDs[i];

                        sqlCommnd.Parameters.Add(SqlHelper.MakeInParam("@RoleID", SqlDbType.Int, 4, roleID));
                        sqlCommnd.Parameters.Add(SqlHelper.MakeInParam("@ModuleID", SqlDbType.Int, 4, moduleID));
                        sqlCommnd.Parameters.Add(SqlHelper.MakeInParam("@PrivilegeID", SqlDbType.Int, 4, objPriv));


                        sqlCommnd.CommandText = "INSERT INTO " + DBConfig.Tbfix + "Role_R_Privilege(RoleID,ModuleID,PrivilegeID)VALUES(@RoleID,@ModuleID,@PrivilegeID)";
                        sqlCommnd.ExecuteNonQuery();

                        // Clearing after each pass keeps exactly three parameters on the reused
                        // command.
                        sqlCommnd.Parameters.Clear();
                    }
                    catch
                    {
                        // Any exception from an insert is swallowed here and ends the loop; the
                        // false result then leads to a rollback below.
                        brt = false;
                        break;
                    }
				}

                if (!brt)
                {
                    ret = false;
                }

                // Commits only when every insert succeeded. A rollback also restores the rows the
                // delete removed, and the method returns false instead of throwing.
                if (ret)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }

                return ret;
			}
			catch(Exception e)
			{
                // This path covers failures in the delete, the commit or the rollback; the work is
                // rolled back and the error is rethrown with a prefix.
                if (trans != null)
                {
                    trans.Rollback();
                }

				throw new Exception("DAL.Privilege.GranPrivileges : " + e.Message);
			}
			finally
			{
                // Closes the connection on every path, including the early return and the rethrow.
                if (conn.State != ConnectionState.Closed)
				{
					conn.Close();
				}
			}
		}


		/// <summary>
		/// 获得指定角色所拥有的权限列表
		/// </summary>
		/// <param name="roleID">角色ID</param> 
		/// <returns>DataTable</returns>
		public DataTable GetPrivilegeIDsOfRole(int roleID)
		{
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID)
									  };
				
			// Returns links for every module the role has, one row per privilege-module pair.
			cmdText="SELECT PrivilegeID,ModuleID FROM "+ DBConfig.Tbfix + "Role_R_Privilege where RoleID=@RoleID";

			return SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText,parms).Tables[0];
		}

		/// <summary>
        /// 获得指定角色、功能所拥有的权限列表
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <param name="moduleID">功能ID</param>
		/// <returns>DataTable</returns>
		public DataTable GetPrivilegeIDsOfRole(int roleID,int moduleID)
		{
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID),
                                        SqlHelper.MakeInParam("@ModuleID",SqlDbType.Int,4,moduleID)
									  };
				
			// Narrows the query above to one module, the same scope GranPrivileges replaces.
			cmdText="SELECT PrivilegeID,ModuleID FROM "+ DBConfig.Tbfix + "Role_R_Privilege where RoleID=@RoleID AND ModuleID=@ModuleID";

			return SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText,parms).Tables[0];
		}

		/// <summary>
		/// 获得授权过此角色的所有用户ID列表
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <returns>DataTable</returns>
		public DataTable GetUsersByRole(int roleID)
		{
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID)
									  };

			// SELECT * returns whatever columns User_R_Role has, not a fixed list.
			cmdText="SELECT * FROM "+ DBConfig.Tbfix + "User_R_Role where RoleID=@RoleID";

			return SqlHelper.ExecuteDataset(DBConfig.ConnectionString,CommandType.Text,cmdText,parms).Tables[0];
		}

		/// <summary>
		/// 是否存在相同的角色名
		/// </summary>
		/// <param name="roleName">角色名</param>
		/// <returns>bool</returns>
		public bool RoleNameExsists(string roleName)
		{
			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleName",SqlDbType.VarChar,50,roleName)
									  };

			cmdText="SELECT COUNT(*) FROM "+ DBConfig.Tbfix + "Roles WHERE RoleName=@RoleName";

			// Counts every role with this name, including a role being edited whose name is
			// unchanged.
			int intCount=(int)SqlHelper.ExecuteScalar(DBConfig.ConnectionString,CommandType.Text,cmdText,parms);

			if(intCount>0)
			{
				return true;			
			}
			else
			{
				return false;
			}	
		}


		/// <summary>
		/// 修改角色的全局数据隔离权限
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <param name="hasGlobaDataPrivs">是否具有全局数据隔离权限</param>
		/// <returns>bool</returns>
		public bool UpdateDataPrivs(int roleID,string hasGlobaDataPrivs)
		{	
			bool ret=true;

			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID),
										SqlHelper.MakeInParam("@HasGlobalDataPrivs",SqlDbType.VarChar,1,hasGlobaDataPrivs)														
									  };
			cmdText=SQL_UPDATE_DATAPRIVS;

			int len=SqlHelper.ExecuteNonQuery(
				DBConfig.ConnectionString,//连接串			
				CommandType.Text,//指明是text		
				cmdText,//sql语句
				parms);//参数	
			if(len==0)
			{
				ret=false;
			}
			return ret;
		}


		/// <summary>
		/// 修改角色的导出数据权限
		/// </summary>
		/// <param name="roleID">角色ID</param>
		/// <param name="hasDataExportPrivs">是否具有导出数据权限</param>
		/// <returns>bool</returns>
		public bool UpdateDataExportPrivs(int roleID,string hasDataExportPrivs)
		{	
			bool ret=true;

			parms=new SqlParameter[]{			
										SqlHelper.MakeInParam("@RoleID",SqlDbType.Int,4,roleID),
										SqlHelper.MakeInParam("@HasDataExportPrivs",SqlDbType.VarChar,1,hasDataExportPrivs)														
									  };
			// Same pattern as UpdateDataPrivs: returns false when the helper reports zero.
			cmdText=SQL_UPDATE_DATAEXPORTPRIVS;

			int len=SqlHelper.ExecuteNonQuery(
				DBConfig.ConnectionString,//连接串			
				CommandType.Text,//指明是text		
				cmdText,//sql语句
				parms);//参数	
			if(len==0)
			{
				ret=false;
			}
			return ret;
		}
	}
}
