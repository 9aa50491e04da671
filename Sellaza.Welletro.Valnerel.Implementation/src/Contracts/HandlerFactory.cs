/*
 * Maps a contract DTO to the handler object that drives its setup pages and processing. The static
 * CreateHandler returns null for a null contract; otherwise it builds a factory holding the helper
 * manager and entity context and calls the DTO's Accept, which picks the Handle method matching
 * its concrete type. Most Handle methods build the matching HandlerBase subclass from the two
 * stored dependencies and the DTO. The TORLEVEX and QuickLink methods throw instead, so
 * CreateHandler's caller gets an exception rather than a handler or null.
 */
using System;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.EntityContracts.Entities;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.EntityContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
    /// <summary>
    /// Factory base class
    /// </summary>
    internal class HandlerFactory : IContractVisitor<HandlerBase>
    {
        /// <summary>
        /// Helper manager interface
        /// </summary>
        private readonly IHelperManager hlpMgr;
        /// <summary>
        /// Entity context interface
        /// </summary>
        private readonly IEntityProvider ctx;
        static HandlerFactory()
        {
        }
        /// <summary>
        /// Ctor
        /// </summary>
        public HandlerFactory(IHelperManager hlpMgr, IEntityProvider ctx)
        {
            // The helper manager and entity context are stored in readonly fields, so every
            // handler this factory builds gets the same two dependencies for the factory's
            // lifetime.
            this.hlpMgr = hlpMgr;
            this.ctx = ctx;
        }
        /// <summary>
        /// Create contract using passend factory
        /// </summary>
        /// <param name="c">contract to use</param>
        /// <returns>HandlerBase derived class to handle contract</returns>
        public static HandlerBase CreateHandler(IHelperManager hlpMgr, IEntityProvider ctx, ContractBaseDTO c)
        {
            //no contract exit
            if (c == null) return null;
            // A factory is built on each call with the helper manager and entity context passed in.
            HandlerFactory factory = new HandlerFactory(hlpMgr, ctx);
            //escalate to callback
            return c.Accept(factory);
        }
        #region Concrete contract creation

        /// <summary>
        /// Each Handle method takes one concrete DTO type and returns a new handler, with no
        /// caching or checks. Which method runs depends only on what the DTO's Accept calls.
        /// </summary>
        public HandlerBase HandleAvaloq(AvaloqContractDTO c)
        {
            return new AvaloqHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleAlvier(AlvierContractDTO c)
        {
            return new AlvierHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleEvvizaNet(EvvizaNetContractDTO c)
        {
            return new EvvizaNetHandler(hlpMgr, ctx, c);
        }

        /// <summary>
        /// The four HandleMiroTroBanking overloads differ only in parameter type. C# overload
        /// resolution in the DTO's Accept picks one by the static argument type, and each overload
        /// builds a different handler class.
        /// </summary>
        public HandlerBase HandleMiroTroBanking(MiroTroBankingStandardContractDTO c)
        {
            return new MiroTroBankingStandardHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleMiroTroBanking(MiroTroBankingSoftCertContractDTO c)
        {
            return new MiroTroBankingSoftCertHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleMiroTroBanking(MiroTroBankingHwTokenContractDTO c)
        {
            return new MiroTroBankingHwTokenHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleMiroTroBanking(MiroTroBankingEMatrixContractDTO c)
        {
            return new MiroTroBankingEMatrixHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleCyberIbis(CyberIbisContractDTO c)
        {
            return new CyberIbisHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleDataLink(DataLinkContractDTO c)
        {
            return new DataLinkHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleDirectNet(DirectNetContractDTO c)
        {
            return new DirectNetHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleEFinance(EFinanceContractDTO c)
        {
            return new EFinanceHandler(hlpMgr, ctx, c);
        }

        /// <summary>
        /// The HandleEbics overloads split standard and certificate contracts into two distinct
        /// handler classes.
        /// </summary>
        public HandlerBase HandleEbics(EbicsStandardContractDTO c)
        {
            return new EbicsStandardHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleEbics(EbicsCertificateContractDTO c)
        {
            return new EbicsCertificateHandler(hlpMgr, ctx, c);
        }

        /// <summary>
        /// HandleEbicsFr builds the same EbicsCertificateHandler as the certificate overload of
        /// HandleEbics, so both entry points share one handler type for that DTO.
        /// </summary>
        public HandlerBase HandleEbicsFr(EbicsCertificateContractDTO c)
        {
            return new EbicsCertificateHandler(hlpMgr, ctx, c);
        }

        /// <summary>
        /// The Finnova overloads split standard and soft-certificate contracts into separate
        /// handler classes, in the same way as the other overload groups.
        /// </summary>
        public HandlerBase HandleFinnova(FinnovaStandardContractDTO c)
        {
            return new FinnovaStandardHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleFinnova(FinnovaSoftCertContractDTO c)
        {
            return new FinnovaSoftCertHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleAlsaria(AlsariaContractDTO c)
        {
            return new AlsariaHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleInterSys(InterSysContractDTO c)
        {
            return new InterSysHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleMbsip(MbsipContractDTO c)
        {
            return new MbsipHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleOnba(OnbaContractDTO c)
        {
            return new OnbaHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandlePayNet(PayNetContractDTO c)
        {
            return new PayNetHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleSbs5(Sbs5ContractDTO c)
        {
            return new Sbs5Handler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleSobaco(SobacoContractDTO c)
        {
            return new SobacoHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleBriritorOfx(BriritorOfxContractDTO c)
        {
            return new BriritorOfxHandler(hlpMgr, ctx, c);
        }

        public HandlerBase HandleYellowBill(YellowBillContractDTO c)
        {
            return new YellowBillHandler(hlpMgr, ctx, c);
        }

        /// <summary>
        /// No handler is built here; the NotSupportedException passes up through CreateHandler, so
        /// callers must handle it rather than test for a null result.
        /// </summary>
        public HandlerBase HandleTORLEVEX(TORLEVEXContractDTO c)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// As with TORLEVEX, QuickLink contracts raise NotSupportedException instead of yielding a
        /// handler.
        /// </summary>
        public HandlerBase HandleQuickLink(QuickLinkContractDTO c)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
