/*
 * Acts as the business-layer facade for teacher records. It forwards calls to one
 * DataAccess.CM.Teacher instance and rethrows exceptions with a "Core.Teacher." prefix. Add
 * refuses a teacher whose name ExistsByName already finds, returning false with a message instead
 * of inserting. Delete first runs ClearResources, which reads the record to get its photo file
 * name and removes that name from four subfolders (s, m, l, src) of the configured teacher root,
 * and then deletes the row. Reads return either DataTables or TeacherInfo lists converted row by
 * row.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.DataAccess;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.DataAccess.CM;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    public class Teacher
    {
        private const string CODE_PATH = "Core.Teacher.";

        /// <summary>
        /// This single data-access instance, created in the constructor, is shared by every method.
        /// </summary>
        private DataAccess.CM.Teacher teacherObj;
        
        public Teacher()
        {
             teacherObj = new DataAccess.CM.Teacher();
        }
        
        /// <summary>
		/// 新增一项数据
		/// </summary>
        public bool Add(TeacherInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
			try
			{
                // The check goes through this class's own ExistsByName, so a lookup failure
                // arrives double-wrapped, for example
                // "Core.Teacher.Add(...):Core.Teacher.ExistsByName(...):" followed by the inner
                // message.
                if (ExistsByName(entity.Teacher_Name))
                {
                    // A duplicate name is reported through errorMsg and a false result rather than
                    // an exception, and no row is written.
                    errorMsg = "系统中已经存在名称为[" + entity.Teacher_Name + "]的技师/教师！";
                    return false;
                }

                // Unlike the NavMenuItem and FriendlinkItem Add methods, no Order_Index is
                // computed here; the entity is inserted as given.
                return teacherObj.Insert(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 删除指定一项数据
		/// </summary>
        public bool Delete(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
			try 
			{
                // This runs before the row delete because it needs the stored Teacher_Photo name.
                // Its result is ignored, so the row is deleted even when photo removal failed, and
                // errorMsg then carries that failure message.
                ClearResources(rID, out errorMsg);
                return teacherObj.Delete(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 清除附加资源文件
        /// </summary>
        public bool ClearResources(int rID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                TeacherInfo entity = teacherObj.GetEntity(rID);
                // A null entity and an entity with RID 0 both count as "no record", which returns
                // false with a message.
                if (entity == null || entity.RID == 0)
                {
                    errorMsg = "数据库记录不存在！";
                    return false;
                }

                // The same file name is looked for in each of the four size folders. For photo
                // p.jpg and root R, the paths are R\s\p.jpg, R\m\p.jpg, R\l\p.jpg and R\src\p.jpg.
                string srcFile_s = Config.ResourceConfig.GetTeacherPhyRootFolder() + @"\s\" + entity.Teacher_Photo;
                string srcFile_m = Config.ResourceConfig.GetTeacherPhyRootFolder() + @"\m\" + entity.Teacher_Photo;
                string srcFile_l = Config.ResourceConfig.GetTeacherPhyRootFolder() + @"\l\" + entity.Teacher_Photo;
                string srcFile_src = Config.ResourceConfig.GetTeacherPhyRootFolder() + @"\src\" + entity.Teacher_Photo;

                //执行删除操作
                try
                {
                    // Each file is removed only if present, so a photo that exists in just some of
                    // the folders is still handled. The deletes run in the order s, m, l, src
                    // inside one try block. If one of them throws, the later ones are not
                    // attempted and the method returns false with that exception's message.
                    if (File.Exists(srcFile_s))
                    {
                        FSHelper.DeleteFile(srcFile_s);
                    }
                    if (File.Exists(srcFile_m))
                    {
                        FSHelper.DeleteFile(srcFile_m);
                    }
                    if (File.Exists(srcFile_l))
                    {
                        FSHelper.DeleteFile(srcFile_l);
                    }
                    if (File.Exists(srcFile_src))
                    {
                        FSHelper.DeleteFile(srcFile_src);
                    }

                    // A true result means every copy that existed was removed, including the case
                    // where none existed at all.
                    return true;
                }
                catch (Exception e)
                {
                    // File-system errors are returned through errorMsg instead of going through
                    // the outer wrapping catch.
                    errorMsg = e.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                // This message repeats the class name after the prefix, unlike Add or Delete in
                // this class.
                throw new Exception(CODE_PATH + "Teacher.ClearResources(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 更新一项数据
		/// </summary>
        public bool Update(TeacherInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Update runs no duplicate-name check, unlike Add; the entity is passed through as
                // given.
                return teacherObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新指定一项的状态
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                return teacherObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Teacher.UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 更新指定一项的图片地址
        /// </summary>
        public bool UpdateImage(string key, string value)
        {
            try
            {
                // Only the stored image value changes here. No photo file is removed, and
                // ClearResources still uses whatever name is stored at the time it runs.
                return teacherObj.UpdateImage(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Teacher.UpdateImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 检查指定一项是否存在
        /// </summary>
        public bool ExistsByID(int rID)
        {
            try
            {
                return teacherObj.ExistsByID(rID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }						

        /// <summary>
        /// 检查指定一项是否已存在
        /// </summary>
        public bool ExistsByName(string teacher_Name)
        {
            try
            {
                // Add uses this method, so the data-access definition of a name match decides what
                // Add treats as a duplicate.
                return teacherObj.ExistsByName(teacher_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 根据主键ID获取数据实体
        /// </summary>
        public TeacherInfo GetEntity(int rID)
        {
            try
            {
                return teacherObj.GetEntity(rID);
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
                return teacherObj.GetDataList(sqlFilter, orderBy);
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
                return teacherObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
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
                return teacherObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 根据查询和排序条件获取实体列表
		/// </summary>
        public List<TeacherInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // This reuses the DataTable query, so filter and order match GetDataList exactly.
                DataTable dtb = teacherObj.GetDataList(sqlFilter, orderBy);
                List<TeacherInfo> entityList = ConvertDataTableToEntityList(dtb);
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
        public List<TeacherInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This applies the same conversion, but only to the single page that the paged
                // query returns.
                DataTable dtb = teacherObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<TeacherInfo> entityList = ConvertDataTableToEntityList(dtb);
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
                return teacherObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }

        /// <summary>
		/// 将DataTable转换为实体列表
		/// <summary>
		private List<TeacherInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                // An empty table gives an empty list, not null.
                List<TeacherInfo> list = new List<TeacherInfo>();
                TeacherInfo entity = null;
                // Rows are mapped in table order, so the sort from orderBy is kept.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new TeacherInfo();
                    DataRow dr = dtb.Rows[i];
                    // The converted entity replaces the placeholder created two lines above.
                    entity = teacherObj.ConvertDataRowToEntity(dr);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                // A failure on any row discards the whole list, so no partial result is returned.
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 将数据行转换为实体
        /// </summary>
        public TeacherInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // This is exposed for callers that already hold a single DataRow.
                return teacherObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
    }
}
