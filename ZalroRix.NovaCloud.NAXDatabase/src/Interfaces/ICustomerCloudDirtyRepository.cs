/*
 * Adds two bulk deletes for CustomerCloudDirty entries to the IAccessDbRepository contract, one by
 * a set of object ids and one by a local-time DATUMZEIT range.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface ICustomerCloudDirtyRepository : IAccessDbRepository<CustomerCloudDirty>
    {
        int DeleteByObjectIds(IEnumerable<Guid> objectIds);

        int DeleteByDATUMZEITRange(DateTime rangeStartLocalTime, DateTime rangeEndLocalTime);
    }
}
