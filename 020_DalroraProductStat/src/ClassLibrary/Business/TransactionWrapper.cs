/*
 * Internal wrapper around PRINENOR.Utils.TransactionWrapper that always supplies
 * DBConfig.ConnectionString, so callers choose only the isolation level, ReadCommitted unless
 * given. Callers construct it, call BeginTrans, run commands on Transaction, then call Complete on
 * success or Rollback on failure, and finally Dispose. Every member simply forwards to the inner
 * wrapper.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Dalrora.ProductStat.ClassLibrary.Config;

namespace Dalrora.ProductStat.ClassLibrary.Business
{
    class TransactionWrapper: IDisposable
    {
        private PRINENOR.Utils.TransactionWrapper wrapper;

        public TransactionWrapper()
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, IsolationLevel.ReadCommitted);
        }

        public TransactionWrapper(IsolationLevel isolationLevel)
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, isolationLevel);
        }

        public SqlConnection Connection
        {
            get { return wrapper.Connection; }
        }

        public SqlTransaction Transaction
        {
            get { return wrapper.Transaction; }
        }

        public void BeginTrans()
        {
            wrapper.BeginTrans();
        }

        public void Complete()
        {
            wrapper.Complete();
        }

        public void Rollback()
        {
            wrapper.Rollback();
        }

        public void Dispose()
        {
            wrapper.Dispose();
        }
    }
}
