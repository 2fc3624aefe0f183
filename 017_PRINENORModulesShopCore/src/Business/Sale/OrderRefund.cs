using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PRINENOR.FX.Core.Config;

namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// 退单申请类
    /// </summary>
    public class OrderRefund
    {
        #region 变量
        /// <summary>
        /// 代码模块路径
        /// </summary>
        private const string CODE_PATH = "Core.RefundOrder.";

        /// <summary>
        /// 本类的操作对象，用于数据访问
        /// <remarks>主表</remarks>
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefund orderRefundObj = null;

        /// <summary>
        /// 本类的操作对象，用于数据访问
        /// <remarks>子表，相关商品</remarks>
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundItem orderRefundItemObj = null;

        /// <summary>
        /// 本类的操作对象，用于数据访问
        /// <remarks>子表，商品凭证</remarks>
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundImage orderRefundImageObj = null;

        /// <summary>
        /// 本类的操作对象，用于数据访问
        /// <remarks>子表，操作日志</remarks>
        /// </summary>
        private PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundOprLog orderRefundOprLogObj = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderRefund()
        {
            //主表
            this.orderRefundObj = new PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefund();
            //子表，相关商品
            this.orderRefundItemObj = new PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundItem();
            //子表，商品凭证
            this.orderRefundImageObj = new PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundImage();
            //子表，操作日志
            this.orderRefundOprLogObj = new PRINENOR.Modules.Shop.Core.DataAccess.Sale.OrderRefundOprLog();

        }
        #endregion


        #region 公共方法
        /// <summary>
        /// 创建退单申请
        /// </summary>
        /// <param name="entity">要操作的对象</param>
        /// <param name="operatorType">操作人类型，参见 PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType 枚举</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool Create(PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity, string operatorType, string operatorCode, string operatorName, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            #region 同一个订单至多允许3次退单申请
            int currTimes = 0;
            // Counts every earlier refund request for this order regardless of status, so
            // cancelled and refused requests also use up one of the three allowed attempts.
            DataTable refundDataTB = this.GetDataList("Order_ID=" + entity.Order_ID.ToString() + " ", "RID ASC");
            if (refundDataTB != null && refundDataTB.Rows.Count >= 0)
            {
                currTimes = refundDataTB.Rows.Count;
                // Three existing rows means this would be the fourth request, so it is refused
                // before any order lookup or write takes place.
                if (refundDataTB.Rows.Count >= 3)
                {
                    errorMsg = "最多只能提交3次退单申请！";
                    return false;
                }
            }

            // The first request keeps the caller's refund number; later ones get the count of
            // earlier requests appended, so the second request becomes "<no>_1" and the third
            // "<no>_2". This keeps the numbers distinct while sharing the order's prefix.
            if (currTimes >= 1)
            {
                entity.Refund_No += "_" + currTimes.ToString();
            }
            #endregion

            #region 条件检查
            //获取订单
            PRINENOR.Modules.Shop.Core.Business.Sale.Order order = new PRINENOR.Modules.Shop.Core.Business.Sale.Order();
            // The order is read without its items because Create only checks its status, payment
            // flag and charges here.
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = order.GetEntity(entity.Order_ID, false);
            //只有当原订单状态为“待确认、已发货、已完成”时才允许进行该操作
            if (orderEntity.Order_Status != "107"
                && orderEntity.Order_Status != "113"
                && orderEntity.Order_Status != "116")
            {
                errorMsg = "只有当原订单状态为“待确认”、“已发货”或“已完成”时才允许进行该操作！";
                return false;
            }

            //待确认状态的订单必须已付款才允许进行该操作
            if (orderEntity.Is_Payed != "1" && orderEntity.Order_Status == "107")
            {
                errorMsg = "该订单尚未付款，不能进行退单操作！";
                return false;
            }

            //退款金额检查
            if (entity.Expect_Refund_Amount > orderEntity.Order_Charges)
            {
                errorMsg = "申退金额不能多于订单实付款！";
                return false;
            }
            #endregion

            #region 事务操作
            // The outer catch wraps any failure with CODE_PATH and the method name, so callers
            // receive a message and never a false return for database errors.
            try
            {
                // Every write from here to Complete shares one transaction. A failed step throws,
                // which rolls back the refund row, its items, its images, the order columns and
                // the log together.
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        //#1.添加一条退单申请的记录
                        int newID = 0;
                        // newID is the key of the new refund row. Items, images and logs below are
                        // all tied to it, so this insert has to come first.
                        if (!this.orderRefundObj.Insert(entity, tsWrapper.Transaction, out newID))
                        {
                            throw new Exception("添加退单申请主记录失败！");
                        }

                        //#2.添加相关商品的记录
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundItemInfo item in entity.Items)
                        {
                            // Refund_ID is overwritten on each item, so any value the caller set
                            // is ignored.
                            item.Refund_ID = newID;
                            if (!this.orderRefundItemObj.Insert(item, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请明细记录失败！");
                            }
                        }

                        //#3.添加退货凭证
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo image in entity.Images)
                        {
                            image.Refund_ID = newID;
                            if (!this.orderRefundImageObj.Insert(image, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请图片凭证失败！");
                            }
                        }

                        //#4.更新原订单表的相应列：退单申请时间Refund_Post_Date、退货编码Refund_No、退货类型Refund_Type、订单退款状态Refund_Status
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundPostInfo(orderEntity.Order_ID, "1", DateTime.Now, entity.Refund_No, entity.Refund_Type, "1", tsWrapper.Transaction))
                        {
                            throw new Exception("添加订单表退单申请相关信息失败！");
                        }

                        //#5.记录操作日志
                        entity.OprLogs.Clear();
                        // The log date is the request's own Refund_Post_Date, while the order
                        // column update above stamps DateTime.Now, so the two times can differ.
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = newID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = operatorType, Opr_Date = entity.Refund_Post_Date, Opr_Desc = "提交了退单申请。退单类型：" + PRINENOR.Modules.Shop.Core.Enums.Order.Converter.RefundTypeConverter.Convert_Value_ToText(entity.Refund_Type, false) + "，退单原因：" + entity.Refund_Reason + "，申退金额：" + entity.Expect_Refund_Amount.ToString("F2"), Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = newID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        // The rollback runs before the exception is rethrown so that no partial
                        // refund rows survive. The outer catch then adds context to the message.
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        // The using block also disposes the wrapper, so Dispose runs twice. The
                        // wrapper has to tolerate repeated disposal.
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.Create(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 重新提交退单申请
        /// </summary>
        /// <param name="entity">要操作的对象</param>
        /// <param name="operatorType">操作人类型，参见 PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType 枚举</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool Repost(PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity, string operatorType, string operatorName, string operatorCode, out string errorMsg, params object[] args)
        {
            errorMsg = null;

            #region 条件检查
            //读取已保存的退单申请
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo storedEntity = this.GetEntity(entity.RID, false);
            // An Order_ID of 0 is treated as "not found", the same as a null entity.
            if (storedEntity == null || storedEntity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }

            //只有在退单申请被拒绝的情况下才能重新提交退单申请
            if (storedEntity.Refund_Status != "102")
            {
                errorMsg = "只有在退单申请被拒绝的情况下才能再次提交退单申请！";
                return false;
            }

            //退款金额检查
            PRINENOR.Modules.Shop.Core.Business.Sale.Order order = new PRINENOR.Modules.Shop.Core.Business.Sale.Order();
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = order.GetEntity(storedEntity.Order_ID, false);
            // This checks the new amount against the charges of the order stored on the refund,
            // not any order id carried by the incoming entity.
            if (orderEntity == null || entity.Expect_Refund_Amount > orderEntity.Order_Charges)
            {
                errorMsg = "申退金额不能多于订单实付款！";
                return false;
            }
            #endregion

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        //#1.更新退单申请的主记录
                        int rid = entity.RID;
                        // Only type, quantity, reason, post date and amount are rewritten. The
                        // refund items saved at creation stay as they were.
                        if (!this.orderRefundObj.Repost(entity.RID, entity.Refund_Type, entity.Refund_Quantity, entity.Refund_Reason, entity.Refund_Post_Date, entity.Expect_Refund_Amount, tsWrapper.Transaction))
                        {
                            throw new Exception("重新提交退单申请失败！");
                        }

                        //#2.更新退货凭证
                        this.orderRefundImageObj.DeleteByRefundID(rid, tsWrapper.Transaction);
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo image in entity.Images)
                        {
                            image.Refund_ID = rid;
                            if (!this.orderRefundImageObj.Insert(image, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请图片凭证失败！");
                            }
                        }

                        //#3.更新原订单表的相应列：退单申请时间Refund_Post_Date、退货编码Refund_No、退货类型Refund_Type、订单退款状态Refund_Status
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundPostInfo(storedEntity.Order_ID, "1", DateTime.Now, entity.Refund_No, entity.Refund_Type, "1", tsWrapper.Transaction))
                        {
                            throw new Exception("添加订单表退单申请相关信息失败！");
                        }

                        //#4.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = rid, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = operatorType, Opr_Date = entity.Refund_Post_Date, Opr_Desc = "重新提交了退单申请。退单类型：" + PRINENOR.Modules.Shop.Core.Enums.Order.Converter.RefundTypeConverter.Convert_Value_ToText(entity.Refund_Type, false) + "，退单原因：" + entity.Refund_Reason + "，申退金额：" + entity.Expect_Refund_Amount.ToString("F2"), Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = rid;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.Repost(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 删除一条退货凭证记录
        /// </summary>
        /// <param name="RID">退货凭证的RID</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool DeleteRefundImage(int RID, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            try
            {
                // The row is loaded before deletion so its Image_URL is still known afterwards for
                // deleting the file.
                PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo img = this.orderRefundImageObj.GetEntity(RID);
                if (img == null || img.RID == 0)
                {
                    errorMsg = "RID为" + RID.ToString() + "的记录不存在！";
                    return false;
                }
                else
                {
                    //删除相应的图片
                    if (this.orderRefundImageObj.Delete(RID))
                    {
                        string phyFolder = Config.ResourceConfig.GetOrderRefundImagesPhyRootFolder();
                        // Image_URL is treated as a path relative to the configured physical root
                        // and joined with a backslash. For example, root "D:\imgs" and URL
                        // "a\b.jpg" give "D:\imgs\a\b.jpg".
                        string phyFileFullPath = phyFolder + @"\" + img.Image_URL;
                        // A missing file is not an error. The method still returns true once the
                        // row is deleted.
                        if (System.IO.File.Exists(phyFileFullPath))
                        {
                            System.IO.File.Delete(phyFileFullPath);
                        }

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.DeleteRefundImage(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 撤销退单申请
        /// </summary>
        /// <param name="refundID">退单申请的ID</param>
        /// <param name="operatorType">操作人类型，参见 PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType 枚举</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool Cancel(int refundID, string operatorType, string operatorCode, string operatorName, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            // Only a pending (100) or refused (102) request can be cancelled. Once approved it has
            // to go through the refund path.
            if (entity.Refund_Status != "100" && entity.Refund_Status != "102")
            {
                errorMsg = "只能撤销待审核或审核拒绝的退单申请！";
                return false;
            }

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        //#1.更新退单申请的主记录
                        DateTime now = DateTime.Now;
                        //变更退单状态为：已撤销
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, "109", tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //#2.更新原订单表的相应列：订单退款状态为未退单
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundPostInfo(entity.Order_ID, "0", PRINENOR.Utils.DateHelper.NULL_DATE, string.Empty, string.Empty, "4", tsWrapper.Transaction))
                        {
                            throw new Exception("添加订单表退单申请相关信息失败！");
                        }

                        //#3.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = operatorType, Opr_Date = now, Opr_Desc = "撤销了退单申请。", Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Order.Cancel(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 审核设置：审核拒绝
        /// </summary>
        /// <param name="refundID">退单申请的ID</param>
        /// <param name="operatorType">操作人类型，参见 PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType 枚举</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="reason">拒绝理由</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool Refuse(int refundID, string operatorType, string operatorCode, string operatorName, string reason, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            // Only pending requests can be refused. Refusing one that is already refused fails
            // here instead of writing a second log entry.
            if (entity.Refund_Status != "100")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;
                        //#1.更新退单申请的主记录：
                        //变更退单状态为：已拒绝
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, "102", tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //更新处理说明
                        if (!this.orderRefundObj.UpdateProcessDesc(entity.RID, "原因：" + reason, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请处理说明失败！");
                        }

                        //#2.更新原订单表的相应列：是否批准退单申请Is_Refund_Approved = 3(已拒绝)
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundApprovedStatus(entity.Order_ID, "3", tsWrapper.Transaction))
                        {
                            throw new Exception("更新原订单的“Is_Refund_Approved”列失败！");
                        }

                        //#3.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = operatorType, Opr_Date = now, Opr_Desc = "拒绝了退单申请，原因为：" + reason, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Order.Refuse(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 审核设置：审核通过
        /// 会扣除相应会员相应的累计下单任务 [更新会员表的“会员总下单金额(TotalOrderAmount)”列、“会员总下单次数 (TotalOrderCount)”列]  
        /// </summary>
        /// <param name="refundID">退单申请的ID</param>
        /// <param name="refundType">退单类型：参见 退单类型枚举 PRINENOR.Modules.Shop.Core.Enums.Order.RefundType</param>
        /// <param name="operatorType">操作人类型，参见 PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType 枚举</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="shopCode">要操作的店铺的编码</param>
        /// <param name="shopName">要操作的店铺的名称</param>
        /// <param name="systemConfig">系统级配置文件实例</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool Approve(int refundID, string refundType, string operatorType, string operatorCode, string operatorName, string shopCode, string shopName, SystemConfig systemConfig, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            if (entity.Refund_Status != "100")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }
            // Only type "1" and type "2" are handled. Each maps to a different next refund status
            // and a different stock treatment below.
            if (refundType != "1" && refundType != "2")
            {
                errorMsg = "无效的退单类型：" + refundType;
                return false;
            }
            //获取订单
            PRINENOR.Modules.Shop.Core.Business.Sale.Order order = new PRINENOR.Modules.Shop.Core.Business.Sale.Order();
            // Items are loaded here because the stock and order-count adjustments loop over
            // orderEntity.Items.
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = order.GetEntity(entity.Order_ID, true);
            //只有当原订单状态为“待确认或已发货或已完成”时才允许进行该操作
            if (orderEntity.Order_Status != "107"
                && orderEntity.Order_Status != "113"
                && orderEntity.Order_Status != "116")
            {
                errorMsg = "只有当原订单状态为“待确认”或“已发货”或“已完成”时才允许进行该操作！";
                return false;
            }
            //待确认状态的订单必须已付款才允许进行该操作
            if (orderEntity.Is_Payed != "1" && orderEntity.Order_Status == "107")
            {
                errorMsg = "该订单尚未付款，不能进行退单操作！";
                return false;
            }


            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;
                        string logText = "同意了退单申请。";

                        //根据退单类型取退单状态值
                        string toOrderStatus = "";
                        string toRefundStatus = "";
                        // Both types move the order to 201. Type 1 moves the refund to 1012, which
                        // RefundPost accepts directly. Type 2 moves it to 1011, which must go
                        // through Ship (103) and TakeProducts (104) before refunding.
                        if (refundType == "1")
                        {
                            toOrderStatus = "201";
                            toRefundStatus = "1012";
                        }
                        else if (refundType == "2")
                        {
                            toOrderStatus = "201";
                            toRefundStatus = "1011";
                        }

                        #region 事务体
                        //#1.更新退单申请的主记录
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, toRefundStatus, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //#2.更新原订单的相应列
                        //更新订单状态
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateStatus(entity.Order_ID, toOrderStatus, tsWrapper.Transaction))
                        {
                            throw new Exception("更新原订单状态失败！");
                        }
                        //更新订单的“是否批准退单申请”列：2(已批准)
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundApprovedStatus(entity.Order_ID, "2", tsWrapper.Transaction))
                        {
                            throw new Exception("更新原订单的“Is_Refund_Approved”列失败！");
                        }

                        #region 更改原订单相关商品的库存数量及订购统计信息
                        // Type 1 puts stock back right away, because no goods are being returned.
                        // Type 2 leaves stock unchanged here, since TakeProducts adds it when the
                        // returned goods arrive. Doing it in both places would count the stock
                        // twice.
                        if (refundType == "1")
                        {
                            #region 需要将原订单中涉及的商品库存数量全部加回
                            PRINENOR.Modules.Shop.Core.Business.Commodity.Product productBO = new PRINENOR.Modules.Shop.Core.Business.Commodity.Product();
                            foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderItemInfo item in orderEntity.Items)
                            {
                                decimal quantity = item.Quantity;
                                //更新库存数量 (这里需要特别注意：布尔类型的标志返回值意思：true->库存数量发生变化了；false->更新执行有误，或者无需更改该记录)
                                if (!productBO.UpdateStockCount(item.Product_Code, item.SKU_ID, quantity, tsWrapper.Transaction))
                                {
                                    throw new Exception("更新 " + item.Product_Name + " 的库存数量失败！");
                                }

                                // The ordered quantity is subtracted by the item quantity. For
                                // example, an item with quantity 3 lowers the product's order
                                // count by 3.
                                decimal orderCount = item.Quantity * (-1);
                                //更新订购统计信息，订购数量
                                if (!productBO.UpdateOrderCountInfo(item.Product_Code, orderCount, tsWrapper.Transaction))
                                {
                                    throw new Exception("更新 " + item.Product_Name + " 的订购统计信息失败！");
                                }
                            }
                            #endregion
                        }
                        else if (refundType == "2")
                        {
                            #region #1.需要将原订单中涉及的商品订购总数减去
                            PRINENOR.Modules.Shop.Core.Business.Commodity.Product productBO = new PRINENOR.Modules.Shop.Core.Business.Commodity.Product();
                            foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderItemInfo item in orderEntity.Items)
                            {
                                decimal orderCount = item.Quantity * (-1);
                                //更新订购统计信息，订购数量
                                if (!productBO.UpdateOrderCountInfo(item.Product_Code, orderCount, tsWrapper.Transaction))
                                {
                                    throw new Exception("更新 " + item.Product_Name + " 的订购统计信息失败！");
                                }
                            }
                            #endregion
                        }
                        #endregion

                        //#3.扣除相应会员相应的累计下单任务
                        string memberID = orderEntity.MemberID;
                        //扣除：累计下单金额 = 订单实付款
                        decimal offsetOrderCharge = orderEntity.Order_Charges * (-1);
                        // Member totals are updated inside the same transaction, so a failure here
                        // also undoes the status and stock changes above.
                        if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderAmount(memberID, offsetOrderCharge, tsWrapper.Transaction))
                        {
                            throw new Exception("更新会员累计下单金额失败！");
                        }
                        //扣除：累计下单次数 = 订单次数
                        int offsetOrderTimes = -1;
                        if (!PRINENOR.BizComponents.Member.API.Member.UpdateTotalOrderCount(memberID, offsetOrderTimes, tsWrapper.Transaction))
                        {
                            throw new Exception("更新会员累计下单次数失败！");
                        }

                        //#4.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = operatorType, Opr_Date = now, Opr_Desc = logText, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }
                        #endregion

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Order.Approve(...):" + ex.Message);
            }
            #endregion
        }

        //[发货]：会员寄回退货商品
        //只处理退单状态为 1011 的退单记录
        public bool Ship(int refundID, string memberID, string memberName, string expressCompanyCode, string expressCompanyName, string expressTrackingNo, DateTime shippDate, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            // Only requests approved as type 2 (status 1011) may be shipped back by the member.
            if (entity.Refund_Status != "1011")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;

                        #region 事务体
                        //#1.更新退单申请的主记录
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, "103", tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }
                        //#2.更新退单商品发货信息
                        if (!this.orderRefundObj.UpdateShipInfo(entity.RID, expressCompanyCode, expressCompanyName, expressTrackingNo, System.DateTime.Now, tsWrapper.Transaction))
                        {
                            throw new Exception("更新发货信息失败！");
                        }

                        //#3.记录操作日志
                        entity.OprLogs.Clear();
                        // The log always records a member as the operator, using memberID and
                        // memberName as code and name.
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = memberID, Operator_Name = memberName, Operator_Type = ((int)PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType.会员).ToString("d"), Opr_Date = now, Opr_Desc = "发货。物流公司：" + expressCompanyName + "，快递单号：" + expressTrackingNo, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }
                        #endregion

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Ship(...):" + ex.Message);
            }
            #endregion
        }

        //[确认收货]：退单状态 103 ——> 104，订单状态须为退款中
        //增加商品库存
        public bool TakeProducts(int refundID, string operatorCode, string operatorName, string shopCode, string shopName, SystemConfig systemConfig, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //是否实操标志
            bool isReal = false;

            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            // Receipt is accepted only after the member has shipped (103). It moves the request to
            // 104, which RefundPost and RefundPostToInterface both accept.
            if (entity.Refund_Status != "103")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }

            //获取订单
            PRINENOR.Modules.Shop.Core.Business.Sale.Order order = new PRINENOR.Modules.Shop.Core.Business.Sale.Order();
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = order.GetEntity(entity.Order_ID, true);
            // The order must still be in 201 as Approve left it. An order already at 203 cannot
            // take stock back again.
            if (orderEntity.Order_Status != "201")
            {
                errorMsg = "只有当原订单状态为“退款中”时才允许进行该操作！";
                return false;
            }

            //更改退单状态
            string toStatus = "";
            string logReason = "";//操作记录原因
            toStatus = "104";
            logReason = "已确认收货，等待退款给您。";

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;

                        #region 事务体
                        //#1.更新退单申请的主记录
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, toStatus, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //#2.增加订单相关商品的库存数量
                        PRINENOR.Modules.Shop.Core.Business.Commodity.Product productBO = new PRINENOR.Modules.Shop.Core.Business.Commodity.Product();
                        // The whole original order quantity of every item is added back, not the
                        // refund item quantities.
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderItemInfo item in orderEntity.Items)
                        {
                            decimal quantity = item.Quantity;
                            //增加库存 (这里需要特别注意：布尔类型的标志返回值意思：true->库存发生变化了；false->更新执行有误，或者无需更改该记录)
                            if (!productBO.UpdateStockCount(item.Product_Code, item.SKU_ID, quantity, tsWrapper.Transaction))
                            {
                                throw new Exception("更新 " + item.Product_Name + " 的库存数量失败！");
                            }
                        }

                        //#3.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = ((int)PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType.客服).ToString("d"), Opr_Date = now, Opr_Desc = logReason, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }
                        #endregion

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        isReal = true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
                // isReal becomes true only after Complete. Any failure throws before this point,
                // so the method never returns false once the transaction has started.
                return isReal;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "TakeProducts(...):" + ex.Message);
            }
            #endregion
        }

        //[确认退款]：退款状态为：1012 或 104 ——>已退款(106)
        //同时订单状态为：退款中——>已退单(203)
        //退款途径为会员预存款时，增加会员余额
        public bool RefundPost(int refundID, string refundPath, string refundRemark, string operatorCode, string operatorName, string shopCode, string shopName, SystemConfig systemConfig, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //是否实操标志
            bool isReal = false;

            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }
            // 1012 is a type 1 approval with no goods to return. 104 is a type 2 request whose
            // goods have arrived. Either may be refunded.
            if (entity.Refund_Status != "1012" && entity.Refund_Status != "104")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }

            //获取订单
            PRINENOR.Modules.Shop.Core.Business.Sale.Order order = new PRINENOR.Modules.Shop.Core.Business.Sale.Order();
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = order.GetEntity(entity.Order_ID, true);
            if (orderEntity.Order_Status != "201")
            {
                errorMsg = "只有当原订单状态为“退款中”时才允许进行该操作！";
                return false;
            }

            //退款途径：1 会员预存款，2 第三方支付平台，9 线下处理
            if (refundPath != "1" && refundPath != "2" && refundPath != "9")
            {
                errorMsg = "未知的退款途径：" + refundPath;
                return false;
            }
            //目前暂不支持退款到第三方
            if (refundPath == "2")
            {
                return false;
            }

            //更改退单状态
            string toRefundStatus = "";
            string logReason = "";//操作记录原因
            // Both accepted paths end in status 106. Only the log text differs, and only path 1
            // credits the member.
            if (refundPath == "1")
            {
                toRefundStatus = "106";
                logReason = "退单完成，已退款 " + entity.Expect_Refund_Amount.ToString("F2") + " 至您的会员账户。";
            }
            else if (refundPath == "9")
            {
                toRefundStatus = "106";
                logReason = "退单完成，已按约定的方式退款给您。";
            }

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;

                        #region 事务体
                        //#1.更新退单申请的主记录
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, toRefundStatus, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //同时保存下退款途径
                        if (!this.orderRefundObj.UpdateRefundInfo(entity.RID, refundPath, refundRemark, System.DateTime.Now, entity.Expect_Refund_Amount, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单信息失败！");
                        }

                        //退款途径为会员预存款时，要更改用户余额
                        if (refundPath == "1")
                        {
                            //#2.增加会员余额
                            decimal amount = entity.Expect_Refund_Amount;
                            // The balance credit joins the transaction through tsWrapper.Transaction.
                            if (!PRINENOR.BizComponents.Member.API.Member.AddAccountBookItem(orderEntity.MemberID, amount, now, operatorCode, operatorName, shopCode, shopName, "商城退单，退订单号：" + entity.Order_No, systemConfig, tsWrapper.Transaction))
                                throw new Exception("增加会员账户余额失败！");
                        }

                        //#3.更新原订单表的相应列：订单状态为：已退单 
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateStatus(entity.Order_ID, "203", tsWrapper.Transaction))
                        {
                            throw new Exception("更新原订单状态为“已退单”失败！");
                        }

                        //#4.更新原订单表的相应列：退单已支付Is_Refunded = 1(是)；订单退款时间Refunded_Time
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundedInfo(entity.Order_ID, "1", System.DateTime.Now, entity.Expect_Refund_Amount, tsWrapper.Transaction))
                        {
                            throw new Exception("更新订单退单信息失败！");
                        }

                        //#5.记录操作日志
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = ((int)PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType.客服).ToString("d"), Opr_Date = now, Opr_Desc = logReason, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }
                        #endregion

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        isReal = true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
                return isReal;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundPost(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 退款到支付平台
        /// </summary>
        /// <param name="refundID">退单申请的ID</param>
        /// <param name="operatorCode">操作人编码</param>
        /// <param name="operatorName">操作人名称</param>
        /// <param name="shopCode">要操作的店铺的编码</param>
        /// <param name="shopName">要操作的店铺的名称</param>
        /// <param name="isFirstTime">是否为第一次调用该函数</param>
        /// <param name="errorMsg">返回的错误信息</param>
        /// <param name="args">其它参数</param>
        /// <returns>bool类型的操作结果标志</returns>
        public bool RefundPostToInterface(int refundID, string operatorCode, string operatorName, string shopCode, string shopName, bool isFirstTime, out string errorMsg, params object[] args)
        {
            errorMsg = null;
            //是否实操标志
            bool isReal = false;

            //读取退单申请对象
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.GetEntity(refundID, true);
            if (entity == null || entity.Order_ID == 0)
            {
                errorMsg = "该退单申请不存在或已经删除！";
                return false;
            }

            #region 退款后返回,不进行操作
            //退款成功，返回true
            if (entity.Refund_Status == "106")
            {
                return true;
            }

            //已退单，返回true
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderInfo orderEntity = new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().GetEntity(entity.Order_ID);
            if (orderEntity.Order_Status == "203")
            {
                return true;
            }
            #endregion

            // Besides 104 and 1012, this accepts 107, which RefundPost does not.
            if (entity.Refund_Status != "104" && entity.Refund_Status != "1012" && entity.Refund_Status != "107")
            {
                errorMsg = "该退单申请当前状态不支持该操作！";
                return false;
            }

            //退款途径
            string refundPath = "2";
            //退款说明
            string refundRemark = "";

            #region 事务操作
            try
            {
                using (TransactionWrapper tsWrapper = new TransactionWrapper())
                {
                    try
                    {
                        //开始事务处理
                        tsWrapper.BeginTrans();

                        DateTime now = DateTime.Now;

                        #region 事务体
                        //#1.更新退单申请的主记录：正在退款
                        if (!this.orderRefundObj.UpdateStatus(entity.RID, "105", tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单申请状态失败！");
                        }

                        //更改退款途径
                        if (!this.orderRefundObj.UpdateRefundInfo(entity.RID, refundPath, refundRemark, System.DateTime.Now, entity.Expect_Refund_Amount, tsWrapper.Transaction))
                        {
                            throw new Exception("更新退单信息失败！");
                        }

                        //#2.更新原订单表的相应列：订单状态为：已退单 
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateStatus(entity.Order_ID, "203", tsWrapper.Transaction))
                        {
                            throw new Exception("更新原订单状态为“已退单”失败！");
                        }

                        //#3.更新原订单表的相应列：退单已支付Is_Refunded = 1(是)；订单退款时间Refunded_Time
                        if (!new PRINENOR.Modules.Shop.Core.DataAccess.Sale.Order().UpdateRefundedInfo(entity.Order_ID, "1", System.DateTime.Now, entity.Expect_Refund_Amount, tsWrapper.Transaction))
                        {
                            throw new Exception("更新订单退单信息失败！");
                        }

                        //#4.记录操作日志
                        string logReason = "提交退款申请至支付接口。";
                        entity.OprLogs.Clear();
                        entity.OprLogs.Add(new Models.Sale.OrderRefundOprLogInfo() { Refund_ID = refundID, Operator_Code = operatorCode, Operator_Name = operatorName, Operator_Type = ((int)PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorType.客服).ToString("d"), Opr_Date = now, Opr_Desc = logReason, Opr_IP = "" });
                        foreach (PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo log in entity.OprLogs)
                        {
                            log.Refund_ID = entity.RID;
                            if (!this.orderRefundOprLogObj.Insert(log, tsWrapper.Transaction))
                            {
                                throw new Exception("添加退单申请操作记录失败！");
                            }
                        }
                        #endregion

                        //提交事务 (更新数据库类型的数据都可以做事务控制；不能跨数据库类型；不能跨数据库实例)
                        tsWrapper.Complete();

                        isReal = true;
                    }
                    catch (Exception ex)
                    {
                        tsWrapper.Rollback();

                        throw;
                    }
                    finally
                    {
                        tsWrapper.Dispose();
                    }
                }
                return isReal;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundPost(...):" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 获取退单申请对象，可以同时加载主对象，相关商品，凭证图片，操作日志。
        /// </summary>
        /// <param name="rID">退单申请的ID</param>
        /// <param name="loadItems">是否载入子对象：相关商品</param>
        /// <param name="loadImages">是否载入子对象：凭证图片</param>
        /// <param name="loadOprLogs">是否载入子对象：操作日志</param>
        /// <returns></returns>
        public PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo GetEntity(int rID, bool loadItems, bool loadImages, bool loadOprLogs)
        {
            try
            {
                PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = this.orderRefundObj.GetEntity(rID);

                // Children are loaded only for a found row. A null or zero-order entity is
                // returned unchanged.
                if (entity != null && entity.Order_ID != 0)
                {
                    if (loadItems)
                    {
                        #region 载入相关商品
                        List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundItemInfo> itemList = new List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundItemInfo>();
                        // Children are filtered by the refund id and sorted by their own RID, so
                        // they come back in insertion order.
                        DataTable itemDataTB = this.orderRefundItemObj.GetDataList("Refund_ID=" + rID.ToString(), "RID ASC");
                        PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundItemInfo itemEntity = null;
                        for (int i = 0; i < itemDataTB.Rows.Count; i++)
                        {
                            DataRow row = itemDataTB.Rows[i];
                            itemEntity = this.orderRefundItemObj.ConvertDataRowToEntity(row);
                            itemList.Add(itemEntity);
                        }
                        // Each requested collection is replaced by a fresh list, so it is empty,
                        // not null, when there are no rows.
                        entity.Items = itemList;
                        #endregion
                    }
                    if (loadImages)
                    {
                        #region 载入凭证图片
                        List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo> imgList = new List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo>();
                        DataTable imgDataTB = this.orderRefundImageObj.GetDataList("Refund_ID=" + rID.ToString(), "RID ASC");
                        PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundImageInfo imgEntity = null;
                        for (int i = 0; i < imgDataTB.Rows.Count; i++)
                        {
                            DataRow row = imgDataTB.Rows[i];
                            imgEntity = this.orderRefundImageObj.ConvertDataRowToEntity(row);
                            imgList.Add(imgEntity);
                        }
                        entity.Images = imgList;
                        #endregion
                    }
                    if (loadOprLogs)
                    {
                        #region 载入操作日志
                        List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo> logList = new List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo>();
                        DataTable logDataTB = this.orderRefundOprLogObj.GetDataList("Refund_ID=" + rID.ToString(), "RID ASC");
                        PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundOprLogInfo logEntity = null;
                        for (int i = 0; i < logDataTB.Rows.Count; i++)
                        {
                            DataRow row = logDataTB.Rows[i];
                            logEntity = this.orderRefundOprLogObj.ConvertDataRowToEntity(row);
                            logList.Add(logEntity);
                        }
                        entity.OprLogs = logList;
                        #endregion
                    }
                }

                return entity;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取退单申请对象，可以同时加载主对象，相关商品，凭证图片，操作日志。
        /// </summary>
        /// <param name="refundNo">退单申请的退货编号</param>
        /// <param name="loadItems">是否载入子对象：相关商品</param>
        /// <param name="loadImages">是否载入子对象：凭证图片</param>
        /// <param name="loadOprLogs">是否载入子对象：操作日志</param>
        /// <returns></returns>
        public PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo GetEntity(string refundNo, bool loadItems, bool loadImages, bool loadOprLogs)
        {
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo refund = this.orderRefundObj.GetEntity(refundNo);
            // This assumes the lookup by refund number returns an object. A null result throws
            // here.
            return this.GetEntity(refund.RID, loadItems, loadImages, loadOprLogs);
        }

        /// <summary>
        /// 获取退单申请对象，可以同时加载相关商品。
        /// </summary>
        /// <param name="rID">退单申请的ID</param>
        /// <param name="loadItems">是否载入子对象：相关商品</param>
        /// <returns></returns>
        public PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo GetEntity(int rID, bool loadItems)
        {
            // Only items can be loaded through this overload. Images and logs stay as the data
            // layer returned them.
            return GetEntity(rID, loadItems, false, false);
        }

        //读取数据表实体
        /// <summary>
        /// 读取数据表实体
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>泛型的对象集</returns>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            try
            {
                // sqlFilter is passed through as raw SQL text. Callers build it, as Create does
                // with the Order_ID filter.
                return this.orderRefundObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetDataList(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 读取数据表数据集实体
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页显示的记录数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>泛型的对象集</returns>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                return this.orderRefundObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetDataList(...):" + ex.Message);
            }
        }

        //读取数据表总记录数
        /// <summary>
        /// 读取数据表总记录数
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <returns>泛型的对象集</returns>
        public int GetDataListCnt(string sqlFilter)
        {
            try
            {
                return this.orderRefundObj.GetDataListCnt(sqlFilter);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetDataListCnt(...):" + ex.Message);
            }
        }

        //读取集合
        /// <summary>
        /// 根据指定的条件获取对象数据集List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo>
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>泛型的对象集</returns>
        public List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> GetList(string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.orderRefundObj.GetDataList(sqlFilter, orderBy);
                List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> lst = this.ConvertDataTableToEntityList(dtb);
                return lst;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetList(...):" + ex.Message);
            }
        }

        //读取集合 这个是GetDataList的范型包装器
        /// <summary>
        /// 获取对象数据集 List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo>
        /// </summary>
        /// <param name="currPage">当前页数</param>
        /// <param name="pageSize">每页显示的记录数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>泛型的对象集</returns>
        public List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> GetList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                DataTable dtb = this.orderRefundObj.GetDataList(currPage, pageSize, sqlFilter, orderBy);
                List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> lst = this.ConvertDataTableToEntityList(dtb);
                return lst;
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetList(...):" + ex.Message);
            }
        }

        //获取Top X的数据列表
        /// <summary>
        /// 获取Top X的数据列表
        /// </summary>
        /// <param name="topNum">获取记录数</param>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        /// <returns>泛型的对象集</returns>
        public DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            try
            {
                return this.orderRefundObj.GetTopXDataList(topNum, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "RefundOrder.GetTopXDataList(...):" + ex.Message);
            }
        }
        #endregion

        #region 私有函数
        /// <summary>
        /// 把数据库表的DataTable对象转换成List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo>对象
        /// </summary>
        /// <param name="dtb">DataTable对象。可以理解成数据库中的表</param>
        /// <returns>泛型的对象集</returns>
        private List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> ConvertDataTableToEntityList(DataTable dtb)
        {
            List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo> lst = new List<PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo>();
            PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo entity = null;
            // An empty table gives an empty list, never null.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                // This new instance is replaced on the next line by the converted row.
                entity = new PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo();

                DataRow row = dtb.Rows[i];
                entity = this.orderRefundObj.ConvertDataRowToEntity(row);

                lst.Add(entity);
            }
            return lst;
        }

        /// <summary>
        /// 把数据库表的DataRow对象转换成model对象
        /// </summary>
        /// <param name="row">DataRow对象。可以理解成数据库中的一行记录</param>
        /// <returns>PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo 实例</returns>
        public PRINENOR.Modules.Shop.Core.Models.Sale.OrderRefundInfo ConvertDataRowToEntity(DataRow row)
        {
            return this.orderRefundObj.ConvertDataRowToEntity(row);
        }
        #endregion

        #region Shopping退单申请商品明细
        /// <summary>
        /// 获取退单申请订单商品明细
        /// </summary>
        /// <param name="sqlFilter">过滤条件</param>
        /// <param name="orderBy">排序条件</param>
        public DataTable GetRefundItemDataList(string sqlFilter, string orderBy)
        {
            try
            {
                return this.orderRefundItemObj.GetDataList(sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "Order.GetRefundItemDataList(...):" + ex.Message);
            }
        }


        #endregion
    }
}
