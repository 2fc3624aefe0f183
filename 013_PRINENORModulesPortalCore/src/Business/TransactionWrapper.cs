/*
 * Internal adapter that binds the shared PRINENOR.Utils.TransactionWrapper to this module's
 * connection string and forwards every call to it. Callers construct it, call BeginTrans, and pass
 * Transaction to each data call. They then call Complete or Rollback and finally Dispose, as the
 * ProductType attribute methods do.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PRINENOR.Modules.Portal.Core.Business
{
    internal class TransactionWrapper : IDisposable
    {
        private PRINENOR.Utils.TransactionWrapper wrapper = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TransactionWrapper()
        {
            // Uses ReadCommitted isolation unless a level is given to the other constructor.
            wrapper = new PRINENOR.Utils.TransactionWrapper(Config.DBConfig.ConnectionString, IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isolationLevel">隔离级别</param>
        public TransactionWrapper(IsolationLevel isolationLevel)
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(Config.DBConfig.ConnectionString, isolationLevel);
        }

        /// <summary>
        /// 数据库连接对象
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                return wrapper.Connection;
            }
        }

        /// <summary>
        /// 事务
        /// </summary>
        public SqlTransaction Transaction
        {
            get
            {
                // Data-access calls must be given this object to run inside the transaction
                // started by BeginTrans.
                return wrapper.Transaction;
            }
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public void BeginTrans()
        {
            wrapper.BeginTrans();
        }

        /// <summary>
        /// 完成事务
        /// </summary>
        public void Complete()
        {
            wrapper.Complete();
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        public void Rollback()
        {
            wrapper.Rollback();
        }

        #region IDisposable 成员
        public void Dispose()
        {
            wrapper.Dispose();
        }

        #endregion
    }
}
