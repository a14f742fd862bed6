// Stand-in for the CAD's drawing database, held in memory: symbol tables, model and paper space, objects by handle.
// It cannot read DWG files: ReadDwgFile gives an empty drawing.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Wrapper("OdDbDatabase")]
    public sealed partial class Database : RXObject
    {
        private readonly Dictionary<long, ObjectStub> m_stubs = new Dictionary<long, ObjectStub>();
        private readonly TransactionManager m_transactionManager;
        private GCHandle m_gcHandle;
        private long m_nextHandle = 1;
        private ObjectId m_blockTableId;
        private ObjectId m_layerTableId;
        private ObjectId m_linetypeTableId;
        private ObjectId m_regAppTableId;
        private ObjectId m_modelSpaceId;
        private ObjectId m_clayer;

        public event ObjectEventHandler ObjectAppended;

        // Without a default drawing the database stays empty until ReadDwgFile.
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            // The pointer of a database is a GCHandle to it, so that RXObject.Create turns it back into the database.
            m_gcHandle = GCHandle.Alloc(this);
            AttachUnmanagedObject(GCHandle.ToIntPtr(m_gcHandle), true);
            m_transactionManager = new TransactionManager(this);
            if (buildDefaultDrawing)
            {
                BuildDefaultDrawing();
            }
        }

        public ObjectId BlockTableId
        {
            get { return m_blockTableId; }
        }

        public ObjectId LayerTableId
        {
            get { return m_layerTableId; }
        }

        public ObjectId RegAppTableId
        {
            get { return m_regAppTableId; }
        }

        // The stand-in has no layouts to switch: the current space is model space.
        public ObjectId CurrentSpaceId
        {
            get { return m_modelSpaceId; }
        }

        public ObjectId Clayer
        {
            get { return m_clayer; }
            set { m_clayer = value; }
        }

        public TransactionManager TransactionManager
        {
            get { return m_transactionManager; }
        }

        // The stand-in cannot read DWG: whether the file exists or not, the database gets the default tables and no entities.
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            if (m_blockTableId.IsNull)
            {
                BuildDefaultDrawing();
            }
        }

        // Defines (or redefines) block blockName in this database as copies of the model-space entities of source;
        // blocks those entities refer to are copied too. The source database is left as it is.
        public ObjectId Insert(string blockName, Database source, bool preserveSourceDatabase)
        {
            if (string.IsNullOrEmpty(blockName) || source == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            var blockTable = m_blockTableId.GetObjectInternal() as BlockTable;
            if (blockTable == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            var record = blockTable.Find(blockName) as BlockTableRecord;
            if (record == null)
            {
                record = new BlockTableRecord { Name = blockName };
                blockTable.Add(record);
            }
            else
            {
                foreach (var entity in record.GetEntities())
                {
                    entity.Erase();
                }
            }
            var sourceModelSpace = source.m_modelSpaceId.GetObjectInternal() as BlockTableRecord;
            if (sourceModelSpace != null)
            {
                CopyEntities(sourceModelSpace, record);
            }
            return record.ObjectId;
        }

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            ObjectStub stub;
            if (m_stubs.TryGetValue(handle.Value, out stub) && stub.Object != null)
            {
                id = new ObjectId(stub);
                return true;
            }
            id = ObjectId.Null;
            return false;
        }

        // Adds the object with a new handle, lists it in its owner's list and fires ObjectAppended.
        internal ObjectId AddObject(DBObject obj, ObjectId ownerId, List<ObjectId> ownerList)
        {
            if (obj.Database != null)
            {
                throw new Runtime.Exception(ErrorStatus.AlreadyInDb);
            }
            var stub = new ObjectStub(this, new Handle(m_nextHandle++), obj);
            m_stubs.Add(stub.Handle.Value, stub);
            obj.SetResidence(stub, ownerId);
            var id = new ObjectId(stub);
            if (ownerList != null)
            {
                ownerList.Add(id);
            }
            var entity = obj as Entity;
            if (entity != null)
            {
                entity.SetDatabaseDefaults(this);
            }
            TransactionManager.NoteAdded(obj);
            var handler = ObjectAppended;
            if (handler != null)
            {
                handler(this, new ObjectEventArgs(obj));
            }
            return id;
        }

        protected override void Dispose(bool disposing)
        {
            foreach (var stub in m_stubs.Values)
            {
                stub.Free();
            }
            base.Dispose(disposing);
        }

        protected override void DeleteUnmanagedObject()
        {
            if (m_gcHandle.IsAllocated)
            {
                m_gcHandle.Free();
            }
        }

        // Tables with block *Model_Space and *Paper_Space, layer "0", linetypes ByBlock, ByLayer and Continuous, application "ACAD".
        private void BuildDefaultDrawing()
        {
            m_blockTableId = AddObject(new BlockTable(), ObjectId.Null, null);
            m_layerTableId = AddObject(new LayerTable(), ObjectId.Null, null);
            m_linetypeTableId = AddObject(new LinetypeTable(), ObjectId.Null, null);
            m_regAppTableId = AddObject(new RegAppTable(), ObjectId.Null, null);
            var blockTable = (BlockTable)m_blockTableId.GetObjectInternal();
            m_modelSpaceId = blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            m_clayer = ((LayerTable)m_layerTableId.GetObjectInternal()).Add(new LayerTableRecord { Name = "0" });
            var linetypeTable = (LinetypeTable)m_linetypeTableId.GetObjectInternal();
            linetypeTable.Add(new LinetypeTableRecord { Name = "ByBlock" });
            linetypeTable.Add(new LinetypeTableRecord { Name = "ByLayer" });
            linetypeTable.Add(new LinetypeTableRecord { Name = "Continuous" });
            ((RegAppTable)m_regAppTableId.GetObjectInternal()).Add(new RegAppTableRecord { Name = "ACAD" });
        }

        // Appends copies of the entities of source (a block of another database) to target; a block reference
        // gets the block of the same name in this database, copied over when missing, and copies of its attributes.
        private void CopyEntities(BlockTableRecord source, BlockTableRecord target)
        {
            foreach (var entity in source.GetEntities())
            {
                var copy = (Entity)entity.CloneDetached();
                var reference = copy as BlockReference;
                if (reference != null)
                {
                    reference.BlockTableRecord = CopyBlockDefinition(reference.BlockTableRecord.GetObjectInternal() as BlockTableRecord);
                }
                target.AppendEntity(copy);
                if (reference != null)
                {
                    foreach (var attribute in ((BlockReference)entity).AttributeCollection.GetAttributes())
                    {
                        reference.AttributeCollection.AppendAttribute((AttributeReference)attribute.CloneDetached());
                    }
                }
            }
        }

        private ObjectId CopyBlockDefinition(BlockTableRecord source)
        {
            if (source == null)
            {
                return ObjectId.Null;
            }
            var blockTable = (BlockTable)m_blockTableId.GetObjectInternal();
            var existing = blockTable.Find(source.Name);
            if (existing != null)
            {
                return existing.ObjectId;
            }
            var record = new BlockTableRecord { Name = source.Name, Origin = source.Origin };
            blockTable.Add(record);
            CopyEntities(source, record);
            return record.ObjectId;
        }
    }
}
