using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using Sellaza.Welletro.Valnerel.Implementation.MetaData;
using Sellaza.Welletro.Valnerel.Implementation.ProcessLogic;
using Sellaza.Welletro.Valnerel.Implementation.Contracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.Implementation.Converters;
using Sellaza.Welletro.Valnerel.EntityContracts;
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    internal class ContractFactory
    {
        public static Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO GetContract(ContractDetailDTO c, IContract cDb, List<MetaDataPageDTO> metaData, IHelperManager hlpMgr, IEntityProvider ctx)
        {
            // A null detail gives null before any type mapping is attempted.
            if (c == null)
            {
                return null;
            }

            ContractBaseDTO cOut = null;

            // MiroTroBanking, Ebics and Finnova read c.AuthMethod.Type, so these types need an
            // AuthMethod. MiroTroBanking falls back to the standard variant for unlisted modes.
            // Finnova uses the standard variant for anything but SoftCert.
            switch (c.Type)
            {
                case ContractTypeDTO.Alvier:
                    cOut = new AlvierContractDTO(c);
                    break;
                case ContractTypeDTO.EvvizaNet:
                    cOut = new EvvizaNetContractDTO(c);
                    break;
                case ContractTypeDTO.MiroTroBanking:
                    switch (c.AuthMethod.Type)
                    {
                        case AuthModeDTO.SoftCert:
                            cOut = new MiroTroBankingSoftCertContractDTO(c);
                            break;
                        case AuthModeDTO.EMatrix:
                            cOut = new MiroTroBankingEMatrixContractDTO(c);
                            break;
                        case AuthModeDTO.Hardtoken:
                            cOut = new MiroTroBankingHwTokenContractDTO(c);
                            break;
                        default:
                            cOut = new MiroTroBankingStandardContractDTO(c);
                            break;
                    }
                    break;
                case ContractTypeDTO.CyberIbis:
                    cOut = new CyberIbisContractDTO(c);
                    break;
                case ContractTypeDTO.DataLink:
                    cOut = new DataLinkContractDTO(c);
                    break;
                case ContractTypeDTO.DirectNet:
                    cOut = new DirectNetContractDTO(c);
                    break;
                case ContractTypeDTO.Ebics:
                    // Only Standard and Certificate are mapped. Any other mode leaves cOut null,
                    // so the method returns null and no metadata is applied. Both variants receive
                    // the EBICS host id configured for the bank.
                    switch (c.AuthMethod.Type)
                    {
                        case AuthModeDTO.Standard:
                            cOut = new EbicsStandardContractDTO(c, ConfigProvider.GetEbicsHostId(c.BankId));
                            break;
                        case AuthModeDTO.Certificate:
                            cOut = new EbicsCertificateContractDTO(c, ConfigProvider.GetEbicsHostId(c.BankId));
                            break;
                    }
                    break;
                case ContractTypeDTO.EFinance:
                    cOut = new EFinanceContractDTO(c);
                    break;
                case ContractTypeDTO.Finnova:
                    if (c.AuthMethod.Type == AuthModeDTO.SoftCert)
                    {
                        cOut = new FinnovaSoftCertContractDTO(c);
                    }
                    else
                    {
                        cOut = new FinnovaStandardContractDTO(c);
                    }
                    break;
                case ContractTypeDTO.Alsaria:
                    cOut = new AlsariaContractDTO(c);
                    break;
                case ContractTypeDTO.InterSystem:
                    cOut = new InterSysContractDTO(c);
                    break;
                case ContractTypeDTO.Onba:
                    cOut = new OnbaContractDTO(c);
                    break;
                case ContractTypeDTO.Paynet:
                    cOut = new PayNetContractDTO(c);
                    break;
                case ContractTypeDTO.Sbs5:
                    cOut = new Sbs5ContractDTO(c);
                    break;
                case ContractTypeDTO.Sobaco:
                    cOut = new SobacoContractDTO(c);
                    break;
                case ContractTypeDTO.BriritorOfx:
                    cOut = new BriritorOfxContractDTO(c);
                    break;
                case ContractTypeDTO.YellowBill:
                    cOut = new YellowBillContractDTO(c);
                    break;
                default:
                    // An unlisted type throws an exception that names the type; it does not return
                    // null.
                    throw new Exception(string.Format(Resources.StringResource.ErrorWrongContractType, c.Type.ToString()));
            }

            // Metadata is applied only when at least one page is supplied. Otherwise the DTO holds
            // just what its constructor took from c.
            if (cOut != null && metaData != null && metaData.Any())
            {
                // After the handler has read the pages and fixed the contract, c.InitState is set
                // back to the value it had before.
                InitStateDTO init = c.InitState;
                HandlerBase hndlr = HandlerFactory.CreateHandler(hlpMgr, ctx, cOut);
                hndlr.ReadMetaData(metaData);
                hndlr.FixContract(cDb);
                c.InitState = init;
            }

            return cOut;
        }

        public static Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO GetContract(ContractDetailDTO c, IContract cDb, IHelperManager hlpMgr, IEntityProvider ctx)
        {
            if (cDb == null)
            {
                return GetContract(c, cDb, null, hlpMgr, ctx);
            }

            if (string.IsNullOrWhiteSpace(cDb.Parameter))
            {
                return FixMetaData(hlpMgr, ctx, cDb, c);
            }

            if (c == null)
            {
                return null;
            }

            // The serialized Parameter supplies the type-specific fields, and Contract is then
            // replaced by the given details.
            ContractBaseDTO cOut = ContractBaseDTO.FromString(cDb.Parameter);
            cOut.Contract = c;

            return cOut;
        }

        public static bool FixContract(IHelperManager hlpMgr, IEntityProvider ctx, IContract cDb, ConfigProvider cfg)
        {
            // Builds the detail DTO from the entity itself, with cfg, and fixes from that.
            return FixContract(hlpMgr, ctx, cDb, ConvertFromEntity.ConvertDetailed(cDb, cfg, null));
        }

        public static bool FixContract(IHelperManager hlpMgr, IEntityProvider ctx, IContract cDb, ContractDetailDTO c)
        {
            bool changed = false;

            if (cDb == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(cDb.Parameter))
            {
                changed = true;
                FixMetaData(hlpMgr, ctx, cDb, c);
            }
            else
            {
                ContractBaseDTO cOut = ContractBaseDTO.FromString(cDb.Parameter);
                cOut.Contract = c;
                changed = HandlerFactory.CreateHandler(hlpMgr, ctx, cOut).FixContract(cDb);

                // Parameter is written back even when the handler reports no change; the returned
                // flag is only the handler's answer.
                cDb.Parameter = cOut.ToString();
            }

            return changed;
        }

        private static ContractBaseDTO FixMetaData(IHelperManager hlpMgr, IEntityProvider ctx, IContract cDb, ContractDetailDTO c)
        {
            List<MetaDataPageDTO> metaData = MetaDataHandler.FromEntity(ctx.MetaDataProvider.QueryByContract(cDb.Id));
            // The pages are applied to the new DTO before system items are stripped, so values
            // such as name, number and password reach the DTO first.
            ContractBaseDTO cOut = GetContract(c, cDb, metaData, hlpMgr, ctx);
            if (cOut == null)
            {
                return null;
            }
            List<MetaDataPageDTO> pages = new List<MetaDataPageDTO>();
            // Null pages are skipped. A page that has no items left after RemoveSystemElem is not
            // stored again.
            foreach (MetaDataPageDTO page in metaData)
            {
                if (page != null)
                {
                    MetaDataHandler.RemoveSystemElem(page.Items);
                    if (page.Items.Any())
                    {
                        pages.Add(page);
                    }
                }
            }
            // The contract's old metadata rows are deleted before the remaining pages are added,
            // so each contract keeps one set.
            ctx.ContractProvider.DeleteAllMetaDatas(cDb.Id);
            ctx.MetaDataProvider.AddRange(MetaDataHandler.ToEntity(pages, ctx.MetaDataProvider, cDb));
            cDb.Parameter = cOut.ToString();
            return cOut;
        }
    }
}
