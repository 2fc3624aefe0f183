/*
 * Wraps the data-access objects for flash-sale activities and their participation records, and
 * rethrows every failure with the "Core.Activity." path and the method name. The constructor
 * creates one activity accessor and one participant accessor, and every method shares them; most
 * methods pass a call straight through to one of them. Delete checks for participation records
 * before removing an activity. ParticipationEvaluate reads the activity and the member's
 * participation rows to decide whether a purchase quantity is allowed. Participate inserts inside
 * a SqlTransaction the caller supplies, so the caller owns commit and rollback.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Utils;

using PRINENOR.Modules.Shop.Core.DataAccess.Operation.Flashsale;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;

namespace PRINENOR.Modules.Shop.Core.Business.Operation.Flashsale
{
    /// <summary>
    /// 抢购活动与业务
    /// </summary>
    public class Activity
    {
        #region 变量
        /// <summary>代码路径</summary>
        private const string CODE_PATH = "Core.Activity.";
        /// <summary>抢购活动数据访问层对象</summary>
        private DataAccess.Operation.Flashsale.Activity activityObj = null;
        /// <summary>抢购活动参与记录数据访问层对象</summary>
        private DataAccess.Operation.Flashsale.ActivityParticipant activityParticipantObj = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// Both accessors are created per instance, and every method below uses one of them, so an
        /// instance is ready to use as soon as it is constructed.
        /// </summary>
        public Activity()
        {
            this.activityObj = new PRINENOR.Modules.Shop.Core.DataAccess.Operation.Flashsale.Activity();
            this.activityParticipantObj = new PRINENOR.Modules.Shop.Core.DataAccess.Operation.Flashsale.ActivityParticipant();
        }
        #endregion

        #region Add
        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">输入参数</param>
        /// <returns></returns>
        public bool Add(ActivityInfo entity, out string errorMsg, params object[] args)
        {
            // Failures reach the caller as exceptions, not through errorMsg, which stays null on
            // this path.
            errorMsg = null;
            try
            {
                // The data-access Insert result is returned as it is.
                return this.activityObj.Insert(entity);
            }
            catch (Exception ex)
            {
                // The new exception's message is CODE_PATH plus "Add(...):" plus the original
                // message, so it reads "Core.Activity.Add(...):" followed by the underlying text;
                // every method in this class follows the same pattern.
                throw new Exception(CODE_PATH + "Add(...):" + ex.Message);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="activity_ID">表主键</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">扩展参数</param>
        /// <returns></returns>
        public bool Delete(int activity_ID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The filter is built by concatenating the integer ID, so activity 12 yields the
                // filter "Activity_ID=12".
                int cnt = this.activityParticipantObj.GetDataListCnt("Activity_ID=" + activity_ID.ToString());
                // A single participation row is enough to block deletion. This case returns false
                // with a message instead of throwing, so callers must read errorMsg to tell it
                // apart from a failed delete.
                if (cnt > 0)
                {
                    errorMsg = "该抢购活动已发生业务数据，不允许再删除！";
                    return false;
                }

                // This is reached only when the activity has no participation rows.
                return this.activityObj.Delete(activity_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Delete(...):" + ex.Message);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="entity">实体</param>
        /// <param name="errorMsg">错误信息</param>
        /// <param name="args">输入参数</param>
        /// <returns></returns>
        public bool Update(ActivityInfo entity, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // This passes the entity to the data-access Update unchanged and returns its
                // result.
                return this.activityObj.Update(entity);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Update(...):" + ex.Message);
            }
        }
        #endregion

        #region UpdateStatus
        /// <summary>
        /// 更改状态
        /// </summary>
        /// <param name="key">主键值</param>
        /// <param name="value">状态值</param>
        /// <returns></returns>
        public bool UpdateStatus(string key, string value)
        {
            try
            {
                // Key and value are passed through as strings with no validation here.
                return this.activityObj.UpdateStatus(key, value);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "UpdateStatus(...):" + ex.Message);
            }
        }
        #endregion

        #region EvaluateParticipation
        /// <summary>
        /// 评估是否允许参与抢购活动
        /// </summary>
        /// <param name="activityID">抢购活动ID</param>
        /// <param name="memberID">会员ID</param>
        /// <param name="toBuyQuantity">拟购买数量</param>
        /// <param name="result">评估结果是否满足购买条件</param>
        /// <param name="reason">不满足条件原因</param>
        public void ParticipationEvaluate(int activityID, string memberID, int toBuyQuantity, out bool result, out string reason)
        {
            // The result starts as allowed. Each failing check below sets result to false and
            // overwrites reason, and nothing returns early, so when several checks fail the reason
            // reported is the one from the last failing check.
            result = true;
            reason = null;
            try
            {
                //读取抢购活动

                PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale.ActivityInfo entity = this.activityObj.GetEntity(activityID);
                // A missing activity is an error rather than a false result. A null entity or an
                // Activity_ID of 0 counts as not found, and the thrown exception is then wrapped
                // by the catch below.
                if (entity == null || entity.Activity_ID == 0)
                {
                    throw new Exception("ID为“" + activityID.ToString() + "”的抢购活动不存在！");
                }

                //活动状态

                if (entity.Activity_Status != "1")
                {
                    // The status must equal the string "1"; any other value, including null, fails
                    // this check.
                    result = false;
                    reason = "抢购活动未开启！";
                }

                //发起时间判断

                if (entity.Activity_Begin_Date > DateTime.Now)
                {
                    // The begin date is compared with local DateTime.Now; a begin date equal to
                    // now passes.
                    result = false;
                    reason = "抢购活动尚未开始！";
                }

                //终止时间判断

                if (entity.Activity_End_Date < DateTime.Now)
                {
                    // An end date earlier than now fails; an end date equal to now still passes.
                    result = false;
                    reason = "抢购活动尚已结束！";
                }

                //商品剩余数量是否足够

                int remainedQuantity = entity.Total_Quantity - entity.Ordered_Quantity;
                // The remaining stock is Total_Quantity minus Ordered_Quantity. For example, 100
                // total and 97 ordered leaves 3, so a request for 5 fails with "3" in the message
                // and a request for 3 passes.
                if (remainedQuantity < toBuyQuantity)
                {
                    result = false;
                    reason = "商品剩余数量不足（目前仅剩：" + remainedQuantity.ToString() + "）！";
                }

                //是否超过限购数量

                if (entity.Limit_Quantity < toBuyQuantity)
                {
                    // This check compares only the current request with the per-person limit: a
                    // limit of 2 with a request of 3 fails.
                    result = false;
                    reason = "超出限购数量（每人限购：" + entity.Limit_Quantity.ToString() + "）！";
                }
                // This accumulates the quantities the member has already ordered in this activity.
                int otherBuyCnt = 0;
                // A null memberID becomes an empty string, and single quotes are doubled so the
                // value stays inside the quoted literal; for example, a'b becomes a''b.
                string cri = "Activity_ID=" + activityID.ToString() + " AND MemberID='" + (memberID ?? string.Empty).Replace("'", "''") + "'";
                // The read goes through this class's own GetParticipantDataList, so a failure
                // there carries two prefixes once the catch below wraps it again.
                DataTable participantDTB = this.GetParticipantDataList(cri, "RID ASC");
                foreach (DataRow m in participantDTB.Rows)
                {
                    // Convert.ToInt32 throws InvalidCastException on a DBNull value, and the catch
                    // below wraps that exception.
                    int orderedQtu = Convert.ToInt32(m["Ordered_Quantity"]);
                    otherBuyCnt += orderedQtu;
                }
                // This check is cumulative. With a limit of 5 and earlier rows of 2 and 1, the
                // running total is 3: a request for 3 makes 6 and fails, and a request for 2 makes
                // 5 and passes. When this check and the one above both fail, this reason wins.
                if (otherBuyCnt + toBuyQuantity > entity.Limit_Quantity)
                {
                    result = false;
                    reason = "超出每人限购数量！";
                }
            }
            catch (Exception ex)
            {
                // The not-found exception from above also ends up here, so its text follows
                // "Core.Activity.ParticipationEvaluate(...):".
                throw new Exception(CODE_PATH + "ParticipationEvaluate(...):" + ex.Message);
            }
        }
        #endregion

        #region Participate
        /// <summary>
        /// 参与抢购活动
        /// </summary>
        /// <param name="participantInfo">参与记录</param>
        /// <param name="trans">数据库事务</param>
        /// <returns></returns>
        public bool Participate(ActivityParticipantInfo participantInfo, SqlTransaction trans)
        {
            try
            {                
                // Only the participation row is inserted, on the caller's transaction. Nothing in
                // this method changes the activity's Ordered_Quantity, and the row is not durable
                // until the caller commits.
                return this.activityParticipantObj.Insert(participantInfo, trans);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Participate(...):" + ex.Message);
            }
        }
        #endregion

        #region ExistsByID
        /// <summary>
        /// 通过编号检查记录是否已存在
        /// </summary>
        /// <param name="activity_ID">编号</param>
        /// <returns></returns>
        public bool ExistsByID(int activity_ID)
        {
            try
            {
                // This returns the data-access existence check by ID as it is.
                return this.activityObj.ExistsByID(activity_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByID(...):" + ex.Message);
            }
        }
        #endregion

        #region ExistsByName
        /// <summary>
        /// 通过名称检查记录是否已存在
        /// </summary>
        /// <param name="activity_Name">名称</param>
        /// <returns></returns>
        public bool ExistsByName(string activity_Name)
        {
            try
            {
                // The name is passed through unchanged; any matching rules are those of the
                // data-access layer.
                return this.activityObj.ExistsByName(activity_Name);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ExistsByName(...):" + ex.Message);
            }
        }
        #endregion

        #region GetEntity
        /// <summary>
        /// 通过编号获取实体
        /// </summary>
        /// <param name="activity_ID">编号</param>
        /// <returns>返回实体</returns>
        public ActivityInfo GetEntity(int activity_ID)
        {
            try
            {
                // The data-access result is returned unchecked. ParticipationEvaluate treats a
                // null result or an Activity_ID of 0 as not found, and callers of this method
                // should do the same.
                return this.activityObj.GetEntity(activity_ID);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetEntity(...):" + ex.Message);
            }            
        }
        #endregion

        #region GetDataList
        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter and orderBy are raw SQL fragments handed straight to the data-access
                // layer.
                return this.activityObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取DataTable
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页数据量</param>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // The paging meaning of currPage and pageSize is defined by the data-access layer.
                return this.activityObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取查询数量
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <returns></returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                // This counts rows matching the same kind of raw filter that GetDataList takes.
                return this.activityObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetDataListCnt(...):" + ex.Message);
            }
        }
        #endregion

        #region GetList
        /// <summary>
        /// 获取实体集合（根据自定义条件）
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public List<ActivityInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                // The table is read first and then converted, so a conversion failure is reported
                // as a GetList failure through the helper's own wrapped message.
                DataTable dtb = this.activityObj.GetDataList(sqlFilter, orderBy);
                List<ActivityInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取实体集合（根据自定义条件）
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页数据量</param>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public List<ActivityInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // This applies the same read-then-convert steps as the overload above, on a single
                // page of rows.
                DataTable dtb = this.activityObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<ActivityInfo> list = ConvertDataTableToEntityList(dtb);
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetList(...):" + ex.Message);
            }
        }
        #endregion

        #region GetTopXDataList
        /// <summary>
        /// 读取Top x 个记录
        /// </summary>
        /// <param name="topNum">返回前几个</param>
        /// <param name="sqlFilter">筛选条件</param>
        /// <param name="orderBy">排序条件</param>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                // topNum, the filter and the order are passed through unchanged.
                return this.activityObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 类型转换
        #region private ConvertDataTableToEntityList
        /// <summary>
        /// DataTable转化为list
        /// </summary>
        /// <param name="dtb"></param>
        /// <returns></returns>
        private List<ActivityInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            try
            {
                List<ActivityInfo> list = new List<ActivityInfo>();
                ActivityInfo entity = null;
                // An empty table yields an empty list; otherwise each row is converted by the
                // data-access layer, and the list keeps the table's row order.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    entity = new ActivityInfo();
                    DataRow row = dtb.Rows[i];
                    entity = this.activityObj.ConvertDataRowToEntity(row);
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataTableToEntityList(...):" + ex.Message);
            }
        }
        #endregion

        #region public ConvertDataRowToEntity
        /// <summary>
        /// 行到实体
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public ActivityInfo ConvertDataRowToEntity(DataRow row)
        {
            try
            {
                // This exposes the same row conversion that the list helper uses.
                return this.activityObj.ConvertDataRowToEntity(row);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "ConvertDataRowToEntity(...):" + ex.Message);
            }
        }
        #endregion
        #endregion

        #region 参与记录函数

        #region GetParticipantDataList
        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetParticipantDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // ParticipationEvaluate calls this method to sum a member's earlier order
                // quantities.
                return this.activityParticipantObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetParticipantDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 分页获取DataTable
        /// </summary>
        /// <param name="currPage">当前页</param>
        /// <param name="pageSize">页数据量</param>
        /// <param name="sqlFilter">限制条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns></returns>
        public DataTable GetParticipantDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Paging is delegated to the participant accessor in the same way as the activity
                // overload.
                return this.activityParticipantObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetParticipantDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取查询数量
        /// </summary>
        /// <param name="sqlFilter">限制条件</param>
        /// <returns></returns>
        public int GetParticipantDataListCnt(string sqlFilter)
        {
            try
            {
                // This counts participation rows; Delete uses the accessor's count directly with
                // an Activity_ID filter.
                return this.activityParticipantObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "GetParticipantDataListCnt(...):" + ex.Message);
            }
        }
        #endregion

        #endregion
    }
}
