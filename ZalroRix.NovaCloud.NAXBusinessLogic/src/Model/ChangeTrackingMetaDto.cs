/*
 * Collects change-tracking data for one sync table and object type. It holds sets of new,
 * modified, deleted and ignored object ids, the matching metadata rows, and a local and a cloud
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Model
{
    public class ChangeTrackingMetaDto
    {
        /// <summary>
        /// Every collection starts empty and the timestamp is the local creation time, so callers
        /// can add ids without null checks.
        /// </summary>
        public ChangeTrackingMetaDto()
        {
            Timestamp = DateTime.Now;
            ModifiedObjectIds = new HashSet<Guid>();
            NewObjectIds = new HashSet<Guid>();
            DeletedObjectIds = new HashSet<Guid>();
            IgnoredIds = new HashSet<Guid>();
            MetaDataList = new List<NovaCloudChangeTracking>();
        }

        public DateTime Timestamp { get; set; }

        public SyncTableNames TableName { get; set; }

        public ObjectType ObjectType { get; set; }

        public Guid NovaMandatorId { get; set; }

        public Guid MandatorId { get; set; }

        public HashSet<Guid> ModifiedObjectIds { get; set; }

        public HashSet<Guid> NewObjectIds { get; set; }

        public HashSet<Guid> DeletedObjectIds { get; set; }

        public HashSet<Guid> IgnoredIds { get; set; }

        public object LocalDBObject { get; set; }

        public object CloudObject { get; set; }

        public List<NovaCloudChangeTracking> MetaDataList { get; set; }

        /// <summary>
        /// True only when there are new or modified ids; deleted or ignored ids alone never require
        /// a database load.
        /// </summary>
        public bool NeedsDatabaseLoad => ModifiedObjectIds.Any() || NewObjectIds.Any();
    }
}
