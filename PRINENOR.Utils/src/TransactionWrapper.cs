/*
 * Owns one SqlConnection and the SqlTransaction started on it. The constructor only creates the
 * connection; BeginTrans opens it and starts a transaction at the chosen isolation level, and
 * Complete or Rollback ends it once. Its Transaction can be passed to the SQLHelper overloads that
 * take a SqlTransaction. Dispose rolls back work that was not completed and closes the connection,
 * so a using block undoes the work unless Complete ran.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 数据库事务包装（连接与事务同生命周期）
    /// </summary>
    public class TransactionWrapper : IDisposable
    {
        private SqlConnection _connection;
        private SqlTransaction _transaction;
        private IsolationLevel _isolationLevel;
        /// <summary>
        /// Set by Complete or Rollback so that a later Complete, Rollback or Dispose does not end
        /// the transaction again; BeginTrans resets it.
        /// </summary>
        private bool _completed;

        //构造
        public TransactionWrapper(string connectionString, IsolationLevel isolationLevel)
        {
            _connection = new SqlConnection(connectionString);
            _isolationLevel = isolationLevel;
        }

        //连接
        public SqlConnection Connection
        {
            get { return _connection; }
        }

        //事务
        public SqlTransaction Transaction
        {
            get { return _transaction; }
        }

        //启动事务
        public void BeginTrans()
        {
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
            _transaction = _connection.BeginTransaction(_isolationLevel);
            _completed = false;
        }

        //完成（提交）
        public void Complete()
        {
            if (_transaction != null && !_completed)
            {
                _transaction.Commit();
                _completed = true;
            }
        }

        //撤消（回滚）
        public void Rollback()
        {
            if (_transaction != null && !_completed)
            {
                _transaction.Rollback();
                _completed = true;
            }
        }

        //释放资源（未完成的事务回滚）
        public void Dispose()
        {
            try
            {
                // Connection is null when the transaction already ended outside this wrapper, for
                // example when committed directly through the Transaction property, and Rollback
                // would then throw.
                if (_transaction != null && !_completed && _transaction.Connection != null)
                    _transaction.Rollback();
            }
            finally
            {
                if (_transaction != null)
                    _transaction.Dispose();
                // Inside finally, so the connection is closed even if the rollback throws.
                _connection.Close();
                _connection.Dispose();
            }
        }
    }
}
