using AutoMapper;
using AutoMapper.Configuration;
using AutoMapper.Internal;
using ZalroRix.NovaCloud.NAXBusinessLogic.Sync.BusinessLogic;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    public static partial class ObjectMapper
    {
    }
}
