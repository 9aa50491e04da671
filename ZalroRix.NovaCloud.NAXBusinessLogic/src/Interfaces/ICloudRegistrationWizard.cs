/*
 * Contracts between the cloud registration wizard form and its pages. The wizard exposes its form
 * and the states of the Cancel, Next and Back buttons. It has setters that put contact,
 * registration and web shop data on the pages, getters that read back what the pages hold, and a
 * lookup of pages by step. Pages wait on a stack of next pages and a stack of back pages. The
 * wizard also carries the chosen registration type and the current error code, which
 * ShowMessageBox can display.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ICloudRegistrationWizard
    {
        Form ThisForm { get; }
        bool CancelEnabled { get; set; }
        bool NextEnabled { get; set; }
        bool BackEnabled { get; set; }

        /// <summary>
        /// overwrite and updateUI default to false, so a call with only the data passes false for
        /// both.
        /// </summary>
        void SetWebShopEmailAddress(string webShopEmailAddress, bool overwrite = false, bool updateUI = false);
        void SetContactInfo(ContactInfoDto contactInfo, bool overwrite = false, bool updateUI = false);
        void SetRegistrationInfo(RegistrationInfoDto payMakerInfo, bool overwrite = false, bool updateUI = false);
        ContactInfoDto GetPageContactInfo();
        RegistrationInfoDto GetPageRegistrationInfo();
        CloudRegistrationTypes GetPageRegistrationType();
        string GetPageRegistrationCode();
        Stack<ICloudRegistrationWizardPage> NextPages { get; }
        Stack<ICloudRegistrationWizardPage> BackPages { get; }
        ICloudRegistrationWizardPage PreviousPage { get; }
        ICloudRegistrationWizardPage NextPage { get; }

        void ShowMessageBox(RegistrationErrorCodes errorCode);

        Dictionary<CloudRegistrationWizardSteps, ICloudRegistrationWizardPage> PageLookup { get; }
        ICloudRegistrationWizardPage GetPage(CloudRegistrationWizardSteps pageStep);
        void PushToNextPages(ICloudRegistrationWizardPage page);
        CloudRegistrationTypes RegistrationType { get; set; }
        void SetPageTitleAndDescription(CloudRegistrationWizardSteps pageStep, string title, string description);
        RegistrationErrorCodes ErrorCode { get; set; }
    }

    /// <summary>
    /// Each page reports its own Step. Leaving a page yields a step value, and entering one is
    /// split into BeforeEnterPage, which gets the direction and the old and new steps, and
    /// AfterEnterPage.
    /// </summary>
    public interface ICloudRegistrationWizardPage
    {
        CloudRegistrationWizardSteps Step { get; }
        CloudRegistrationWizardSteps OnLeavePage(bool moveForward);
        void BeforeEnterPage(bool moveForward, CloudRegistrationWizardSteps oldStep, CloudRegistrationWizardSteps newStep);
        void AfterEnterPage();
    }
}
