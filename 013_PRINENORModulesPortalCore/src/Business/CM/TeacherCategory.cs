/*
 * Acts as the business-layer facade for teacher categories. It forwards calls to one
 * DataAccess.CM.TeacherCategory instance and rethrows exceptions with a "Core.TeacherCategory."
 * prefix. Add and Update enforce name uniqueness through ExistsByName, reporting a clash through
 * errorMsg and a false result. Add also fills in the key itself: Category_ID comes from a
 * DBUtils.GetMaxValue lookup on the TeacherCategories table, and Order_Index is set to that same
 * number. The remaining methods pass straight through, and the GetList overloads map each
 * DataTable row to a TeacherCategoryInfo.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.DataAccess.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
	public class TeacherCategory
	{
		private const string CODE_PATH = "Core.TeacherCategory.";

		/// <summary>
		/// This single data-access instance, created in the constructor, is the only state the
		/// object holds.
		/// </summary>
		private DataAccess.CM.TeacherCategory teacherCategoryObj;

		public TeacherCategory()
		{
			 teacherCategoryObj = new DataAccess.CM.TeacherCategory();
		}
		
		/// <summary>
		/// 新增一项数据
		/// </summary>
		public bool Add(TeacherCategoryInfo entity, out string errorMsg, params object[] args)
		{
            errorMsg = null;
			try
			{
				// The name check runs before any key is assigned, so a rejected category leaves
				// the entity's Category_ID and Order_Index untouched.
				if (ExistsByName(entity.Category_Name))
				{
					errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的技师/教师分类！";
					return false;
				}
				// Any Category_ID set by the caller is replaced, so the key always comes from this
				// table lookup rather than from the input.
				entity.Category_ID = DBUtils.GetMaxValue(DBConfig.Tb_Prefix + "TeacherCategories", "Category_ID", true);
				// A new category's Order_Index equals its ID; for example, ID 7 also gets
				// Order_Index 7.
				entity.Order_Index = entity.Category_ID;
				return teacherCategoryObj.Insert(entity);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 删除指定一项数据
		/// </summary>
		public bool Delete(int category_ID, out string errorMsg, params object[] args)
		{
            errorMsg = null;
			try 
			{
				// The row is deleted directly, because unlike Teacher and FriendlinkItem there are
				// no files to remove first.
				return teacherCategoryObj.Delete(category_ID);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 更新一项数据
		/// </summary>
		public bool Update(TeacherCategoryInfo entity, string oldName, out string errorMsg, params object[] args)
		{
			errorMsg = null;
			try
			{
				// The name check runs only when the name has changed, so saving a category under
				// its unchanged name does not collide with itself. With oldName "A" and new name
				// "A" the check is skipped; with oldName "A" and new name "B", the update fails if
				// a "B" already exists. The != comparison is ordinal and case-sensitive, so
				// changing "a" to "A" also triggers the check.
				if (entity.Category_Name != oldName)
				{
					if (ExistsByName(entity.Category_Name))
					{
						errorMsg = "系统中已经存在名称为[" + entity.Category_Name + "]的技师/教师分类！";
						return false;
					}
				}
				// This point is reached only when the name is unchanged or not already taken.
				return teacherCategoryObj.Update(entity);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
			}
		}
		
		/// <summary>
		/// 检查指定一项是否存在
		/// </summary>
		public bool ExistsByID(int category_ID)
		{
			try
			{
				return teacherCategoryObj.ExistsByID(category_ID);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 检查指定一项是否已存在
		/// </summary>
		public bool ExistsByName(string category_Name)
		{
			try
			{
				return teacherCategoryObj.ExistsByName(category_Name);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 根据主键ID获取数据实体
		/// </summary>
		public TeacherCategoryInfo GetEntity(int category_ID)
		{
			try
			{
				return teacherCategoryObj.GetEntity(category_ID);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 根据查询和排序条件获取实体
		/// </summary>
		public DataTable GetDataList(string sqlFilter, string orderBy)
		{
			try
			{
				return teacherCategoryObj.GetDataList(sqlFilter, orderBy);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 获取分页数据
		/// </summary>
		public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			try
			{
				return teacherCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
			}	
		}

		/// <summary>
		/// 根据查询和排序条件获取符合条件的记录数 
		/// </summary>
		public int GetDataListCnt(string sqlFilter)
		{
			try
			{
				return teacherCategoryObj.GetDataListCnt(sqlFilter);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 根据查询和排序条件获取实体列表
		/// </summary>
		public List<TeacherCategoryInfo> GetList(string sqlFilter, string orderBy)
		{
			try
			{
				DataTable dtb = teacherCategoryObj.GetDataList(sqlFilter, orderBy);
				// This shares the query with GetDataList, so filter and order match exactly.
				List<TeacherCategoryInfo> entityList = ConvertDataTableToEntityList(dtb);
				return entityList;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
			}
		}
		
		/// <summary>
		/// 根据查询和排序条件获取实体列表
		/// </summary>
		public List<TeacherCategoryInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
		{
			try
			{
				DataTable dtb = teacherCategoryObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
				// This applies the same conversion, but only to the single page that the paged
				// query returns.
				List<TeacherCategoryInfo> entityList = ConvertDataTableToEntityList(dtb);
				return entityList;
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
			}
		}

		/// <summary>
		/// 根据查询和排序条件获取最前面topNum条记录 
		/// </summary>
		public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
		{
			try
			{
				return teacherCategoryObj.GetTopXDataList(topNum, sqlFilter, orderBy);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
			}	
		}	

		/// <summary>
		/// 将DataTable转换为实体列表
		/// <summary>
		private List<TeacherCategoryInfo> ConvertDataTableToEntityList(DataTable dtb)
		{
			try
			{
                List<TeacherCategoryInfo> list = new List<TeacherCategoryInfo>();
                TeacherCategoryInfo entity = null;
				// Rows are mapped in table order, and an empty table yields an empty list.
				for (int i = 0; i < dtb.Rows.Count; i++)
				{
					entity = new TeacherCategoryInfo();
					DataRow dr = dtb.Rows[i];
					// The converted entity replaces the placeholder created two lines above.
					entity = teacherCategoryObj.ConvertDataRowToEntity(dr);
					list.Add(entity);
				}
				return list;
			}
			catch (Exception ex)
			{
				// A failure on any row aborts the whole conversion, so no partial list is
				// returned.
				throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
			}
		}
		
		/// <summary>
        /// 将数据行转换为实体
		/// </summary>
		public TeacherCategoryInfo ConvertDataRowToEntity(DataRow row)
		{
			try
			{
				return teacherCategoryObj.ConvertDataRowToEntity(row);
			}
			catch (Exception ex)
			{
				throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
			}
		}
	}
}
