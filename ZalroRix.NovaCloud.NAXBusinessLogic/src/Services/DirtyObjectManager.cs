/*
 * Holds one static, process-wide set of customer ids; being a HashSet, it stores each id at most
 * once.
 */
using System.Collections.Generic;
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    public class DirtyObjectManager
    {
        public DirtyObjectManager()
        {
        }

        public static HashSet<Guid> IdsOfDirtyCustomers { get; } = new HashSet<Guid>();
    }
}
