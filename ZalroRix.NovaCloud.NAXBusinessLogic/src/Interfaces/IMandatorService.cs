/*
 * Contract for finding a mandator by Guid or name and listing all of them. It also gives maps from
 * user id to mandator ids and from mandator id to translated service type names.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IMandatorService
    {
        Mandator Get(Guid id);
        Mandator FindByName(string name);
        IEnumerable<Mandator> GetAllMandators();

        Dictionary<int, HashSet<int>> MandatorIdsByUserId { get; }
        Dictionary<int, List<string>> TranslatedServiceTypesByMandatorId { get; }
        NovaMandatorDto GetNovaMandatorDto(int payMakerOldId);
    }
}
