/*
 * Manages promotional activities and their child records: participants, linked products, and the
 * MEDZ and PFDZ rule rows. It does this through five data-access objects created in the
 * constructor. Add and Update change several tables at once, so each runs inside a
 * TransactionWrapper: BeginTrans, all inserts and deletes on tw.Transaction, then Complete, or
 * Rollback and rethrow on any exception. Activities of type "01" to "04" are kept to one active
 * row per type: turning one on first sets Activity_Status to '0' for every row of that type.
 * Methods catch exceptions and throw a new Exception whose message starts with CODE_PATH and the
 * method name, so only the caught message survives, not its type or stack trace.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion;

namespace PRINENOR.Modules.Shop.Core.Business.Operation.Promotion
{
	/// <summary>
	/// PRINENOR.Modules.Shop.Core.Business.Operation.Promotion.Activity
	/// </summary>
	public class Activity
	{
        #region  Private Contants & Variables
        /// <summary>
        /// Prefix for rethrown messages; Add failing yields a message like
        /// "Core.Activity.Add(...):" followed by the inner exception's message.
        /// </summary>
        private const string CODE_PATH = "Core.Activity.";
        /// <summary>
        /// Fully qualified because inside this class the bare name Activity means the business
        /// class itself, not the data-access class of the same name.
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion.Activity activityObj;
        private ActivityParticipant activityParticipantObj;
        private ActivityProduct activityProductObj;
        private ActivityMEDZRule activityMEDZRuleObj;
        private ActivityPFDZRule activityPFDZRuleObj;
        #endregion
        /// <summary>
        /// Each instance owns its own five data-access objects for its lifetime; nothing is shared
        /// between instances.
        /// </summary>
        public Activity()
        {
            activityObj = new PRINENOR.Modules.Shop.Core.DataAccess.Operation.Promotion.Activity();
            activityParticipantObj = new ActivityParticipant();
            activityProductObj = new ActivityProduct();
            activityMEDZRuleObj = new ActivityMEDZRule();
            activityPFDZRuleObj = new ActivityPFDZRule();
        }
                
        /// <summary>
        /// 增加一个对象的事例
		/// </summary>
		/// <param name="entity">要增加的Activity对象</param>
		/// <param name="out_activityID">对象ID，从1开始</param>
		/// <param name="errorMsg">错误信息</param>
		/// <param name="args">参数</param>
		/// <returns>是否执行成功</returns>
        public bool Add(ActivityInfo entity, out int out_activityID, out string errorMsg, params object[] args)
        {
            // The out values start as 0 and null; Add never puts a message in errorMsg, because
            // every failure is thrown instead.
            out_activityID = 0;
            errorMsg = null;
            try { 
	            // The outer catch receives both direct failures and the exceptions rethrown by the
	            // inner catch after rollback, and adds the CODE_PATH prefix.
	            using (TransactionWrapper tw = new TransactionWrapper())
	            {
	                try {
		                // BeginTrans must come before any use of tw.Transaction below.
		                tw.BeginTrans();
		                int iRtn = 0;
                        // Deactivating other activities only happens when the new activity is
                        // itself created active with status "1".
                        if (entity.Activity_Status == "1")
                        {
                            // For types "01" to "04", every existing activity of the same type is
                            // switched off before the insert, so the new row is not caught by this
                            // UPDATE. Once it is inserted, it is the only active one of its type.
                            if (entity.Activity_Type == "01"    //商品满额打折
                                || entity.Activity_Type == "02"
                                || entity.Activity_Type == "03"
                                || entity.Activity_Type == "04"
                                )
                            {
                                // This runs on the same transaction, so if the activity insert or
                                // a rule insert fails, the rollback also undoes this deactivation.
                                DBUtils.ExecuteNonQuery("UPDATE " + PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix + "PromotionalActivities SET Activity_Status='0' WHERE Activity_Type='" + entity.Activity_Type + "'", tw.Transaction);
                            }
                        }
		                // Insert reports the new activity ID through iRtn. A false result is
		                // turned into an exception so that the catch below rolls everything back.
		                if (!activityObj.Insert(entity, tw.Transaction, out iRtn))
		                {
                            throw new Exception("添加活动失败！");
		                }
                        out_activityID = iRtn;
		                // Only type "01" stores MEDZ rules and only type "05" stores PFDZ rules.
		                // For any other type both rule lists on the entity are ignored.
		                if (entity.Activity_Type == "01")
		                {
			                foreach (ActivityMEDZRuleInfo medzRuleInfo in entity.MEDZRules)
			                {
                                // Each rule object passed in by the caller is changed in place to
                                // point at the new activity before it is inserted.
                                medzRuleInfo.Activity_ID = iRtn;
				                if (!activityMEDZRuleObj.Insert(medzRuleInfo, tw.Transaction))
				                {
                                    throw new Exception("添加满额打折规则失败！");
                                }
			                }
		                }
		                else if (entity.Activity_Type == "05")
		                {
			                foreach (ActivityPFDZRuleInfo pfdzRuleInfo in entity.PFDZRules)
			                {
                                pfdzRuleInfo.Activity_ID = iRtn;
				                if (!activityPFDZRuleObj.Insert(pfdzRuleInfo, tw.Transaction))
				                {
                                    throw new Exception("添加批发打折规则失败！");
                                }
			                }
		                }
		                // Complete is reached only after the activity and every rule were
		                // inserted; any failure above jumps to Rollback instead.
		                tw.Complete();
		                return true;
	                } catch (Exception) {
		                // Rollback undoes all work on the transaction. The bare throw then keeps
		                // the exception for the outer catch, which wraps it.
		                tw.Rollback();
		                throw;
	                }
	            }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }
		/// <summary>
        /// 增加一个对象的事例
        /// </summary>
		/// <param name="entity">要增加的Activity对象</param>
		/// <param name="errorMsg">错误信息</param>
        /// <param name="args">参数</param>
		/// <returns>是否执行成功</returns>
        public bool Add(ActivityInfo entity, out string errorMsg, params object[] args)
        {
			// Convenience overload for callers that do not need the new ID; it throws in the same
			// cases as the full Add.
			int out_activityID = 0;
            return Add(entity, out out_activityID, out errorMsg, args);
        }
        
        /// <summary>
        /// 删除自定义活动
        /// </summary>
        /// <param name="activity_ID">ID</param>
        /// <returns>是否执行成功</returns>
        public bool Delete(int activity_ID, out string errorMsg, params object[] args)
        {
            // Delete does not use a transaction. The product links are removed only after the
            // activity row delete reports success, and rule and participant rows are not touched
            // here.
            errorMsg = null;
            try
            {
                if (activityObj.Delete(activity_ID))
                {
                    // If the activity delete returns false, the product links are left untouched
                    // and false is returned.
                    activityProductObj.DeleteByActivityID(activity_ID);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 更新一个对象的事例
		/// </summary>
		/// <param name="entity">要增加的Activity对象</param>
		/// <param name="errorMsg">错误信息</param>
		/// <param name="args">参数</param>
		/// <returns>是否执行成功</returns>
        public bool Update(ActivityInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Any participant row for this activity blocks the update. This is the one path in
                // the class that fills errorMsg instead of throwing.
                int activityParticipantCnt = activityParticipantObj.GetDataListCnt("Activity_ID=" + entity.Activity_ID.ToString());
                if (activityParticipantCnt > 0)
                {
                    errorMsg = "该活动已有参与者，不允许再修改！";
                    return false;
                }
                using (TransactionWrapper tw = new TransactionWrapper())
                {
                    try
                    {
                        tw.BeginTrans();
                        // Unlike Add, Update does not switch off other activities of the same
                        // type, even when the entity's status is "1".
                        if (!activityObj.Update(entity, tw.Transaction))
                        {
                            throw new Exception("添加活动失败！");
                        }
                        // Rules are replaced wholesale: every stored rule of the matching kind is
                        // deleted, then the entity's list is inserted, so an empty list leaves the
                        // activity with none.
                        if (entity.Activity_Type == "01")
                        {
                            activityMEDZRuleObj.DeleteByActivityID(entity.Activity_ID, tw.Transaction);
                            foreach (ActivityMEDZRuleInfo medzRuleInfo in entity.MEDZRules)
                            {
                                medzRuleInfo.Activity_ID = entity.Activity_ID;
                                if (!activityMEDZRuleObj.Insert(medzRuleInfo, tw.Transaction))
                                {
                                    throw new Exception("添加满额打折规则失败！");
                                }
                            }
                        }
                        else if(entity.Activity_Type=="05")
                        {
                            // Same replace-all pattern for type "05"; the delete and inserts share
                            // the transaction, so a failed insert restores the old rules on
                            // rollback.
                            activityPFDZRuleObj.DeleteByActivityID(entity.Activity_ID, tw.Transaction);
                            foreach (ActivityPFDZRuleInfo pfdzRuleInfo in entity.PFDZRules)
                            {
                                pfdzRuleInfo.Activity_ID = entity.Activity_ID;
                                if (!activityPFDZRuleObj.Insert(pfdzRuleInfo, tw.Transaction))
                                {
                                    throw new Exception("添加批发打折规则失败！");
                                }
                            }
                        }
                        tw.Complete();
                        return true;
                    }
                    catch (Exception)
                    {
                        tw.Rollback();
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }

        /// <summary>
        /// key is the activity ID as text and value the new status. "0" turns the activity off
        /// directly, "1" turns it on, and any other value returns false without touching the
        /// database.
        /// </summary>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                if (value == "0")
                {
                    return activityObj.UpdateStatus(key, value);
                }
                else if(value=="1"){
                    // int.Parse throws on a non-numeric key; the catch below turns that into a
                    // prefixed exception. Only the type is needed, so no child lists are loaded.
                    ActivityInfo activityInfo = this.GetEntity(int.Parse(key));
                    if (activityInfo.Activity_Type == "01"    //商品满额打折
                                || activityInfo.Activity_Type == "02"
                                || activityInfo.Activity_Type == "03"
                                || activityInfo.Activity_Type == "04"
                        )
                    {
                        // This UPDATE and the status change below run as two separate statements
                        // with no transaction. If the second fails, the type may be left with no
                        // active activity.
                        DBUtils.ExecuteNonQuery("UPDATE " + PRINENOR.Modules.Shop.Core.Config.DBConfig.Tb_Prefix + "PromotionalActivities SET Activity_Status='0' WHERE Activity_Type='" + activityInfo.Activity_Type + "'");
                        // Called after the bulk deactivation so the target row is the one left
                        // active; for key "9" of type "02", all type-"02" rows become '0' first,
                        // then row 9 becomes '1'.
                        return activityObj.UpdateStatus(key, value);
                    }
                    else
                    {
                        return activityObj.UpdateStatus(key, value);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateStatus(...):" + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the caller's transaction, so the caller decides whether it commits. The rows
        /// written here are the ones Update counts to refuse changes.
        /// </summary>
        public bool Participate(ActivityParticipantInfo participantInfo, SqlTransaction trans)
        {
            try
            {
                return activityParticipantObj.Insert(participantInfo, trans);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Participate(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="activity_ID">ID</param>
        /// <returns>是否存在该记录</returns>
        public bool ExistsByID(int activity_ID)
        {
            // Only wraps the data-access result, adding the CODE_PATH prefix on failure.
            try
            {
                return activityObj.ExistsByID(activity_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 是否存在同名活动
        /// </summary>
        /// <param name="activity_Name">活动名称</param>
        /// <returns>是否存在同名活动</returns>
        public bool ExistsByName(string activity_Name)
        {
            // Same wrapping for the name check, passing activity_Name through unchanged.
            try
            {
                return activityObj.ExistsByName(activity_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 获取单个对象实体
        /// </summary>
        /// <param name="activity_ID">ID</param>
        /// <returns>Activity对象</returns>
        public ActivityInfo GetEntity(int activity_ID)
        {
            try
            {
                // Loads the activity row alone with no rules or products, as UpdateStatus needs.
                return GetEntity(activity_ID, false, false, false);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// The three flags choose which child lists to fill. Each list is appended to in a fixed
        /// order: MEDZ rules by Order_Amount, PFDZ rules by Buy_Quantity, products by Product_ID,
        /// all ascending.
        /// </summary>
        public ActivityInfo GetEntity(int activity_ID, bool loadMEDZRules, bool loadPFDZRules, bool loadProducts)
        {
            try
            {
                ActivityInfo activityInfo = activityObj.GetEntity(activity_ID);
                // A null result or an Activity_ID of 0 counts as not found; the entity is then
                // returned as it came back, with no child queries run.
                if (activityInfo!=null && activityInfo.Activity_ID != 0)
                {
                    if (loadMEDZRules)
                    {
                        // Filters are built as SQL text from the integer ID, e.g. activity 5 gives
                        // "Activity_ID=5".
                        DataTable dtbMEDZRule = activityMEDZRuleObj.GetDataList("Activity_ID=" + activity_ID.ToString(), "Order_Amount ASC");
                        foreach (DataRow dr in dtbMEDZRule.Rows)
                        {
                            activityInfo.MEDZRules.Add(activityMEDZRuleObj.ConvertDataRowToEntity(dr));
                        }
                    }
                    if (loadPFDZRules)
                    {
                        DataTable dtbPFDZRule = activityPFDZRuleObj.GetDataList("Activity_ID=" + activity_ID.ToString(), "Buy_Quantity ASC");
                        foreach (DataRow dr in dtbPFDZRule.Rows)
                        {
                            activityInfo.PFDZRules.Add(activityPFDZRuleObj.ConvertDataRowToEntity(dr));
                        }
                    }
                    if (loadProducts)
                    { 
                        DataTable dtbActivityProduct = activityProductObj.GetDataList("Activity_ID="+activity_ID.ToString(),"Product_ID ASC");
                        foreach (DataRow dr in dtbActivityProduct.Rows)
                        {
                            activityInfo.Products.Add(activityProductObj.ConvertDataRowToEntity(dr));
                        }
                    }
                }
                return activityInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }

        }

        #region GetDataList
        /// <summary>
        /// 获取列表记录集
        /// </summary>
        /// <param name="sqlFilter">查询表达式</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>符合条件的记录集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // sqlFilter and orderBy go to the data-access object unchanged, as SQL fragments in
            // the same form this class builds, such as "Activity_ID=5" and "Product_ID ASC".
            try
            {
                return activityObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 获取列表记录集
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter">查询表达式</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>符合条件的记录集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is done entirely by the data-access object; this method adds only the
                // error prefix.
                return activityObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <param name="sqlFilter">查询表达式</param>
        /// <returns>记录总数</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // Takes the same filter text as GetDataList, so it can give the total count behind
                // a paged list.
                return activityObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion
        #region GetList
        /// <summary>
        /// 获取列表实体
        /// </summary>
        /// <param name="sqlFilter">查询表达式</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>Activity实体列表</returns>
        public List<ActivityInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // Runs the same query as GetDataList, then converts each row into an ActivityInfo
                // through the data-access converter.
                DataTable dtb = activityObj.GetDataList(sqlFilter, orderBy);
                List<ActivityInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 获取列表实体
        /// </summary>
        /// <param name="currPage">当前页码</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="sqlFilter">查询表达式</param>
        /// <param name="orderBy">排序字段</param>
        /// <returns>Activity实体列表</returns>
        public List<ActivityInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paged form of GetList; the page contents are converted row by row just like the
                // unpaged form.
                DataTable dtb = activityObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ActivityInfo> entityList = ConvertDataTableToEntityList(dtb);
                return entityList;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// Returns at most topNum rows matching the filter in the given order, as selected by the
        /// data-access object.
        /// </summary>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return activityObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        
        #region private functions
        /// <summary>
		/// 把DataTable数据行转换成实体
		/// </summary>
		/// <param name="dtb">存储实体数据的DataTable</param>
		/// <returns>实体集合</returns>
        private List<ActivityInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ActivityInfo> res = new List<ActivityInfo>();
                ActivityInfo entity = null;
                // An empty table gives an empty list, not null; rows keep the table's order.
                for (int i = 0; i < dtb.Rows.Count; i++)
		        {
			        entity = new ActivityInfo();
			        DataRow row = dtb.Rows[i];
			        entity = activityObj.ConvertDataRowToEntity(row);
			        res.Add(entity);
		        }
		        return res;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        
        /// <summary>
        /// 把DataRow数据行转换成实体
        /// </summary>
        /// <param name="row">存储实体数据的DataRow</param>
        /// <returns>实体对象</returns>
        public ActivityInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // Public pass-through to the data-access converter, so callers holding a row from
                // GetDataList can build the entity the same way GetList does.
                return activityObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion
        public bool AddProduct(int activityID, int productID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The activity and product IDs are checked first, e.g. activity 3 and product 12
                // give the filter "Activity_ID=3 AND Product_ID=12".
                int product = activityProductObj.GetDataListCnt("Activity_ID=" + activityID.ToString() + " AND Product_ID=" + productID.ToString());
                // An existing link makes AddProduct return false without inserting. The check and
                // the insert are separate calls with no transaction between them.
                if (product > 0)
                {
                    return false;
                }
                ActivityProductInfo activityProductInfo = new ActivityProductInfo() { Activity_ID = activityID, Product_ID = productID };
                return activityProductObj.Insert(activityProductInfo);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "AddProduct(...):" + ex.Message);
            }
        }

        public bool DeleteProduct(int activityID, int productID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // Removes the single link identified by the activity and product pair; the result
                // comes straight from the data-access delete.
                return activityProductObj.Delete(activityID, productID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "DeleteProduct(...):" + ex.Message);
            }
        }

        public DataTable GetActivityProductDataList(int activityID, int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The activity scope always comes first. Activity 7 with sqlFilter
                // "Product_ID>100" gives "Activity_ID=7 AND Product_ID>100", and a null or empty
                // filter gives just "Activity_ID=7".
                string sql = "Activity_ID=" + activityID.ToString();
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    // The extra filter is appended without parentheses, so a filter containing OR
                    // must bring its own parentheses, or rows from other activities can match.
                    sql += " AND " + sqlFilter;
                }
                return activityProductObj.GetDataList(currPage, pageSize, sql, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetActivityProductDataList(...):" + ex.Message);
            }
        }

        public int GetActivityProductDataListCnt(int activityID, string sqlFilter)
        {
            try
            {
                // Builds the filter exactly as GetActivityProductDataList does, so the count
                // matches the rows that method pages through.
                string sql = "Activity_ID=" + activityID.ToString();
                if (!string.IsNullOrEmpty(sqlFilter))
                {
                    sql += " AND " + sqlFilter;
                }
                return activityProductObj.GetDataListCnt(sql);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetActivityProductDataListCnt(...):" + ex.Message);
            }
        }
    }
}
