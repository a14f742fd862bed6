// Stand-in for the CAD's transactions over the in-memory drawing. Objects are changed in place; Abort (or Dispose
// without Commit) takes back the objects that the transaction added (they are erased), not the changes to others.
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

        // 追加されたオブジェクトは一番上のトランザクションが覚える
        internal void NoteAdded(DBObject obj)
        {
            if (TopTransaction != null)
            {
                TopTransaction.Added.Add(obj);
            }
        }
    }

    public partial class Transaction : RXObject
    {
        private readonly TransactionManager m_manager;
        private bool m_ended;
        internal readonly List<DBObject> Added = new List<DBObject>();

        internal Transaction(TransactionManager manager)
        {
            m_manager = manager;
        }

        // The object itself: every call hands out the same in-memory object.
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        // The drawing has no locked layers: forceOpenOnLockedLayer changes nothing.
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            return GetObject(id, mode, openErased);
        }

        /// <summary>
        /// The mode is neither checked nor recorded here, unlike the CAD's transaction, which
        /// refuses changes to an object opened for read.
        /// </summary>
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

        // 確定: 追加したオブジェクトは外側のトランザクションに引き継ぐ
        public void Commit()
        {
            if (!m_ended)
            {
                End();
                m_manager.TopTransaction?.Added.AddRange(Added);
                Added.Clear();
            }
        }

        // 取消: 追加したオブジェクトを消す
        public void Abort()
        {
            if (!m_ended)
            {
                End();
                for (int i = Added.Count - 1; i >= 0; i--)
                {
                    Added[i].Erase();
                }
                Added.Clear();
            }
        }

        protected override void Dispose(bool disposing)
        {
            Abort();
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
