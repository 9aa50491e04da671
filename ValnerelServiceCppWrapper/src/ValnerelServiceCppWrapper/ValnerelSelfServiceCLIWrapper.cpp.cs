/*
 * Managed service wrappers that each keep a pointer to a native service object, plus a helper that
 * copies a native MetaXchange into a DTO. The three Impl classes form an inheritance chain. Each
 * constructor stores its own typed pointer and passes the same address, cast to the base type, to
 * its base constructor, so one native object is held at every level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;

namespace ValnerelServiceCppWrapper
{
    public partial class ValnerelBaseImpl : IValnerelBaseService
    {
        unsafe public ValnerelBaseImpl(ValnerelBaseService* valnerelBaseService)
        {
            this._valnerelBaseService = valnerelBaseService;
        }

        unsafe protected ValnerelBaseService* _valnerelBaseService;
    }
}

namespace ValnerelServiceCppWrapper
{
    public partial class ValnerelCommImpl : ValnerelBaseImpl, IValnerelCommService
    {
        /// <summary>
        /// The same address is stored here and, through base, as a ValnerelBaseService pointer.
        /// Both fields must refer to the same live native object.
        /// </summary>
        unsafe public ValnerelCommImpl(ValnerelCommService* valnerelCommService) : base((ValnerelBaseService*)valnerelCommService)
        {
            this._valnerelCommService = valnerelCommService;
        }

        unsafe protected ValnerelCommService* _valnerelCommService;
    }
}

namespace ValnerelServiceCppWrapper
{
    /// <summary>
    /// Provides valnerel intra operations.
    /// </summary>
    public partial class ValnerelIntraImpl : ValnerelCommImpl, IValnerelIntraService
    {
        unsafe public ValnerelIntraImpl(ValnerelIntraService* valnerelIntraService) : base((ValnerelCommService*)valnerelIntraService)
        {
            this._valnerelIntraService = valnerelIntraService;
        }

        public virtual Task<FileInfoDTO> WriteUnsignedMbsSynopsis(Guid id, IEnumerable<Guid> ids, MbsSynopsisParameterDTO parameter)
        {
            return Task.FromResult(new FileInfoDTO());
        }

        public virtual Task<bool> StoreZipContent2BatchLogItem(byte[] zipContent, Guid contractId, Guid parentId, string origName, string origPath, string origNameShort, string origPathShort, string format, FilePurposeDTO purpose)
        {
            return Task.FromResult(false);
        }

        unsafe protected ValnerelIntraService* _valnerelIntraService;
    }
}

namespace ValnerelServiceCppWrapper
{
    public class Helper
    {
        public Helper()
        {
        }

        /// <summary>
        /// Reads both members directly from native memory at fixed byte offsets 4 and 52 from the
        /// start of the MetaXchange, so these offsets must track that struct's layout. The pointer
        /// must be non-null and valid for the whole call.
        /// </summary>
        unsafe public static MetaXchangeDTO ToMetaXchangeDto(IntPtr metaXchange)
        {
            MetaXchangeDTO dto;
            MetaXchange *metaXchangePtr = (MetaXchange *)metaXchange.ToPointer();
            dto = new MetaXchangeDTO();
            dto.MetaPage = Module1.ToDataContract((MetaDataPage*)((byte*)metaXchangePtr + 4));
            // The converted value is cast to MetaDataButtonsDTO; if it is any other DTO type, an
            // InvalidCastException is thrown.
            dto.Buttons = (MetaDataButtonsDTO)((MetaDataBaseDTO)Module1.ToDataContract((MetaDataBase*)((byte*)metaXchangePtr + 52)));
            return dto;
        }
    }
}
