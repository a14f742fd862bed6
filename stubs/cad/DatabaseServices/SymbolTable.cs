// Stand-in for the CAD's symbol tables and their records: named records, names compared without case.
using System;
using System.Collections;
using System.Collections.Generic;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    public abstract partial class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> m_records = new List<ObjectId>();

        protected SymbolTable()
        {
        }

        // The type of record this table holds.
        internal abstract Type RecordType { get; }

        public bool Has(string key)
        {
            return Find(key) != null;
        }

        public ObjectId this[string key]
        {
            get
            {
                var record = Find(key);
                if (record == null)
                {
                    throw new Runtime.Exception(ErrorStatus.KeyNotFound);
                }
                return record.ObjectId;
            }
        }

        public ObjectId Add(SymbolTableRecord value)
        {
            if (Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (value == null || !RecordType.IsInstanceOfType(value) || string.IsNullOrEmpty(value.Name))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            if (Has(value.Name))
            {
                throw new Runtime.Exception(ErrorStatus.DuplicateKey);
            }
            return Database.AddObject(value, ObjectId, m_records);
        }

        // Ids of the records that are not erased.
        public IEnumerator<ObjectId> GetEnumerator()
        {
            foreach (var id in m_records.ToArray())
            {
                if (!id.IsErased)
                {
                    yield return id;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal SymbolTableRecord Find(string name)
        {
            foreach (var id in m_records)
            {
                var record = (SymbolTableRecord)id.GetObjectInternal();
                if (record != null && !record.IsErased && string.Equals(record.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return record;
                }
            }
            return null;
        }
    }

    public abstract partial class SymbolTableRecord : DBObject
    {
        private string m_name = string.Empty;

        protected SymbolTableRecord()
        {
        }

        protected internal SymbolTableRecord(IntPtr unmanagedObject, bool autoDelete) : base(unmanagedObject, autoDelete)
        {
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? string.Empty; }
        }
    }

    [Wrapper("OdDbBlockTable")]
    public sealed partial class BlockTable : SymbolTable
    {
        internal BlockTable()
        {
        }

        internal override Type RecordType
        {
            get { return typeof(BlockTableRecord); }
        }
    }

    [Wrapper("OdDbLayerTable")]
    public sealed partial class LayerTable : SymbolTable
    {
        internal LayerTable()
        {
        }

        internal override Type RecordType
        {
            get { return typeof(LayerTableRecord); }
        }
    }

    [Wrapper("OdDbLinetypeTable")]
    public sealed partial class LinetypeTable : SymbolTable
    {
        internal LinetypeTable()
        {
        }

        internal override Type RecordType
        {
            get { return typeof(LinetypeTableRecord); }
        }
    }

    [Wrapper("OdDbRegAppTable")]
    public sealed partial class RegAppTable : SymbolTable
    {
        internal RegAppTable()
        {
        }

        internal override Type RecordType
        {
            get { return typeof(RegAppTableRecord); }
        }
    }
}
