/*
 * Declares a visitor over the contract DTOs, with one Handle method per concrete contract type,
 * each returning a caller-chosen T. Logic for each contract kind can then live in a visitor rather
 * than in type switches.
 */
namespace Sellaza.Welletro.Valnerel.InternalContracts
{
    public interface IContractVisitor<T>
    {
        T HandleAlvier(AlvierContractDTO c);
        T HandleAvaloq(AvaloqContractDTO c);
        T HandleEvvizaNet(EvvizaNetContractDTO c);
        /// <summary>
        /// The four MiroTroBanking overloads share one name, as do the two Ebics and two Finnova
        /// ones. The static type of the argument passed by each DTO's Accept picks the overload.
        /// </summary>
        T HandleMiroTroBanking(MiroTroBankingEMatrixContractDTO c);
        T HandleMiroTroBanking(MiroTroBankingHwTokenContractDTO c);
        T HandleMiroTroBanking(MiroTroBankingSoftCertContractDTO c);
        T HandleMiroTroBanking(MiroTroBankingStandardContractDTO c);
        T HandleCyberIbis(CyberIbisContractDTO c);
        T HandleDataLink(DataLinkContractDTO c);
        T HandleDirectNet(DirectNetContractDTO c);
        T HandleEbics(EbicsStandardContractDTO c);
        T HandleEbics(EbicsCertificateContractDTO c);
        T HandleEFinance(EFinanceContractDTO c);
        T HandleFinnova(FinnovaSoftCertContractDTO c);
        T HandleFinnova(FinnovaStandardContractDTO c);
        T HandleAlsaria(AlsariaContractDTO c);
        T HandleInterSys(InterSysContractDTO c);
        T HandleTORLEVEX(TORLEVEXContractDTO c);
        T HandleMbsip(MbsipContractDTO c);
        T HandleOnba(OnbaContractDTO c);
        T HandlePayNet(PayNetContractDTO c);
        T HandleQuickLink(QuickLinkContractDTO c);
        /// <summary>
        /// Sbs5, Sobaco, BriritorOfx and YellowBill are reached from the Accept overrides in
        /// ContractDTO.cs.
        /// </summary>
        T HandleSbs5(Sbs5ContractDTO c);
        T HandleSobaco(SobacoContractDTO c);
        T HandleBriritorOfx(BriritorOfxContractDTO c);
        T HandleYellowBill(YellowBillContractDTO c);
    }
}
