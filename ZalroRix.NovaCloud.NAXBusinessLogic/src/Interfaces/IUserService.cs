/*
 * Exposes cloud user IDs as a set.
 */
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IUserService
    {
        HashSet<int> CloudPayMakerUserIds { get; }
        /// <summary>
        /// Returns the non-cloud users as PayMakerUserAsNovaUserDto values keyed by string.
        /// </summary>
        Dictionary<string, PayMakerUserAsNovaUserDto> GetNonCloudPayMakerUsers();
    }
}
