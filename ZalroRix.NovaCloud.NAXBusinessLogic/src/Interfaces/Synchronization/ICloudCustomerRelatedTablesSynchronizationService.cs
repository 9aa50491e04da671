/*
 * Downloads and uploads customer-related tables for one mandator, and each call returns a success
 * flag.
 */
using System;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization
{
    internal interface ICloudCustomerRelatedTablesSynchronizationService
    {
        bool Download(ITaskInfo taskInfo, Guid mandatorId);

        bool Upload(ITaskInfo taskInfo, Guid mandatorId);
    }
}
