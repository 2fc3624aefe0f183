/*
 * Reads and writes user accounts in SQL Server, along with each user's role links, login-shop rows
 * and the privileges and modules reached through those roles. The write methods (AddUser, both
 * UpdateUser overloads, DeleteUser, UpdateUserState) open their own connection and run every
 * statement under one transaction. They commit only when each step reports success and otherwise
 * roll back and return false. The read methods go through SqlHelper with DBConfig.ConnectionString
 * and return a DataTable, a UserInfo, a count or a flag. Every method first writes its SQL into
 * the shared cmdText field and its parameters into the shared parms field. Several privilege,
 * module and shop queries first call GetUserRoles and take a separate, broader query when the user
 * holds a role named "administrators" in any letter case.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using SqlHelper = PRINENOR.Utils.SQLHelper;
using Dalrora.UPMS.Components.Model;
using Dalrora.UPMS.Components.Config;
using System.Collections.Generic;

namespace Dalrora.UPMS.Components.DAL
{
	/// <summary>
	/// 数据访问类:User
	/// </summary>
	public class User
	{
        /// <summary>
        /// Insert text used by AddUser; its twelve parameter names are exactly those built by
        /// GetParameters, and every row is written into the Users table prefixed by DBConfig.Tbfix.
        /// </summary>
        private string SQL_INSERT_ALL = "INSERT INTO " + DBConfig.Tbfix + "Users(Password,Nickname,Email,CreateTime,Remark,LastLoginTime,LastLoginIP,LoginCount,State,EmployeeNo,ShopPriv,UserID)VALUES(@Password,@Nickname,@Email,@CreateTime,@Remark,@LastLoginTime,@LastLoginIP,@LoginCount,@State,@EmployeeNo,@ShopPriv,@UserID)";
        private string SQL_UPDATE_ALL = "UPDATE " + DBConfig.Tbfix + "Users SET Password=@Password,Nickname=@Nickname,Email=@Email,CreateTime=@CreateTime,Remark=@Remark,LastLoginTime=@LastLoginTime,LastLoginIP=@LastLoginIP,LoginCount=@LoginCount,State=@State,ShopPriv=@ShopPriv EmployeeNo=@EmployeeNo where UserID=@UserID";
        private string SQL_DELETE = "DELETE FROM " + DBConfig.Tbfix + "Users where UserID=@UserID";
        /// <summary>
        /// Lists the same eleven columns as the next field; neither includes ShopPriv.
        /// </summary>
        private string SQL_SELECT_FIELDS = "UserID,Password,Nickname,Email,CreateTime,Remark,LastLoginTime,LastLoginIP,LoginCount,State,EmployeeNo";
        private string SQL_SELECT_GETSINGLERECORDINFO_FIELDS = "UserID,Password,Nickname,Email,CreateTime,Remark,LastLoginTime,LastLoginIP,LoginCount,State,EmployeeNo";

        /// <summary>
        /// Shared SQL text; each method assigns it before executing, and the privilege and shop
        /// readers append its current value to inner error messages.
        /// </summary>
        private string cmdText;
        /// <summary>
        /// Shared parameter array; each parameterised call assigns it before handing it to
        /// SqlHelper.
        /// </summary>
        private SqlParameter[] parms;

        /// <summary>
        /// 新增用户
        /// </summary>
        /// <returns>成功:true / 失败:false</returns>
        public bool AddUser(UserInfo userInfo, string[] roleIDArray, string[] shopCodeArray)
        {
            // The connection stays open for the whole method and is closed in the finally block;
            // the transaction started on it covers the user row, the role links and the shop rows
            // together.
            SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                // sucess starts true and turns false if any of the three step flags is false;
                // result2 and result3 stay true when their loops insert nothing.
                bool sucess = true;
                bool result1 = true;
                bool result2 = true;
                bool result3 = true;

                parms = GetParameters(userInfo);
                cmdText = SQL_INSERT_ALL;
                // A return of zero affected rows marks the insert as failed without an exception,
                // and the later steps still run before the rollback decision.
                result1 = SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms) > 0 ? true : false;


				//为用户加入角色
                SqlCommand cmd = new SqlCommand();
                // The reused command is bound to the same connection and transaction, so role and
                // shop inserts commit or roll back with the user row; its text and parameters are
                // reset on every iteration.
                cmd.Connection = conn;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                // roleIDArray must be non-null; an empty array inserts no role links and leaves
                // result2 true.
                for (int i = 0; i < roleIDArray.Length; i++)
                {
                    // Any exception from a single role insert is swallowed, result2 is set false
                    // and the loop stops; the Rollback further down then undoes the rows already
                    // written in this call, including the user row.
                    try
                    {
                        string roleID = roleIDArray[i];
                        cmdText = "INSERT INTO " + DBConfig.Tbfix + "User_R_Role(UserID,RoleID)VALUES(@UserID,@RoleID)";
                        cmd.CommandText = cmdText;
                        cmd.Parameters.Clear();
                        // A null UserID is sent as an empty string rather than DBNull.
                        cmd.Parameters.AddWithValue("@UserID", userInfo.UserID ?? string.Empty);
                        cmd.Parameters.AddWithValue("@RoleID", roleID);
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        result2 = false;
                        break;
                    }
                }

				//为用户加入店铺
                if (userInfo.ShopPriv == "3")
                {
                    // Shop rows are written only when ShopPriv is "3", and shopCodeArray is read
                    // only then; in that case a null array throws and the call ends with the
                    // wrapped exception. Rows are keyed by EmployeeNo, not UserID, in a table
                    // named without the Tbfix prefix.
                    for (int i = 0; i < shopCodeArray.Length; i++)
                    {
                        // Same handling as the role loop: the first failing insert sets result3
                        // false and stops the loop.
                        try
                        {
                            string shopCode = shopCodeArray[i];
                            cmdText = "INSERT INTO va_Employee_CanLogin_Shops(Employee_Code,Shop_Code)VALUES(@EmployeeCode,@ShopCode)";
                            cmd.CommandText = cmdText;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@EmployeeCode", userInfo.EmployeeNo ?? string.Empty);
                            cmd.Parameters.AddWithValue("@ShopCode", shopCode ?? string.Empty);
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {
                            result3 = false;
                            break;
                        }
                    }
                }

                // Example: the user row and both role links insert, but the second shop insert
                // throws; result3 is false, so sucess becomes false, the transaction rolls back
                // and the caller gets false instead of an exception.
                if (!result1 || !result2 || !result3)
                {
                    sucess = false;
                }

                if (sucess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
                return sucess;
            }
            catch (Exception e)
            {
                // Anything escaping the steps above, including a failure in Commit or Rollback, is
                // rethrown as a plain Exception whose message is prefixed with the method name;
                // the original exception is not attached.
                throw new Exception("DAL.User.AddUser : " + e.Message);
            }
            finally
            {
                // Runs on every path; closing a connection that still holds an uncommitted
                // transaction rolls that transaction back.
                conn.Close();
            }
        }

		/// <summary>
		/// 更新用户
		/// </summary>
		/// <returns>成功:true / 失败:false</returns>
		public bool UpdateUser(UserInfo userInfo, string[] roleIDArray,string[] shopCodeArray)
		{
			// Follows the same pattern as AddUser: one connection and one transaction around the
			// user update, the role replacement and the shop replacement.
			SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			try
			{
				// The three step flags combine the same way as in AddUser; a false flag rolls back
				// every change this call made.
				bool sucess = true;
				bool result1 = true;
				bool result2 = true;
                bool result3 = true;

				//更新用户基本信息
				parms = GetParameters(userInfo);
				// Every parameter from GetParameters is referenced here, and UserID only in the
				// WHERE clause, so the key itself never changes while ShopPriv and EmployeeNo are
				// overwritten.
				cmdText = "UPDATE " + DBConfig.Tbfix + "Users SET Password=@Password,Nickname=@Nickname,Email=@Email,CreateTime=@CreateTime,Remark=@Remark,LastLoginTime=@LastLoginTime,LastLoginIP=@LastLoginIP,LoginCount=@LoginCount,State=@State,ShopPriv=@ShopPriv,EmployeeNo=@EmployeeNo where UserID=@UserID";
				// No matching UserID gives zero rows and result1 false; the role and shop steps
				// still execute but are rolled back at the end.
				result1 = SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms) > 0 ? true : false;


				//为用户加入角色
				SqlCommand cmd = new SqlCommand();
				// One command object, tied to the same transaction, serves the deletes and inserts
				// below.
				cmd.Connection = conn;
				cmd.Transaction = trans;
				cmd.CommandType = CommandType.Text;

				//删除该用户原有角色
				cmdText = "DELETE FROM " + DBConfig.Tbfix + "User_R_Role WHERE UserID=@UserID";
				// Existing role links are deleted unconditionally before the new set is inserted,
				// so an empty roleIDArray leaves the user with no roles once committed. This
				// delete is outside the per-step try, so its failure goes to the outer catch.
				cmd.CommandText = cmdText;
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@UserID", userInfo.UserID ?? string.Empty);
				cmd.ExecuteNonQuery();

				//分配角色
				for (int i = 0; i < roleIDArray.Length; i++)
				{
					// The first failing role insert sets result2 false and stops the loop.
					try
					{
						string roleID = roleIDArray[i];
						cmdText = "INSERT INTO " + DBConfig.Tbfix + "User_R_Role(UserID,RoleID)VALUES(@UserID,@RoleID)";
						cmd.CommandText = cmdText;
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@UserID", userInfo.UserID ?? string.Empty);
						cmd.Parameters.AddWithValue("@RoleID", roleID);
						cmd.ExecuteNonQuery();
					}
					catch
					{
						result2 = false;
						break;
					}
				}


                //删除该用户的登录店铺（未传入门店时保持不变）
                cmdText = "DELETE FROM va_Employee_CanLogin_Shops WHERE Employee_Code=@EmployeeCode";
                // The shop delete is keyed by EmployeeNo and runs only for a non-null
                // shopCodeArray. Null keeps the stored shop rows; an empty array clears them.
                // Example: ShopPriv set to "1" with an empty array deletes all rows and inserts
                // none.
                cmd.CommandText = cmdText;
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@EmployeeCode", userInfo.EmployeeNo ?? string.Empty);
                if (shopCodeArray != null)
                    cmd.ExecuteNonQuery();
                
                //加入该用户的登录店铺
                if (shopCodeArray != null && userInfo.ShopPriv == "3")
                {
                    // Inserts run only when the array is non-null and ShopPriv is "3"; for other
                    // ShopPriv values a non-null array still triggers the delete above.
                    for (int i = 0; i < shopCodeArray.Length; i++)
                    {
                        try
                        {
                            string shopCode = shopCodeArray[i];
                            cmdText = "INSERT INTO va_Employee_CanLogin_Shops(Employee_Code,Shop_Code)VALUES(@EmployeeCode,@ShopCode)";
                            cmd.CommandText = cmdText;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@EmployeeCode", userInfo.EmployeeNo ?? string.Empty);
                            cmd.Parameters.AddWithValue("@ShopCode", shopCode ?? string.Empty);
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {
                            result3 = false;
                            break;
                        }
                    }
                }   
             				

                // Any failed step turns the call into a rollback that returns false.
                if (!result1 || !result2 || !result3)
				{
					sucess = false;
				}

				if (sucess)
				{
					trans.Commit();
				}
				else
				{
				    trans.Rollback();
				}
				return sucess;
			}
			catch (Exception e)
			{
				// On any exception the transaction is rolled back before the wrapped rethrow.
				if (trans != null)
				{
					trans.Rollback();
				}
				throw new Exception("DAL.User.UpdateUser : " + e.Message);
			}
			finally
			{
				// The connection is closed on every path.
				conn.Close();
			}
		}

        /// <summary>
        /// 更新用户
        /// </summary>
        /// <returns>成功:true / 失败:false</returns>
        public bool UpdateUser(UserInfo userInfo)
        {
            // Updates only the Users row and leaves role links and shop rows alone. The SET list
            // has no ShopPriv, so the stored ShopPriv keeps its value even though GetParameters
            // supplies @ShopPriv.
            SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                bool sucess = true;
                bool result1 = true;

                //更新用户基本信息
                parms = GetParameters(userInfo);
                cmdText = "UPDATE " + DBConfig.Tbfix + "Users SET Password=@Password,Nickname=@Nickname,Email=@Email,CreateTime=@CreateTime,Remark=@Remark,LastLoginTime=@LastLoginTime,LastLoginIP=@LastLoginIP,LoginCount=@LoginCount,State=@State,EmployeeNo=@EmployeeNo where UserID=@UserID";
                // Zero affected rows, meaning no user with that UserID, returns false after
                // rolling back.
                result1 = SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms) > 0 ? true : false;

                if (!result1)
                {
                    sucess = false;
                }

                if (sucess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
                return sucess;
            }
            catch (Exception e)
            {
                // The rollback here covers failures of the update itself before the exception is
                // wrapped.
                trans.Rollback();
                throw new Exception("DAL.User.UpdateUser : " + e.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <returns>成功:true / 失败:false</returns>
        public bool DeleteUser(string userID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                bool sucess = true;
                bool result1 = true;
                // One parameter array serves both deletes below, since each names only @UserID.
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

                cmdText = "DELETE FROM " + DBConfig.Tbfix + "Users where UserID=@UserID";
                // Success depends only on this delete; a missing user gives zero rows and a
                // rollback that also undoes the role-link delete.
                result1 = SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms) > 0 ? true : false;

                cmdText = "DELETE FROM " + DBConfig.Tbfix + "User_R_Role WHERE UserID=@UserID";
                // Role links are removed in the same transaction. Their row count is ignored, so a
                // user with no roles still deletes successfully. Shop rows in
                // va_Employee_CanLogin_Shops are not touched here.
                SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms);



                if (!result1)
                {
                    sucess = false;
                }

                if (sucess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
                return sucess;
            }
            catch (Exception e)
            {
                // The transaction is rolled back, then the exception is rethrown with the
                // method-name prefix.
                trans.Rollback();
                throw new Exception("DAL.User.DeleteUser : " + e.Message);
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public UserInfo GetUserInfo(string userID)
        {
            try
            {
                // A new UserInfo is returned even when no row matches; its fields then keep
                // whatever the UserInfo constructor sets.
                UserInfo userInfo = new UserInfo();
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

                // SELECT * is read by column name below, so column order does not matter, but
                // every named column, ShopPriv included, must exist.
                cmdText = "SELECT * FROM " + DBConfig.Tbfix + "Users WHERE UserID=@UserID";
                SqlDataReader dr = SqlHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
                if (dr.Read())
                {
                    userInfo.UserID = dr["UserID"].ToString();
                    userInfo.Password = dr["Password"].ToString();
                    userInfo.Nickname = dr["Nickname"].ToString();
                    userInfo.Email = dr["Email"].ToString();

                    // Dates round-trip through ToString and DateTime.Parse, so parsing follows the
                    // current culture's date format; a NULL column becomes an empty string, Parse
                    // throws and the caller sees the wrapped exception.
                    userInfo.CreateTime = DateTime.Parse(dr["CreateTime"].ToString());

                    

                    userInfo.Remark = dr["Remark"].ToString();

                    userInfo.LastLoginTime = DateTime.Parse(dr["LastLoginTime"].ToString());

                    userInfo.LastLoginIP = dr["LastLoginIP"].ToString();
                    // Direct unboxing requires LoginCount to be an int column and State a tinyint
                    // column; a NULL or any other type throws InvalidCastException.
                    userInfo.LoginCount = (int)dr["LoginCount"];
                    userInfo.State = (byte)dr["State"];

                    userInfo.EmployeeNo = dr["EmployeeNo"].ToString();
                    userInfo.ShopPriv = dr["ShopPriv"].ToString();
                }
                // The reader is closed only after the fields are copied; at most the first
                // matching row is used.
                dr.Close();
                return userInfo;
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserInfo : " + e.Message);
            }
        }

		/// <summary>
		/// 根据用户ID判断是否存在该记录
		/// </summary>
		/// <returns>成功:true / 失败:false</returns>
		public bool UserExists(string userID)
		{
			try
			{
				bool sucess = false;
				parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

				cmdText = "SELECT COUNT(UserID) FROM " + DBConfig.Tbfix + "Users WHERE UserID=@UserID";
				// COUNT returns int in SQL Server, so the unboxing cast holds; any count above
				// zero returns true.
				int result  = (int)SqlHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
				if (result > 0)
				{
					sucess = true;
				}
				return sucess;
			}
			catch (Exception e)
			{
				throw new Exception("DAL.User.UserExists : " + e.Message);
			}
		}

		/// <summary>
		/// 获取所有用户列表
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetUserDataList()
		{
			try
			{
                // Inner joins keep only users with at least one role link to an existing role and
                // drop user 'administrator'. GROUP BY UserID yields one row per user. The Role
                // column comes from a database function whose name is FNfix followed by
                // GetUserRoles, called once per UserID.
                cmdText = "SELECT UserID,dbo." + DBConfig.FNfix + "GetUserRoles(UserID) AS Role FROM (SELECT u.UserID,role.RoleName,role.RoleID FROM " + DBConfig.Tbfix + "Users u," + DBConfig.Tbfix + "User_R_Role r," + DBConfig.Tbfix + "Roles role WHERE u.UserID=r.UserID and r.RoleID=role.RoleID) AS t WHERE UserID<>'administrator' GROUP BY UserID";
                // Only the first table of the returned DataSet is used.
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
			}
			catch (Exception e)
			{
				throw new Exception("DAL.User.GetUserDataList : " + e.Message);
			}
		}


        /// <summary>
        /// 获取所有用户列表
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserDataList(string sqlFilter)
        {
            try
            {
                // Returns one row per user-role pair, so a user with two roles appears twice. The
                // joins to va_Employees and va_Shops drop users whose EmployeeNo or employee
                // Shop_Code has no match.
                cmdText = "SELECT * FROM (SELECT u.UserID,u.CreateTime,u.EmployeeNo,u.State,r.RoleID,r.RoleName,r.RoleDesc,e.Employee_Name,shop.Shop_Name FROM " + DBConfig.Tbfix + "Users u," + DBConfig.Tbfix + "User_R_Role ur," + DBConfig.Tbfix + "Roles r,va_Employees e,va_Shops shop WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND u.EmployeeNo=e.Employee_Code AND e.Shop_Code=shop.Shop_Code AND u.UserID<>'administrator') AS T";
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // The filter is appended verbatim after WHERE and applies to derived table T,
                    // so it can name only T's columns: UserID, CreateTime, EmployeeNo, State,
                    // RoleID, RoleName, RoleDesc, Employee_Name, Shop_Name. A null or empty filter
                    // returns every row.
                    cmdText = cmdText + " WHERE " + sqlFilter;
                }
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserDataList : " + e.Message);
            }
        }

		/// <summary>
		/// 获取所有用户列表（分页）
		/// </summary>
		/// <returns>DataTable</returns>
		public DataTable GetUserDataList(int currPage, int pageSize)
		{
			try
			{
                cmdText = "SELECT UserID,dbo." + DBConfig.FNfix + "GetUserRoles(UserID) AS Role FROM (SELECT u.UserID,role.RoleName,role.RoleID FROM " + DBConfig.Tbfix + "Users u," + DBConfig.Tbfix + "User_R_Role r," + DBConfig.Tbfix + "Roles role WHERE u.UserID=r.UserID and r.RoleID=role.RoleID) AS t WHERE UserID<>'administrator' GROUP BY UserID";
                // Pages are 1-based: the start offset is (currPage - 1) * pageSize. Example:
                // currPage 3 and pageSize 20 give offset 40 and at most 20 records, passed to
                // SqlHelper's overload that takes an offset and a count.
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, ((currPage - 1) * pageSize), pageSize).Tables[0];
			}
			catch (Exception e)
			{
				throw new Exception("DAL.User.GetUserDataList : " + e.Message);
			}
		}

        /// <summary>
        /// 获取所有用户列表（分页）
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserDataList_2015(string shopCode, int currPage, int pageSize)
        {
            try
            {
                // Uses the same join as the filtered list, one row per user-role pair, without a
                // derived table.
                cmdText = "SELECT u.UserID,u.CreateTime,u.State,u.EmployeeNo,r.RoleID,r.RoleName,r.RoleDesc,e.Employee_Name,shop.Shop_Name FROM " + DBConfig.Tbfix + "Users u," + DBConfig.Tbfix + "User_R_Role ur," + DBConfig.Tbfix + "Roles r,va_Employees e,va_Shops shop WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND u.EmployeeNo=e.Employee_Code AND e.Shop_Code=shop.Shop_Code AND u.UserID<>'administrator'";
                if (!string.IsNullOrEmpty(shopCode))
                {
                    // The shop code is inlined as a literal with each single quote doubled, so A'B
                    // becomes 'A''B'. The ORDER BY u.UserID clause is added only in this branch.
                    cmdText += " AND e.Shop_Code='" + shopCode.Replace("'", "''") + "' ORDER BY u.UserID ASC";
                }

                // Paging uses the same 1-based offset calculation as the other paged list.
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, ((currPage - 1) * pageSize), pageSize).Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserDataList_2015 : " + e.Message);
            }
        }

        /// <summary>
        /// 获取所有用户列表总记录数（分页）
        /// </summary>
        /// <returns>DataTable</returns>
        public int GetUserDataListCnt(string shopCode)
        {
            try
            {
                // A null shop code becomes an empty string, which the SQL treats as no shop filter
                // through the @ShopCode='' test.
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@ShopCode", SqlDbType.VarChar, 20, shopCode ?? string.Empty)};
                // Counts users rather than rows: each UserID with at least one valid role link
                // counts once after GROUP BY, 'administrator' excluded. With a shop code, only
                // users whose EmployeeNo belongs to an employee of that shop are counted. Example:
                // a user with three roles adds 1.
                cmdText = "SELECT COUNT(*) FROM "
                    + "("
                    + "    SELECT UserID,dbo." + DBConfig.FNfix + "GetUserRoles(UserID) AS Role FROM "
                    + "       (SELECT u.UserID,role.RoleName,role.RoleID FROM " + DBConfig.Tbfix + "Users u," + DBConfig.Tbfix + "User_R_Role r," + DBConfig.Tbfix + "Roles role WHERE u.UserID=r.UserID and r.RoleID=role.RoleID"
                    + "        AND (@ShopCode='' OR u.EmployeeNo IN (SELECT Employee_Code FROM va_Employees WHERE Shop_Code=@ShopCode))) AS t"
                    + "     WHERE UserID<>'administrator' GROUP BY UserID "
                    + ") AS T";

                // COUNT(*) comes back as int, so the unboxing cast matches.
                return (int)SqlHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserDataListCnt : " + e.Message);
            }
        }


        

		/// <summary>
		/// 设置用户参数
		/// </summary>
		private SqlParameter[] GetParameters(UserInfo userInfo)
		{
			// Builds the twelve named parameters used by the insert and both UpdateUser overloads.
			// Binding is by name, so array order is irrelevant. Declared sizes follow each column,
			// for example 500 for Remark and 1 for ShopPriv.
			SqlParameter[] parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@Password",SqlDbType.VarChar,50,userInfo.Password),
						SqlHelper.MakeInParam("@Nickname",SqlDbType.VarChar,50,userInfo.Nickname),
						SqlHelper.MakeInParam("@Email",SqlDbType.VarChar,50,userInfo.Email),
						SqlHelper.MakeInParam("@CreateTime",SqlDbType.DateTime,8,userInfo.CreateTime),
						SqlHelper.MakeInParam("@Remark",SqlDbType.VarChar,500,userInfo.Remark),
						SqlHelper.MakeInParam("@LastLoginTime",SqlDbType.DateTime,8,userInfo.LastLoginTime),
						SqlHelper.MakeInParam("@LastLoginIP",SqlDbType.VarChar,20,userInfo.LastLoginIP),
						SqlHelper.MakeInParam("@LoginCount",SqlDbType.Int,4,userInfo.LoginCount),
						SqlHelper.MakeInParam("@State",SqlDbType.TinyInt,1,userInfo.State),
						SqlHelper.MakeInParam("@EmployeeNo",SqlDbType.VarChar,50,userInfo.EmployeeNo),
                        SqlHelper.MakeInParam("@ShopPriv",SqlDbType.VarChar,1,userInfo.ShopPriv),
                        SqlHelper.MakeInParam("@UserID",SqlDbType.VarChar,20,userInfo.UserID)};
			return parms;
		}

        /// <summary>
        /// 获取用户拥有的角色
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserRoles(string userID)
        {
            try
            {
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

                // Returns one row per role link whose RoleID exists in Roles. AddUser's and
                // UpdateUser's links feed this, and the privilege, module and shop readers use
                // RoleName from it for the administrators check.
                cmdText = "SELECT u.UserID,r.RoleID,r.RoleName,r.RoleDesc FROM " + DBConfig.Tbfix + "User_R_Role u," + DBConfig.Tbfix + "Roles r WHERE u.RoleID=r.RoleID AND UserID=@UserID";
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserRoles : " + e.Message);
            }
        }

        
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <returns>成功:true / 失败:false</returns>
        public bool ChangePassword(string userID,string newPassword)
        {
            try
            {
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@NewPassword", SqlDbType.VarChar, 50, newPassword),
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

                // Writes newPassword unchanged into Password; no other column is touched.
                cmdText = "UPDATE " + DBConfig.Tbfix + "Users SET Password=@NewPassword WHERE UserID = @UserID";
                // Runs on its own connection without an explicit transaction; zero affected rows,
                // meaning no such UserID, returns false.
                int result = SqlHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
                if (result == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.ChangePassword : " + e.Message);
            }
        }

        /// <summary>
        /// 修改用户状态
        /// </summary>
        /// <returns>成功:true / 失败:false</returns>
        public bool UpdateUserState(string userID, byte state)
        {
            SqlConnection conn = new SqlConnection(DBConfig.ConnectionString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                bool sucess = true;
                // The state is sent as a tinyint, so any byte value 0 through 255 is accepted
                // here.
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@State", SqlDbType.TinyInt, 1, state),
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};

                cmdText = "UPDATE " + DBConfig.Tbfix + "Users SET [State]=@State WHERE UserID = @UserID";
                int result = SqlHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms);
                // No matching user means zero rows, a rollback with nothing to undo, and a false
                // return.
                if (result == 0)
                {
                    sucess = false;
                }
                if (sucess)
                {
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
                return sucess;
            }
            catch (Exception e)
            {
                // Rolls back before wrapping the exception with the method name.
                trans.Rollback();
                throw new Exception("DAL.User.UpdateUserState : " + e.Message);
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// 获得用户列表（带层次性）
        /// </summary>
        public DataTable GetUserAllPrivileges(string userID, byte privilegeStateFlag_Normal)
        {
            try
            {
                string tableName_Users = DBConfig.Tbfix + "Users";
                string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
                string tableName_Roles = DBConfig.Tbfix + "Roles";
                string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
                string tableName_Privileges = DBConfig.Tbfix + "Privileges";

                // Role names are lowercased before the membership test, so a role named
                // "Administrators" or "ADMINISTRATORS" both take the administrator branch.
                List<string> list = new List<string>();
                DataTable dtRoles = this.GetUserRoles(userID);
                foreach (DataRow roleRow in dtRoles.Rows)
                {
                    list.Add(roleRow["RoleName"].ToString().ToLower());
                }

                if (list.Contains("administrators".ToLower()))
                {
                    // Administrators get every privilege with the given StateFlag, including rows
                    // flagged IsDevPriv, straight from the Privileges table. The byte is formatted
                    // with "d" and inlined as a plain decimal. This branch returns p.ModuleID and
                    // IsDevPriv; the other returns rp.ModuleID and no IsDevPriv.
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.ModuleID,p.Icon,p.GroupNum,p.IsDevPriv FROM "
                             + tableName_Privileges + " p WHERE p.StateFlag=" + privilegeStateFlag_Normal.ToString("d");
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
                }
                else
                {
                    // Other users get only privileges reachable through their role links and
                    // Role_R_Privilege, with IsDevPriv '1' rows excluded. There is no DISTINCT, so
                    // a privilege granted by two roles appears twice.
                    parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};
                    //是否隐藏开发人员的权限
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.Icon,rp.ModuleID,p.GroupNum FROM "
                             + tableName_Users + " u,"
                             + tableName_User_R_Role + " ur,"
                             + tableName_Roles + " r,"
                             + tableName_Role_R_Privilege + " rp,"
                             + tableName_Privileges + " p WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND r.RoleID=rp.RoleID AND rp.PrivilegeID=p.PrivilegeID AND u.UserID=@UserID AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d")
                             + " AND IsDevPriv<>'1'";
                    try
                    {
                        return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
                    }
                    catch (Exception ex)
                    {
                        // The inner catch appends the SQL text, and the outer catch then prefixes
                        // the method name, giving "DAL.User.GetUserAllPrivileges : <error>:<sql>".
                        throw new Exception(ex.Message + ":" + cmdText);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserAllPrivileges : " + e.Message);
            }
        }

        /// <summary>
        /// 获得用户某个模块拥有的所有权限
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserAllPrivilegesOfModule(string userID, int moduleID, byte privilegeStateFlag_Normal)
        {
            try
            {
                string tableName_Users = DBConfig.Tbfix + "Users";
                string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
                string tableName_Roles = DBConfig.Tbfix + "Roles";
                string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
                string tableName_Privileges = DBConfig.Tbfix + "Privileges";

                List<string> list = new List<string>();
                DataTable dtRoles = this.GetUserRoles(userID);
                foreach (DataRow roleRow in dtRoles.Rows)
                {
                    list.Add(roleRow["RoleName"].ToString().ToLower());
                }

                if (list.Contains("administrators".ToLower()))
                {
                    // For administrators the module is matched on the privilege's own ModuleID
                    // with moduleID inlined as a number. Rows are ordered by SortIndex, and
                    // IsDevPriv rows are included.
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.ModuleID,p.Icon,p.GroupNum,p.IsDevPriv FROM "
                             + tableName_Privileges + " p WHERE p.ModuleID=" + moduleID + " AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d") + " ORDER BY p.SOrtIndex ASC";
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
                }
                else
                {
                    // For other users the module is matched on rp.ModuleID, the module recorded on
                    // the role-privilege link, passed as an int parameter; IsDevPriv '1' rows are
                    // excluded and duplicates across roles are possible.
                    parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID),
                        SqlHelper.MakeInParam("@ModuleID", SqlDbType.Int, 4, moduleID)};
                    //是否隐藏开发人员的权限
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.Icon,p.GroupNum,rp.ModuleID FROM "
                             + tableName_Users + " u,"
                             + tableName_User_R_Role + " ur,"
                             + tableName_Roles + " r,"
                             + tableName_Role_R_Privilege + " rp,"
                             + tableName_Privileges + " p WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND r.RoleID=rp.RoleID AND rp.PrivilegeID=p.PrivilegeID AND u.UserID=@UserID AND rp.ModuleID=@ModuleID AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d") + " AND IsDevPriv<>'1' order by p.SortIndex ASC";

                    try
                    {
                        return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
                    }
                    catch (Exception ex)
                    {
                        // The inner failure message carries the SQL text before the outer
                        // method-name prefix is added.
                        throw new Exception(ex.Message + ":" + cmdText);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserAllPrivilegesOfModule : " + e.Message);
            }
        }

        /// <summary>
        /// 获得用户拥有的所有“页面”权限
        /// </summary>
        public DataTable GetUserPrivilegesOfPage(string userID, byte privilegeType_Page, byte privilegeStateFlag_Normal)
        {
            try
            {
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};
                string tableName_Users = DBConfig.Tbfix + "Users";
                string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
                string tableName_Roles = DBConfig.Tbfix + "Roles";
                string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
                string tableName_Privileges = DBConfig.Tbfix + "Privileges";
                // DISTINCT lists each page URL once even when several roles grant it. There is no
                // administrator shortcut, so administrators also get only pages linked to their
                // roles. The type and flag bytes are inlined as decimal numbers.
                cmdText = "SELECT DISTINCT p.PageURL FROM "
                         + tableName_Users + " u,"
                         + tableName_User_R_Role + " ur,"
                         + tableName_Roles + " r,"
                         + tableName_Role_R_Privilege + " rp,"
                         + tableName_Privileges + " p WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND r.RoleID=rp.RoleID AND rp.PrivilegeID=p.PrivilegeID"
                         + " AND u.UserID=@UserID"
                         + " AND p.PrivilegeType=" + privilegeType_Page + " AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d");
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserPrivilegesOfPage : " + e.Message);
            }
        }


        /// <summary>
        /// 获得用户拥有的特定页面下的按钮
        /// </summary>
        public DataTable GetUserPrivilegesOfBtnByPage(string userID, string pageURL, byte privilegeType_Button, byte privilegeStateFlag_Normal)
        {
            try
            {
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID),
						SqlHelper.MakeInParam("@PageURL", SqlDbType.VarChar,300, pageURL)};
                string tableName_Users = DBConfig.Tbfix + "Users";
                string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
                string tableName_Roles = DBConfig.Tbfix + "Roles";
                string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
                string tableName_Privileges = DBConfig.Tbfix + "Privileges";
                // Returns the buttons of exactly one page, matched by equality on PageURL, for the
                // given button type and state. Duplicates across roles are kept, and there is no
                // administrator shortcut.
                cmdText = "SELECT p.PageURL,p.BtnID FROM "
                         + tableName_Users + " u,"
                         + tableName_User_R_Role + " ur,"
                         + tableName_Roles + " r,"
                         + tableName_Role_R_Privilege + " rp,"
                         + tableName_Privileges + " p WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND r.RoleID=rp.RoleID AND rp.PrivilegeID=p.PrivilegeID"
                         + " AND u.UserID=@UserID AND p.PageURL=@PageURL"
                         + " AND p.PrivilegeType=" + privilegeType_Button + " AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d"); ;
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserPrivilegesOfBtnByPage : " + e.Message);
            }
        }

        /// <summary>
        /// 获得用户拥有的所有“节点”权限
        /// </summary>
        public DataTable GetUserPrivilegesOfNode(string userID, byte privilegeType_Node, byte privilegeStateFlag_Normal)
        {
            try
            {
                List<string> list = new List<string>();
                DataTable dtRoles = this.GetUserRoles(userID);
                foreach (DataRow roleRow in dtRoles.Rows)
                {
                    list.Add(roleRow["RoleName"].ToString().ToLower());
                }
                if (list.Contains("administrators".ToLower()))
                {
                    // Administrators get every node-type privilege with the given flag, IsDevPriv
                    // rows included, ordered by SortIndex; this branch also returns p.ModuleID and
                    // IsDevPriv.
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.DefaultPageURL,p.ModuleID,p.Target,p.Icon,p.GroupNum,p.IsDevPriv,p.SortIndex FROM "
                             + DBConfig.Tbfix + "Privileges p WHERE PrivilegeType=" + privilegeType_Node + " AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d") + " ORDER BY p.SortIndex ASC";
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
                }
                else
                {
                    parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};
                    string tableName_Users = DBConfig.Tbfix + "Users";
                    string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
                    string tableName_Roles = DBConfig.Tbfix + "Roles";
                    string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
                    string tableName_Privileges = DBConfig.Tbfix + "Privileges";
                    // The non-administrator query returns rp.ModuleID instead of p.ModuleID. The
                    // clause appended after it hides IsDevPriv '1' rows and sorts by SortIndex.
                    cmdText = "SELECT p.PrivilegeID,p.ParentID,p.PrivilegePath,p.PrivilegeName,p.PrivilegeDesc,p.PageURL,p.BtnID,p.PrivilegeType,p.DefaultPageURL,p.Target,p.Icon,p.GroupNum,p.SortIndex,rp.ModuleID FROM "
                             + tableName_Users + " u,"
                             + tableName_User_R_Role + " ur,"
                             + tableName_Roles + " r,"
                             + tableName_Role_R_Privilege + " rp,"
                             + tableName_Privileges + " p WHERE u.UserID=ur.UserID AND ur.RoleID=r.RoleID AND r.RoleID=rp.RoleID AND rp.PrivilegeID=p.PrivilegeID AND u.UserID=@UserID AND PrivilegeType=" + privilegeType_Node + " AND p.StateFlag=" + privilegeStateFlag_Normal.ToString("d");
                    //是否隐藏开发人员的权限
                    cmdText += " AND IsDevPriv<>'1' ORDER BY p.SortIndex ASC ";
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
                }
            }
            catch (Exception e)
            {
                // Failures here surface to callers with the message prefix
                // "DAL.User.GetUserPrivilegeTree".
                throw new Exception("DAL.User.GetUserPrivilegeTree : " + e.Message);
            }
        }

        /// <summary>
        /// 获得用户可以登录的店铺集合
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserCanLoginShops(string userID)
        {
            try
            {
                List<string> list = new List<string>();
                DataTable dtRoles = this.GetUserRoles(userID);
                foreach (DataRow roleRow in dtRoles.Rows)
                {
                    list.Add(roleRow["RoleName"].ToString().ToLower());
                }

                //超级管理员拥有所有店铺的登录权限
                if (list.Contains("administrators".ToLower()))
                {
                    // Administrators see every shop with Status '1', sorted by code, whatever
                    // their ShopPriv.
                    cmdText = "SELECT Shop_Code,Shop_Name from va_Shops Where Status='1' ORDER BY Shop_Code ASC";
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
                }

                //普通用户拥有登录权限的店铺
                UPMS.Components.Model.UserInfo userInfo = this.GetUserInfo(userID);
                // For an unknown user GetUserInfo returns an unfilled UserInfo, so the branch
                // taken below depends on the ShopPriv that object carries.
                parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@EmployeeNo", SqlDbType.VarChar, 50, userInfo.EmployeeNo ?? string.Empty)};

                // ShopPriv "1" returns only the employee's own shop from va_Employees, with no
                // Status filter.
                if (userInfo.ShopPriv == "1")
                {
                    cmdText = "SELECT sd.Shop_code,sd.Shop_Name,e.Employee_Code FROM va_Employees e INNER JOIN va_Shops sd ON e.Shop_Code=sd.Shop_Code Where e.Employee_Code=@EmployeeNo";
                }
                else if (userInfo.ShopPriv == "2")
                {
                    // ShopPriv "2" returns every active shop, the same list administrators get.
                    cmdText = "SELECT Shop_Code,Shop_Name from va_Shops Where Status='1' ORDER BY Shop_Code ASC";
                }
                else if (userInfo.ShopPriv == "3")
                {
                    // ShopPriv "3" returns the explicitly granted shops plus the employee's home
                    // shop, both limited to Status '1'. UNION removes duplicates. Example: granted
                    // A and B with home shop B gives A and B once each. The employee filter
                    // applies after the union.
                    cmdText = "SELECT * FROM (\r\n"
                             + "SELECT sdict.Shop_Code,sdict.Shop_Name,es.Employee_Code FROM va_Employee_CanLogin_Shops es INNER JOIN va_Shops sdict on es.Shop_Code=sdict.Shop_Code Where sdict.Status='1'\r\n"
                             + "UNION\r\n"
                             + "SELECT sd.Shop_code,sd.Shop_Name,e.Employee_Code FROM va_Employees e INNER JOIN va_Shops sd ON e.Shop_Code=sd.Shop_Code  Where sd.Status='1'\r\n"
                             + ") AS T WHERE Employee_Code=@EmployeeNo Order By Shop_Code ASC";
                }
                else
                {
                    //未设置门店权限的用户没有可登录的店铺
                    return new DataTable();
                }


                try
                {
                    // Any other ShopPriv value has already returned an empty DataTable with no
                    // columns, so this runs only for "1", "2" or "3".
                    return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message + ":" + cmdText);
                }
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.GetUserCanLoginShops : " + e.Message);
            }
        }

        /// <summary>
        /// 获得用户拥有的功能模块
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetUserModules(string userID)
        {
            // This method has no try/catch, so database errors reach the caller unwrapped.
            List<string> list = new List<string>();
            DataTable dtRoles = this.GetUserRoles(userID);
            foreach (DataRow roleRow in dtRoles.Rows)
            {
                list.Add(roleRow["RoleName"].ToString().ToLower());
            }
            if (list.Contains("administrators".ToLower()))
            {
                // Administrators get all modules ordered by SortIndex, without the SortIndex
                // column that the other branch returns.
                cmdText = "SELECT ModuleID,ModuleName,Icon FROM " + DBConfig.Tbfix + "Modules ORDER BY SortIndex ASC";
                return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
            }
            parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID)};
            string tableName_Users = DBConfig.Tbfix + "Users";
            string tableName_User_R_Role = DBConfig.Tbfix + "User_R_Role";
            string tableName_Role_R_Privilege = DBConfig.Tbfix + "Role_R_Privilege";
            string tableName_Modules = DBConfig.Tbfix + "Modules";
            // Modules are reached through role-privilege links. Grouping by every selected column
            // lists each module once however many privileges or roles reference it, and users
            // without a Users row get nothing.
            cmdText = "SELECT m.ModuleID,m.ModuleName,m.SortIndex,m.Icon FROM "
                     + tableName_Users + " u,"
                     + tableName_User_R_Role + " ur,"
                     + tableName_Role_R_Privilege + " rp,"
                     + tableName_Modules + " m WHERE u.UserID=ur.UserID AND ur.RoleID=rp.RoleID AND rp.ModuleID=m.ModuleID AND u.UserID=@UserID GROUP BY m.ModuleID,m.ModuleName,m.SortIndex,m.Icon ORDER BY m.SortIndex ASC";
            return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText, parms).Tables[0];
        }
        /// <summary>
        /// 判断用户是否拥有全局数据访问权限
        /// </summary>
        public bool HasGlobalDataPrivs(string userID)
        {
            bool result = false;
            parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID ?? string.Empty)};
            // A single role with HasGlobalDataPrivs '1' is enough. A null userID becomes an empty
            // string.
            cmdText = "SELECT HasGlobalDataPrivs from " + DBConfig.Tbfix + "User_R_Role ur INNER JOIN " + DBConfig.Tbfix + "Roles r ON ur.RoleID=r.RoleID WHERE ur.UserID=@UserID AND HasGlobalDataPrivs='1'";
            try
            {
                // Only the presence of a first row matters; the reader is closed once that is
                // known.
                SqlDataReader reader = SqlHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch (Exception e)
            {
                // Failures carry the message prefix "DAL.User.GetUserPrivilegeTree".
                throw new Exception("DAL.User.GetUserPrivilegeTree : " + e.Message);
            }
        }


        /// <summary>
        /// 判断用户是否可以执行数据导出
        /// </summary>
        public bool HasDataExportPrivs(string userID)
        {
            bool result = false;
            parms = new SqlParameter[] { 
						SqlHelper.MakeInParam("@UserID", SqlDbType.VarChar, 50, userID ?? string.Empty)};
            // Follows the same pattern as HasGlobalDataPrivs: true when any linked role has
            // HasDataExportPrivs '1'.
            cmdText = "SELECT HasDataExportPrivs from " + DBConfig.Tbfix + "User_R_Role ur INNER JOIN " + DBConfig.Tbfix + "Roles r ON ur.RoleID=r.RoleID WHERE ur.UserID=@UserID AND HasDataExportPrivs='1'";
            try
            {
                // Reading one row decides the result, after which the reader is closed.
                SqlDataReader reader = SqlHelper.ExecuteReader(DBConfig.ConnectionString, CommandType.Text, cmdText, parms);
                if (reader.Read())
                {
                    result = true;
                }
                reader.Close();
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("DAL.User.HasDataExportPrivs : " + e.Message);
            }
        }

	}
}
