using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login
{
    /// <summary>
    /// Contract types whose jobs do not log in through these step chains get no factory, as
    /// EvvizaNet does above.
    /// </summary>
    public partial class LoginManager
    {
        public ILoginStepFactory HandleAlvier(AlvierContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleAvaloq(AvaloqContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleMiroTroBanking(MiroTroBankingEMatrixContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleMiroTroBanking(MiroTroBankingHwTokenContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleMiroTroBanking(MiroTroBankingSoftCertContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleMiroTroBanking(MiroTroBankingStandardContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleDataLink(DataLinkContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleDirectNet(DirectNetContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleEbics(EbicsStandardContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleEbics(EbicsCertificateContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleFinnova(FinnovaSoftCertContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleFinnova(FinnovaStandardContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleInterSys(InterSysContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleTORLEVEX(TORLEVEXContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleMbsip(MbsipContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleOnba(OnbaContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandlePayNet(PayNetContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleQuickLink(QuickLinkContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleSbs5(Sbs5ContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleSobaco(SobacoContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleBriritorOfx(BriritorOfxContractDTO c)
        {
            return null;
        }

        public ILoginStepFactory HandleYellowBill(YellowBillContractDTO c)
        {
            return null;
        }
    }
}
