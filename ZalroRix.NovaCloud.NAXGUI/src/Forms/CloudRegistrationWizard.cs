using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXGUI.UserControls;
using ZalroRix.NovaCloud.NAXGUI.WizardPages;
using CristiPotlog.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    /// <summary>
    /// This form hosts the wizard and stores the data chosen per registration type. Page handlers
    /// use it to move between pages and to read or write page input.
    /// </summary>
    public class CloudRegistrationWizard : Form, ICloudRegistrationWizard
    {

        #region private variables

        private string _webShopEmailAddress;
        private ContactInfoDto _contactInfo;
        private RegistrationInfoDto _registrationInfo;
        private CloudRegistrationTypes _registrationType;

        #endregion

        #region Constructor

        public CloudRegistrationWizard(ICloudRegistration registrationService)
        {
            // The check runs before anything is built, so no page handlers are created for a null
            // service.
            if (registrationService == null)
            {
                throw new ArgumentNullException("registrationService");
            }

            RegistrationService = registrationService;

            PageLookup = new Dictionary<CloudRegistrationWizardSteps, ICloudRegistrationWizardPage>();

            BackPages = new Stack<ICloudRegistrationWizardPage>();
            NextPages = new Stack<ICloudRegistrationWizardPage>();
            // Pages go onto a stack, so the last one pushed is on top. The welcome handler is
            // pushed after the registration type handler, which makes it the first one NextPage
            // returns. Each push also registers the handler in PageLookup under its Step.
            PushToNextPages(new CloudRegistrationRegistrationTypePage(RegistrationService, this));
            PushToNextPages(new CloudRegistrationWelcomePage(RegistrationService, this));

            // The wizard starts with no error recorded.
            ErrorCode = RegistrationErrorCodes.None;

            InitializeComponent();

            // registrationInfoControl is only created inside InitializeComponent, so this
            // assignment must come after that call.
            registrationInfoControl.CryptoService = RegistrationService.CryptoService;
        }
        #endregion

        #region Public Properties and Methods

        /// <summary>
        /// Gets this form as a <see cref="Form"/>
        /// </summary>
        public Form ThisForm
        {
            get
            {
                return this;
            }
        }

        private string WebShopEmailAddress
        {
            get
            {
                return _webShopEmailAddress;
            }
        }

        private ContactInfoDto ContactInfo
        {
            get
            {
                return _contactInfo;
            }
        }

        private RegistrationInfoDto RegistrationInfo
        {
            get
            {
                return _registrationInfo;
            }
        }

        private CloudRegistrationWizardSteps CurrentStep
        {
            get
            {
                // The step is derived from the selected page's position in wizard.Pages. The order
                // given to Pages.AddRange in InitializeComponent therefore has to match the order
                // of CloudRegistrationWizardSteps. Reordering the designer pages would silently
                // map pages to the wrong handlers.
                return wizard.Pages.IndexOf(wizard.SelectedPage).ToStep();
            }
        }

        private ICloudRegistration RegistrationService { get; set; }

        /// <summary>
        /// Sets the web shop email address
        /// </summary>
        public void SetWebShopEmailAddress(string webShopEmailAddress, bool overwrite = false, bool updateUI = false)
        {
            updateUI = updateUI || WebShopEmailAddress == null;

            // An existing value is kept unless overwrite is true. With overwrite, passing null
            // clears the stored value.
            if (WebShopEmailAddress == null || overwrite)
            {
                _webShopEmailAddress = webShopEmailAddress;
            }

            // The description is only set when an address is stored after the assignment.
            if (updateUI && WebShopEmailAddress != null)
            {
                // RegistrationTokenRequestInfo contains a {0} placeholder, which receives the
                // stored address.
                registrationCodeRequestPage.Description = string.Format(CloudRegistrationWizardResource.RegistrationTokenRequestInfo, WebShopEmailAddress);
            }
        }

        /// <summary>
        /// Sets the contact information and can optionally ovewrite existing data and update the UI.
        /// </summary>
        /// <param name="contactInfo">Contact information</param>
        /// <param name="overwrite">Indicates whether the data should be overwritten</param>
        /// <param name="updateUI">Indicates whether the user interface should be updated</param>
        public void SetContactInfo(ContactInfoDto contactInfo, bool overwrite = false, bool updateUI = false)
        {
            updateUI = updateUI || ContactInfo == null;

            if (ContactInfo == null || overwrite)
            {
                _contactInfo = contactInfo;
            }

            // The control is only set when contact data is stored after the assignment.
            if (updateUI && ContactInfo != null)
            {
                contactControl.ContactInfo = ContactInfo;
            }
        }

        /// <summary>
        /// Sets the registration information and can optionally ovewrite existing data and update the UI.
        /// </summary>
        /// <param name="registrationInfo">Registration information</param>
        /// <param name="overwrite">Indicates whether the data should be overwritten</param>
        /// <param name="updateUI">Indicates whether the user interface should be updated</param>
        public void SetRegistrationInfo(RegistrationInfoDto registrationInfo, bool overwrite = false, bool updateUI = false)
        {
            updateUI = updateUI || RegistrationInfo == null;

            if (RegistrationInfo == null || overwrite)
            {
                _registrationInfo = registrationInfo;
            }

            // The control is only set when registration data is stored after the assignment.
            if (updateUI && RegistrationInfo != null)
            {
                registrationInfoControl.RegistrationInfo = RegistrationInfo;
            }
        }

        /// <summary>
        /// Gets the contact information entered by the user.
        /// </summary>
        /// <returns>Contact information</returns>
        public ContactInfoDto GetPageContactInfo()
        {
            return contactControl.ContactInfo;
        }

        /// <summary>
        /// Gets the registration information entered by the user.
        /// </summary>
        /// <returns>Registration information</returns>
        public RegistrationInfoDto GetPageRegistrationInfo()
        {
            return registrationInfoControl.RegistrationInfo;
        }

        /// <summary>
        /// Gets the registration type entered by the user.
        /// </summary>
        /// <returns>Registation type</returns>
        public CloudRegistrationTypes GetPageRegistrationType()
        {
            return registrationTypeControl.RegistrationType;
        }

        /// <summary>
        /// Gets the registration code entered by the user.
        /// </summary>
        /// <returns>Registration code</returns>
        public string GetPageRegistrationCode()
        {
            return registrationCodeControl.RegistrationCode;
        }

        /// <summary>
        /// Shows a message box if the supplied errorCode is not <see cref="RegistrationErrorCodes.None"/>
        /// </summary>
        /// <param name="errorCode">Code identifying an error</param>
        public void ShowMessageBox(RegistrationErrorCodes errorCode)
        {
            // None means no error, so nothing is shown. Every other code is shown as its
            // translated text in a modal error box owned by this form.
            if (errorCode != RegistrationErrorCodes.None)
            {
                MessageBox.Show(this, errorCode.GetTranslation(), TextCodes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether or not the wizards cancel button is enabled.
        /// </summary>
        public bool CancelEnabled
        {
            get { return wizard.CancelEnabled; }
            set { wizard.CancelEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether or not the wizards next button is enabled.
        /// </summary>
        public bool NextEnabled
        {
            get { return wizard.NextEnabled; }
            set { wizard.NextEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether or not the wizards back button is enabled.
        /// </summary>
        public bool BackEnabled
        {
            get { return wizard.BackEnabled; }
            set { wizard.BackEnabled = value; }
        }

        public ICloudRegistrationWizardPage PreviousPage
        {
            get
            {
                // Returns null when the back stack is empty instead of letting Peek throw.
                if (BackPages != null && BackPages.Count > 0)
                {
                    return BackPages.Peek();
                }

                return null;
            }
        }

        public ICloudRegistrationWizardPage NextPage
        {
            get
            {
                // Returns null when the next stack is empty instead of letting Peek throw.
                if (NextPages != null && NextPages.Count > 0)
                {
                    return NextPages.Peek();
                }

                return null;
            }
        }

        public CloudRegistrationTypes RegistrationType
        {
            get { return _registrationType; }
            set
            {
                // Work is done only on a real change, so setting the current type again keeps the
                // stored data.
                if (value != RegistrationType)
                {
                    _registrationType = value;
                    // Contact, registration and web shop data belong to one registration type.
                    // These fields are cleared so values from the previous type are not reused,
                    // and the next Set call stores new values without needing overwrite.
                    _contactInfo = null;
                    _registrationInfo = null;
                    _webShopEmailAddress = null;
                    registrationTypeControl.RegistrationType = RegistrationType;
                    // Every type except New makes the three input controls read only.
                    var readOnly = RegistrationType != CloudRegistrationTypes.New;
                    contactControl.ReadOnly = readOnly;
                    registrationInfoControl.ReadOnly = readOnly;
                    registrationTypeControl.ReadOnly = readOnly;
                }
            }
        }

        public Stack<ICloudRegistrationWizardPage> NextPages { get; private set; }

        /// <summary>
        /// Gets the pages on the back stack
        /// </summary>
        public Stack<ICloudRegistrationWizardPage> BackPages { get; private set; }

        /// <summary>
        /// Dictionary linking each <see cref="CloudRegistrationWizardSteps"/> to an <see cref="ICloudRegistrationWizardPage"/>.
        /// </summary>
        public Dictionary<CloudRegistrationWizardSteps, ICloudRegistrationWizardPage> PageLookup { get; private set; }

        /// <summary>
        /// Gets an <see cref="ICloudRegistrationWizardPage"/> from <see cref="PageLookup"/>
        /// associated with the supplied key (<see cref="CloudRegistrationWizardSteps"/>)
        /// </summary>
        /// <param name="pageStep">The key to the <see cref="ICloudRegistrationWizardPage"/> to return</param>
        /// <returns>The <see cref="ICloudRegistrationWizardPage"/> if the key exists within <see cref="PageLookup"/> otherwise <c>null</c></returns>
        public ICloudRegistrationWizardPage GetPage(CloudRegistrationWizardSteps pageStep)
        {
            // Returns null for a step with no handler instead of throwing KeyNotFoundException.
            if (PageLookup.ContainsKey(pageStep))
                return PageLookup[pageStep];

            return null;
        }

        /// <summary>
        /// Pushes the provided <see cref="ICloudRegistrationWizardPage"/> onto the next stack.
        /// </summary>
        /// <param name="page">The <see cref="ICloudRegistrationWizardPage"/> to push onto the stack</param>
        public void PushToNextPages(ICloudRegistrationWizardPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // A handler registered for a step that is already present replaces the old one in
            // PageLookup. The old handler stays on NextPages.
            PageLookup[page.Step] = page;
            NextPages.Push(page);
        }

        /// <summary>
        /// Sets the title and description of the page defined by its <see cref="CloudRegistrationWizardSteps"/>
        /// </summary>
        /// <remarks>
        /// Trying to set a null title or description throws an argument null exception,
        /// a pageStep outside the wizard's pages throws an argument out of range exception.
        /// </remarks>
        /// <param name="pageStep">The page step</param>
        /// <param name="title">The title</param>
        /// <param name="description">The description</param>
        public void SetPageTitleAndDescription(CloudRegistrationWizardSteps pageStep, string title, string description)
        {
            // The enum value is used directly as the page index. This relies on the same rule as
            // CurrentStep: page order must match the steps.
            var pageIndex = (int)pageStep;

            if (title == null)
            {
                throw new ArgumentNullException("title");
            }

            if (description == null)
            {
                throw new ArgumentNullException("description");
            }

            // This check runs only after both strings are validated. A null title is reported even
            // when the step is also out of range.
            if (pageIndex < 0 || pageIndex >= wizard.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageStep");
            }

            var page = wizard.Pages[pageIndex];
            page.Title = title;
            page.Description = description;
        }

        /// <summary>
        /// Gets or sets the <see cref="RegistrationErrorCodes"/> value
        /// </summary>
        public RegistrationErrorCodes ErrorCode { get; set; }

        #endregion

        #region Events
        /// <summary>
        /// Triggers after the selected page on the wizard has changed
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">Range of change in pages that has already occurred</param>
        /// <remarks>
        /// The aim of this call-back is to see if the page has been changed and makes a call to the page if the page has changed
        /// </remarks>
        private void OnAfterPageSwitch(object sender, CristiPotlog.Controls.Wizard.AfterSwitchPagesEventArgs e)
        {
            var newPage = e.NewIndex.ToStep();
            var oldPage = e.OldIndex.ToStep();

            // No AfterEnterPage call is made when the index is unchanged. The handler of a newly
            // entered page must be in PageLookup, because its result is used unchecked.
            if (newPage != oldPage)
            {
                var newPageHandler = GetPage(newPage);

                newPageHandler.AfterEnterPage();
            }
        }

        /// <summary>
        /// Triggers before the selected page on the wizard has changed
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">Range of change in pages about to occur</param>
        /// <remarks>
        /// The aim of this call-back is to monitor the change between selected pages
        /// <list type="number">
        /// <item>This call-back intercepts the event that triggers before a page change</item>
        /// <item>The call back determines whether the new page index is greater than the old one</item>
        /// <item>The old step is taken from the old page index</item>
        /// <item>The handler of the old step is looked up in <see cref="PageLookup"/></item>
        /// <item>The next step is determined by calling <see cref="ICloudRegistrationWizardPage.OnLeavePage"/> on the handler</item>
        /// <item>If the next step is the current step, the wizard stays on it; otherwise the next page is prepared, or the wizard goes to the closing page</item>
        /// </list>
        /// </remarks>
        private void OnBeforePageSwitch(object sender, CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventArgs e)
        {
            //Go forward
            var isNext = e.NewIndex > e.OldIndex;
            var oldPageIndex = e.OldIndex.ToStep();
            var previousCodeRegistrationWizardPage = GetPage(oldPageIndex);

            // For a page with no registered handler, the switch goes ahead with the index the
            // wizard chose.
            if (previousCodeRegistrationWizardPage != null)
            {
                //Get the step following this current step
                var nextStep = previousCodeRegistrationWizardPage.OnLeavePage(isNext);

                // When the leaving handler returns its own step, the wizard stays on the current
                // page. BeforeEnterPage is not called for it, so the page is not prepared again.
                if (nextStep == oldPageIndex)
                {
                    e.NewIndex = (int)nextStep;
                }
                else if (nextStep != CloudRegistrationWizardSteps.None)
                {
                    e.NewIndex = (int)nextStep;
                    var nextCodeRegistrationWizardPage = this.GetPage(nextStep);
                    nextCodeRegistrationWizardPage.BeforeEnterPage(isNext, oldPageIndex, nextStep);
                }
                else
                {
                    //Close
                    e.NewIndex = (int)CloudRegistrationWizardSteps.Close;
                }
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent and can be null here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::ZalroRix.NovaCloud.NAXBusinessLogic.Model.ContactInfoDto contactInfoDto1 = new global::ZalroRix.NovaCloud.NAXBusinessLogic.Model.ContactInfoDto();
            global::ZalroRix.NovaCloud.NAXBusinessLogic.Model.RegistrationInfoDto registrationInfoDto1 = new global::ZalroRix.NovaCloud.NAXBusinessLogic.Model.RegistrationInfoDto();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudRegistrationWizard));
            this.wizard = new global::CristiPotlog.Controls.Wizard();
            this.welcomePage = new global::CristiPotlog.Controls.WizardPage();
            this.errorPage = new global::CristiPotlog.Controls.WizardPage();
            this.contactInfoPage = new global::CristiPotlog.Controls.WizardPage();
            this.contactControl = new global::ZalroRix.NovaCloud.NAXGUI.UserControls.ContactControl();
            this.payMakerInfoPage = new global::CristiPotlog.Controls.WizardPage();
            this.registrationInfoControl = new global::ZalroRix.NovaCloud.NAXGUI.UserControls.RegistrationInfoControl();
            this.registrationCodePage = new global::CristiPotlog.Controls.WizardPage();
            this.registrationCodeControl = new global::ZalroRix.NovaCloud.NAXGUI.UserControls.RegistrationCodeControl();
            this.registrationTypePage = new global::CristiPotlog.Controls.WizardPage();
            this.registrationTypeControl = new global::ZalroRix.NovaCloud.NAXGUI.UserControls.RegistrationTypeControl();
            this.finishPage = new global::CristiPotlog.Controls.WizardPage();
            this.deregistrationPage = new global::CristiPotlog.Controls.WizardPage();
            this.registrationCodeRequestPage = new global::CristiPotlog.Controls.WizardPage();
            this.wizard.SuspendLayout();
            this.contactInfoPage.SuspendLayout();
            this.payMakerInfoPage.SuspendLayout();
            this.registrationCodePage.SuspendLayout();
            this.registrationTypePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.registrationTypePage);
            this.wizard.Controls.Add(this.welcomePage);
            this.wizard.Controls.Add(this.errorPage);
            this.wizard.Controls.Add(this.contactInfoPage);
            this.wizard.Controls.Add(this.payMakerInfoPage);
            this.wizard.Controls.Add(this.registrationCodePage);
            this.wizard.Controls.Add(this.finishPage);
            this.wizard.Controls.Add(this.deregistrationPage);
            this.wizard.Controls.Add(this.registrationCodeRequestPage);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new global::CristiPotlog.Controls.WizardPage[] {
            this.welcomePage,
            this.registrationTypePage,
            this.registrationCodeRequestPage,
            this.registrationCodePage,
            this.payMakerInfoPage,
            this.contactInfoPage,
            this.deregistrationPage,
            this.finishPage,
            this.errorPage});
            this.wizard.UserForcedNextPageIndex = -1;
            this.wizard.BeforeSwitchPages += new CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventHandler(OnBeforePageSwitch);
            this.wizard.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(OnAfterPageSwitch);
            // 
            // welcomePage
            // 
            this.welcomePage.Description = CloudRegistrationWizardResource.WelcomeDescription;
            resources.ApplyResources(this.welcomePage, "welcomePage");
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.Style = CristiPotlog.Controls.WizardPageStyle.Interior;
            this.welcomePage.Title = CloudRegistrationWizardResource.WelcomeTitle;
            // 
            // errorPage
            // 
            resources.ApplyResources(this.errorPage, "errorPage");
            this.errorPage.Name = "errorPage";
            this.errorPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            // 
            // contactInfoPage
            // 
            this.contactInfoPage.Controls.Add(this.contactControl);
            resources.ApplyResources(this.contactInfoPage, "contactInfoPage");
            this.contactInfoPage.Name = "contactInfoPage";
            // 
            // contactControl
            // 
            contactInfoDto1.City = "";
            contactInfoDto1.CompanyName = "";
            contactInfoDto1.Country = "";
            contactInfoDto1.Email = "";
            contactInfoDto1.FirstName = "";
            contactInfoDto1.HouseNumber = "";
            contactInfoDto1.LastName = "";
            contactInfoDto1.Phone = "";
            contactInfoDto1.PostalCode = "";
            contactInfoDto1.Street = "";
            this.contactControl.ContactInfo = contactInfoDto1;
            resources.ApplyResources(this.contactControl, "contactControl");
            this.contactControl.Name = "contactControl";
            this.contactControl.ReadOnly = false;
            // 
            // payMakerInfoPage
            // 
            this.payMakerInfoPage.Controls.Add(this.registrationInfoControl);
            resources.ApplyResources(this.payMakerInfoPage, "payMakerInfoPage");
            this.payMakerInfoPage.Name = "payMakerInfoPage";
            // 
            // registrationInfoControl
            // 
            resources.ApplyResources(this.registrationInfoControl, "registrationInfoControl");
            this.registrationInfoControl.Name = "registrationInfoControl";
            this.registrationInfoControl.ReadOnly = false;
            registrationInfoDto1.Id = new System.Guid("00000000-0000-0000-0000-000000000000");
            registrationInfoDto1.InstallationName = "";
            registrationInfoDto1.LicenseKey = "";
            registrationInfoDto1.Password = "";
            registrationInfoDto1.RegistrationCode = "";
            registrationInfoDto1.RepeatPassword = "";
            this.registrationInfoControl.RegistrationInfo = registrationInfoDto1;
            // 
            // registrationCodePage
            // 
            this.registrationCodePage.Controls.Add(this.registrationCodeControl);
            resources.ApplyResources(this.registrationCodePage, "registrationCodePage");
            this.registrationCodePage.Name = "registrationCodePage";
            resources.ApplyResources(this.registrationCodeControl, "registrationCodeControl");
            this.registrationCodeControl.Name = "registrationCodeControl";
            this.registrationCodeControl.RegistrationCode = "";
            // 
            // registrationTypePage
            // 
            this.registrationTypePage.Controls.Add(this.registrationTypeControl);
            resources.ApplyResources(this.registrationTypePage, "registrationTypePage");
            this.registrationTypePage.Name = "registrationTypePage";
            resources.ApplyResources(this.registrationTypeControl, "registrationTypeControl");
            this.registrationTypeControl.Name = "registrationTypeControl";
            this.registrationTypeControl.ReadOnly = false;
            this.registrationTypeControl.RegistrationType = global::ZalroRix.NovaCloud.NAXBusinessLogic.Enums.CloudRegistrationTypes.New;
            // 
            // finishPage
            // 
            this.finishPage.Description = CloudRegistrationWizardResource.finishPage_Description;
            resources.ApplyResources(this.finishPage, "finishPage");
            this.finishPage.Name = "finishPage";
            this.finishPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            this.finishPage.Title = CloudRegistrationWizardResource.finishPage_Title;
            // 
            // deregistrationPage
            // 
            resources.ApplyResources(this.deregistrationPage, "deregistrationPage");
            this.deregistrationPage.Name = "deregistrationPage";
            this.deregistrationPage.Style = CristiPotlog.Controls.WizardPageStyle.Interior;
            // 
            // registrationCodeRequestPage
            // 
            this.registrationCodeRequestPage.Description = CloudRegistrationWizardResource.registrationCodeRequestPage_Description;
            resources.ApplyResources(this.registrationCodeRequestPage, "registrationCodeRequestPage");
            this.registrationCodeRequestPage.Name = "registrationCodeRequestPage";
            this.registrationCodeRequestPage.Style = CristiPotlog.Controls.WizardPageStyle.Interior;
            this.registrationCodeRequestPage.Title = CloudRegistrationWizardResource.registrationCodeRequestPage_Title;
            // 
            // CloudRegistrationWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudRegistrationWizard";
            this.wizard.ResumeLayout(false);
            this.contactInfoPage.ResumeLayout(false);
            this.payMakerInfoPage.ResumeLayout(false);
            this.registrationCodePage.ResumeLayout(false);
            this.registrationTypePage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        private System.ComponentModel.IContainer components;
        private CristiPotlog.Controls.Wizard wizard;
        private CristiPotlog.Controls.WizardPage welcomePage;
        private CristiPotlog.Controls.WizardPage registrationCodeRequestPage;
        private CristiPotlog.Controls.WizardPage finishPage;
        private CristiPotlog.Controls.WizardPage payMakerInfoPage;
        private CristiPotlog.Controls.WizardPage contactInfoPage;
        private ContactControl contactControl;
        private RegistrationInfoControl registrationInfoControl;
        private RegistrationTypeControl registrationTypeControl;
        private WizardPage errorPage;
        private WizardPage registrationTypePage;
        private WizardPage registrationCodePage;
        private RegistrationCodeControl registrationCodeControl;
        private WizardPage deregistrationPage;
    }
}
