/*
 * Module-level front for the shared PRINENOR.Utils.TransactionWrapper that always binds it to
 * DBConfig.ConnectionString, so callers choose at most an isolation level; every property and
 * method here forwards to the one inner instance.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Shop.Core.Business
{
    internal class TransactionWrapper : IDisposable
    {
        /// <summary>
        /// Created in both constructors, so it is set for every constructed instance; the exposed
        /// Connection and Transaction both come from it.
        /// </summary>
        private PRINENOR.Utils.TransactionWrapper wrapper = null;

        public TransactionWrapper()
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, IsolationLevel.ReadCommitted);
        }

        public TransactionWrapper(IsolationLevel isolationLevel)
        {
            wrapper = new PRINENOR.Utils.TransactionWrapper(DBConfig.ConnectionString, isolationLevel);
        }

        public SqlConnection Connection { get { return wrapper.Connection; } }
        public SqlTransaction Transaction { get { return wrapper.Transaction; } }

        #region 方法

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
        #endregion
    }
}
