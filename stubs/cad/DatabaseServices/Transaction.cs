// Stand-in for the CAD's transactions over the in-memory drawing. Objects are changed in place, so there is
// no rollback: Abort (or Dispose without Commit) only ends the transaction.
using System.Collections.Generic;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public partial class TransactionManager : RXObject
    {
        private readonly Database m_database;
        private readonly List<Transaction> m_transactions = new List<Transaction>();

        internal TransactionManager(Database database)
        {
            m_database = database;
        }

        public Transaction TopTransaction
        {
            get { return m_transactions.Count == 0 ? null : m_transactions[m_transactions.Count - 1]; }
        }

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(this);
            m_transactions.Add(transaction);
            return transaction;
        }

        internal Database Database
        {
            get { return m_database; }
        }

        internal void EndTransaction(Transaction transaction)
        {
            m_transactions.Remove(transaction);
        }
    }

    public partial class Transaction : RXObject
    {
        private readonly TransactionManager m_manager;
        private bool m_ended;

        internal Transaction(TransactionManager manager)
        {
            m_manager = manager;
        }

        // The object itself: every call hands out the same in-memory object.
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull)
            {
                throw new Runtime.Exception(ErrorStatus.NullObjectId);
            }
            var obj = id.GetObjectInternal();
            if (obj == null)
            {
                throw new Runtime.Exception(ErrorStatus.UnknownHandle);
            }
            if (obj.IsErased && !openErased)
            {
                throw new Runtime.Exception(ErrorStatus.WasErased);
            }
            return obj;
        }

        // Adds an object that is not yet in a drawing to the transaction's drawing (without owner).
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            if (add && obj.Database == null)
            {
                m_manager.Database.AddObject(obj, ObjectId.Null, null);
            }
        }

        public void Commit()
        {
            End();
        }

        public void Abort()
        {
            End();
        }

        protected override void Dispose(bool disposing)
        {
            End();
            base.Dispose(disposing);
        }

        private void End()
        {
            if (!m_ended)
            {
                m_ended = true;
                m_manager.EndTransaction(this);
            }
        }
    }
}
