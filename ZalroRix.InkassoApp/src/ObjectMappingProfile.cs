/*
 * AutoMapper profile that turns LsvOrder entities into the two list-row DTOs. In both, Payer is
 * the holder address joined into one comma-separated text. For created orders, Status is left
 * unmapped and AmountPaid is filled only when it is positive.
 */
using AutoMapper;
using ZalroRix.InkassoApp.Enums;
using ZalroRix.InkassoApp.ViewModelDtos;
using ZalroRix.InkassoApp.ViewModels;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.InkassoApp
{
    /// <summary>
    /// Mapping profile
    /// </summary>
    public class ObjectMappingProfile : Profile
    {
        public ObjectMappingProfile()
        {
            CreateMap<LsvOrder, PendingLsvOrderViewModelDto>()
                .ForMember(dest => dest.Payer, opt => opt.MapFrom(src => src.GetHolderAddress().ToDisplayText(",")));

            CreateMap<LsvOrder, CreatedLsvOrderViewModelDto>()
                .ForMember(dest => dest.Payer, opt => opt.MapFrom(src => src.GetHolderAddress().ToDisplayText(",")))
                .ForMember(dest => dest.Status, opt => opt.Ignore())
                .ForMember(dest => dest.AmountPaid, opt => opt.MapFrom(src => ToNullableDecimal(src.AmountPaid)));
        }

        /// <summary>
        /// Zero or negative amounts become null; for example, 0m gives null and 12.50m stays 12.50.
        /// </summary>
        private decimal? ToNullableDecimal(decimal decimalValue)
        {
            return (decimalValue > 0) ? (decimal?)decimalValue : null;
        }
    }
}
