/*
 * Carries per-entity data for a publish event: the entity, its plot logger, a cancel flag, a
 * string id, the effective block-layer id and a native reactor-info pointer. The internal
 * constructor sets everything once, and the public members are getters only, so handlers can read
 * this data but not change it.
 */
using System;
using System.Runtime.InteropServices;
using NordaRia.PlottingServices;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
namespace NordaRia.Publishing
{
    public class PublishEntityEventArgs : EventArgs
    {
        private Entity m_entity;
        private PlotLogger m_plotlogger;
        private bool m_iscancelled;
        private string m_uniqueentityid;
        private ObjectId m_effectiveblocklayerid;
        /// <summary>
        /// Native pointer stored alongside the managed values. No public member returns it.
        /// </summary>
        private IntPtr m_pDMMEntityReactorInfo;
        /// <summary>
        /// Leaves every field at its default: null references, false, a default ObjectId and
        /// IntPtr.Zero.
        /// </summary>
        internal PublishEntityEventArgs()
        {
        }
        /// <summary>
        /// Stores each argument unchanged, so null entity, logger or id values pass straight
        /// through to the getters.
        /// </summary>
        internal PublishEntityEventArgs(IntPtr dmmEntityReactorInfo, Entity entity, PlotLogger plotlogger, [MarshalAs(UnmanagedType.U1)] bool iscancelled, string uniqueentityid, ObjectId effectiveblocklayerid)
        {
            m_pDMMEntityReactorInfo = dmmEntityReactorInfo;
            m_entity = entity;
            m_plotlogger = plotlogger;
            m_iscancelled = iscancelled;
            m_uniqueentityid = uniqueentityid;
            m_effectiveblocklayerid = effectiveblocklayerid;
        }
        public ObjectId EffectiveBlockLayerId
        {
            get
            {
                return m_effectiveblocklayerid;
            }
        }
        public Entity Entity
        {
            get
            {
                return m_entity;
            }
        }
        public string UniqueEntityId
        {
            get
            {
                return m_uniqueentityid;
            }
        }
        /// <summary>
        /// Reflects the flag passed in at construction. No shown member changes it later.
        /// </summary>
        public bool IsCancelled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_iscancelled;
            }
        }
        public PlotLogger PlotLogger
        {
            get
            {
                return m_plotlogger;
            }
        }
    }
}
