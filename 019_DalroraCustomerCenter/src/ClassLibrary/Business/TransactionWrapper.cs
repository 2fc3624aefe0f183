/*
 * Wraps an external transaction helper so business code can run SQL Server transactions on the
 * configured connection string without handling that string itself. Each constructor creates the
 * inner helper straight away. Every member simply forwards to that helper: callers call
 * BeginTrans, pass Connection and Transaction to data-access overloads that take a SqlTransaction,
 * then call Complete or Rollback before Dispose.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

using Dalrora.CustomerCenter.ClassLibrary.Config;
using Dalrora.CustomerCenter.ClassLibrary.DataAccess;

namespace Dalrora.CustomerCenter.ClassLibrary.Business
{
    internal class TransactionWrapper : IDisposable
    {
        private PRINENOR.Utils.TransactionWrapper wrapper;
        //构造
        public TransactionWrapper()
        {
            // Read-committed is the default level; the other constructor lets a caller choose a
            // different one.
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, IsolationLevel.ReadCommitted);
        }
        //构造(指定事务隔离等级)
        public TransactionWrapper(IsolationLevel isolationLevel)
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, isolationLevel);
        }

        //连接
        public SqlConnection Connection
        {
            get
            {
                return wrapper.Connection;
            }
        }
        //事务
        public SqlTransaction Transaction
        {
            get
            {
                return wrapper.Transaction;
            }
        }
        //启动事务
        public void BeginTrans()
        {
            wrapper.BeginTrans();
        }
        //完成
        public void Complete()
        {
            wrapper.Complete();
        }
        //撤消
        public void Rollback()
        {
            wrapper.Rollback();
        }
        //释放资源
        public void Dispose()
        {
            wrapper.Dispose();
        }
    }
}
