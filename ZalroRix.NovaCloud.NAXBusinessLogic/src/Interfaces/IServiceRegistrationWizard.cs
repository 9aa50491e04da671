/*
 * Contracts between the service registration wizard form and its pages. The wizard exposes its
 * form, the Cancel, Next and Back states, and the registration info being edited. It also holds
 * the registration type, service type and error code, a lookup of pages by step, and the stacks of
 * next and back pages. EnableServiceReigstrationType switches one registration type on or off.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IServiceRegistrationWizard
    {
        Form ThisForm { get; }
        bool CancelEnabled { get; set; }
        bool NextEnabled { get; set; }
        bool BackEnabled { get; set; }
        ServiceRegistrationInfoDto ServiceRegistrationInfo { get; set; }
        Stack<IServiceRegistrationWizardPage> NextPages { get; }
        Stack<IServiceRegistrationWizardPage> BackPages { get; }
        IServiceRegistrationWizardPage PreviousPage { get; }
        IServiceRegistrationWizardPage NextPage { get; }

        void ShowMessageBox(RegistrationErrorCodes errorCode);

        RegistrationTypes RegistrationType { get; set; }
        ServiceType ServiceType { get; set; }
        RegistrationErrorCodes ErrorCode { get; set; }

        Dictionary<ServiceRegistrationWizardSteps, IServiceRegistrationWizardPage> PageLookup { get; }
        IServiceRegistrationWizardPage GetPage(ServiceRegistrationWizardSteps pageStep);
        void SetPageTitleAndDescription(ServiceRegistrationWizardSteps pageStep, string title, string description);
        void PushToNextPages(IServiceRegistrationWizardPage page);

        void EnableServiceReigstrationType(RegistrationTypes type, bool enable);
    }

    /// <summary>
    /// Each page reports its own Step. Leaving a page yields a step value, and entering one is
    /// split into BeforeEnterPage, with the direction and the old and new steps, and
    /// AfterEnterPage.
    /// </summary>
    public interface IServiceRegistrationWizardPage
    {
        ServiceRegistrationWizardSteps Step { get; }
        ServiceRegistrationWizardSteps OnLeavePage(bool moveForward);
        void BeforeEnterPage(bool moveForward, ServiceRegistrationWizardSteps oldStep, ServiceRegistrationWizardSteps newStep);
        void AfterEnterPage();
    }
}
