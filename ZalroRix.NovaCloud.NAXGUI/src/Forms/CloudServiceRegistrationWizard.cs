/*
 * Hosts a six-page registration wizard whose page order is fixed in InitializeComponent: welcome,
 * registration type, service type, registration info, finish and error. The constructor builds one
 * page object per step, records each in PageLookup and stacks them so the welcome page is on top.
 * The properties on this form pass their values to and from the wizard's buttons and the three
 * user controls. Page changes go through OnBeforePageSwitch, which lets the page being left choose
 * the target step. OnAfterPageSwitch then tells the entered page it is showing. Both handlers rely
 * on each step's integer value matching its page index.
 */
namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
    using ZalroRix.NovaCloud.NAXGUI.UserControls;
    using ZalroRix.NovaCloud.NAXGUI.WizardPages;
    using Sellaza.Welletro.MakerConnector.Service.DataContracts;
    using CristiPotlog.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class CloudServiceRegistrationWizard : Form, IServiceRegistrationWizard
    {
        /// <summary>
        /// Pages are pushed in reverse order, so the welcome page ends on top of NextPages and the
        /// error page at the bottom. Each page gets this form before InitializeComponent runs. The
        /// three control-backed properties are set only after InitializeComponent, because before
        /// it their control fields are still null.
        /// </summary>
        public CloudServiceRegistrationWizard(IServiceRegistration novaCloudServiceRegistrationService)
        {
            if (novaCloudServiceRegistrationService == null)
            {
                throw new ArgumentNullException("novaCloudServiceRegistrationService");
            }
            Service = novaCloudServiceRegistrationService;
            this.PageLookup = new Dictionary<ServiceRegistrationWizardSteps, IServiceRegistrationWizardPage>();
            this.BackPages = new Stack<IServiceRegistrationWizardPage>();
            this.NextPages = new Stack<IServiceRegistrationWizardPage>();
            PushToNextPages(new ServiceRegistrationErrorPage(Service, this));
            PushToNextPages(new ServiceRegistrationFinishPage(Service, this));
            PushToNextPages(new ServiceRegistrationRegistrationInfoPage(Service, this));
            PushToNextPages(new ServiceRegistrationServiceTypePage(Service, this));
            PushToNextPages(new ServiceRegistrationRegistrationTypePage(Service, this));
            PushToNextPages(new ServiceRegistrationWelcomePage(Service, this));
            ErrorCode = RegistrationErrorCodes.Success;

            this.InitializeComponent();
            RegistrationType = RegistrationTypes.None;
            ServiceType = ServiceType.PostFinanceCheckout;
            // The registration info control is given the service's crypto service here because the
            // control exists only after InitializeComponent.
            this.serviceRegistrationInfoControl.CryptoService = Service.CryptoService;
        }

        public Form ThisForm
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Forwards directly to the hosted wizard control, so pages can enable or disable its
        /// Cancel button through this form. NextEnabled and BackEnabled below work the same way for
        /// the Next and Back buttons.
        /// </summary>
        public bool CancelEnabled
        {
            get
            {
                return wizard.CancelEnabled;
            }
            set
            {
                wizard.CancelEnabled = value;
            }
        }

        public bool NextEnabled
        {
            get
            {
                return wizard.NextEnabled;
            }
            set
            {
                wizard.NextEnabled = value;
            }
        }

        public bool BackEnabled
        {
            get
            {
                return wizard.BackEnabled;
            }
            set
            {
                wizard.BackEnabled = value;
            }
        }

        public Stack<IServiceRegistrationWizardPage> NextPages { get; private set; }

        public Stack<IServiceRegistrationWizardPage> BackPages { get; private set; }

        public RegistrationErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// Peeks without popping, so the stack is unchanged. Returns null when the stack is empty
        /// instead of throwing.
        /// </summary>
        public IServiceRegistrationWizardPage NextPage
        {
            get
            {
                if (NextPages != null && NextPages.Count > 0)
                {
                    return NextPages.Peek();
                }
                else
                {
                    return null;
                }
            }
        }

        public Dictionary<ServiceRegistrationWizardSteps, IServiceRegistrationWizardPage> PageLookup { get; private set; }

        public IServiceRegistrationWizardPage PreviousPage
        {
            get
            {
                if (this.BackPages != null && this.BackPages.Count > 0)
                {
                    return this.BackPages.Peek();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Stored only in the registration type control, not in this form, so it reflects the
        /// user's current selection.
        /// </summary>
        public RegistrationTypes RegistrationType
        {
            get
            {
                return serviceRegistrationTypeControl.RegistrationType;
            }
            set
            {
                serviceRegistrationTypeControl.RegistrationType = value;
            }
        }

        public void EnableServiceReigstrationType(RegistrationTypes type, bool enable)
        {
            serviceRegistrationTypeControl.Enable(type, enable);
        }

        public ServiceType ServiceType
        {
            get
            {
                return serviceRegistrationServiceTypeControl.ServiceType;
            }
            set
            {
                serviceRegistrationServiceTypeControl.ServiceType = value;
            }
        }

        public ServiceRegistrationInfoDto ServiceRegistrationInfo
        {
            get
            {
                return serviceRegistrationInfoControl.ServiceRegistrationInfo;
            }
            set
            {
                serviceRegistrationInfoControl.ServiceRegistrationInfo = value;
            }
        }

        private IServiceRegistration Service { get; set; }

        /// <summary>
        /// Returns null for a step that was never pushed, so callers must handle a missing page.
        /// </summary>
        public IServiceRegistrationWizardPage GetPage(ServiceRegistrationWizardSteps pageStep)
        {
            if (this.PageLookup.ContainsKey(pageStep))
            {
                return this.PageLookup[pageStep];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A second page with the same Step replaces the earlier lookup entry, but both stay on the
        /// NextPages stack.
        /// </summary>
        public void PushToNextPages(IServiceRegistrationWizardPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            this.PageLookup[page.Step] = page;
            this.NextPages.Push(page);
        }

        /// <summary>
        /// The step's integer value is used directly as the wizard page index. With six pages, only
        /// values 0 to 5 pass the range check. Anything else throws before any page is changed.
        /// </summary>
        public void SetPageTitleAndDescription(ServiceRegistrationWizardSteps pageStep, string title, string description)
        {
            int pageStepId = (int)pageStep;
            if (title == null)
            {
                throw new ArgumentNullException("title");
            }
            if (description == null)
            {
                throw new ArgumentNullException("description");
            }
            if (pageStepId < 0 || pageStepId >= this.wizard.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageStep");
            }
            WizardPage page = this.wizard.Pages[pageStepId];
            page.Title = title;
            page.Description = description;
        }

        /// <summary>
        /// Success never shows a box. Any other code shows its translated text in a modal error
        /// dialog owned by this form.
        /// </summary>
        public void ShowMessageBox(RegistrationErrorCodes errorCode)
        {
            if (errorCode != RegistrationErrorCodes.Success)
            {
                MessageBox.Show(this, errorCode.GetTranslation(), TextCodes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Converts the selected page's index back into a step.
        /// </summary>
        private ServiceRegistrationWizardSteps CurrentStep
        {
            get
            {
                return this.wizard.Pages.IndexOf(this.wizard.SelectedPage).ToWizardStep();
            }
        }

        /// <summary>
        /// Calls AfterEnterPage only when the step actually changes, so a switch that stays on the
        /// same page does not run the enter logic again.
        /// </summary>
        private void OnAfterPageSwitch(object sender, Wizard.AfterSwitchPagesEventArgs e)
        {
            ServiceRegistrationWizardSteps newStep = e.NewIndex.ToWizardStep();
            ServiceRegistrationWizardSteps oldStep = e.OldIndex.ToWizardStep();
            if (newStep != oldStep)
            {
                this.GetPage(newStep).AfterEnterPage();
            }
        }

        private void OnBeforePageSwitch(object sender, Wizard.BeforeSwitchPagesEventArgs e)
        {
            // Direction is inferred from the indices. For example, going from index 1 to 2 gives
            // isNext true, and going from 3 to 2 gives false.
            bool isNext = e.NewIndex > e.OldIndex;

            ServiceRegistrationWizardSteps oldStep = e.OldIndex.ToWizardStep();
            IServiceRegistrationWizardPage oldPage = this.GetPage(oldStep);
            if (oldPage != null)
            {
                // The old page decides where to go. Returning its own step keeps the wizard on
                // that page. The target page is prepared with BeforeEnterPage before the switch
                // happens.
                ServiceRegistrationWizardSteps newStep = oldPage.OnLeavePage(isNext);
                if (newStep != oldStep)
                {
                    if (newStep != ServiceRegistrationWizardSteps.CloseWizard)
                    {
                        e.NewIndex = (int)newStep;
                        this.GetPage(newStep).BeforeEnterPage(isNext, oldStep, newStep);
                    }
                    else
                    {
                        // CloseWizard is not an index itself, so it is mapped to wherever the
                        // error page sits in the page list.
                        e.NewIndex = this.wizard.Pages.IndexOf(this.errorPage);
                    }
                }
                else
                {
                    // Resets the target to the current index, which cancels the move the wizard
                    // asked for.
                    e.NewIndex = (int)newStep;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order passed to Pages.AddRange sets each page's index. The step-to-index casts in
        /// SetPageTitleAndDescription and OnBeforePageSwitch depend on this order.
        /// </summary>
        private void InitializeComponent()
        {
            ZalroRix.NovaCloud.NAXBusinessLogic.Model.ServiceRegistrationInfoDto serviceRegistrationInfoDto1 = new ZalroRix.NovaCloud.NAXBusinessLogic.Model.ServiceRegistrationInfoDto();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CloudServiceRegistrationWizard));
            this.wizard = new CristiPotlog.Controls.Wizard();
            this.registrationInfoPage = new CristiPotlog.Controls.WizardPage();
            this.serviceRegistrationInfoControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.ServiceRegistrationInfoControl();
            this.finishPage = new CristiPotlog.Controls.WizardPage();
            this.errorPage = new CristiPotlog.Controls.WizardPage();
            this.serviceTypePage = new CristiPotlog.Controls.WizardPage();
            this.serviceRegistrationServiceTypeControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.ServiceRegistrationServiceTypeControl();
            this.registrationTypePage = new CristiPotlog.Controls.WizardPage();
            this.serviceRegistrationTypeControl = new ZalroRix.NovaCloud.NAXGUI.UserControls.ServiceRegistrationTypeControl();
            this.welcomePage = new CristiPotlog.Controls.WizardPage();
            this.wizard.SuspendLayout();
            this.registrationInfoPage.SuspendLayout();
            this.serviceTypePage.SuspendLayout();
            this.registrationTypePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.welcomePage);
            this.wizard.Controls.Add(this.registrationTypePage);
            this.wizard.Controls.Add(this.serviceTypePage);
            this.wizard.Controls.Add(this.registrationInfoPage);
            this.wizard.Controls.Add(this.finishPage);
            this.wizard.Controls.Add(this.errorPage);
            resources.ApplyResources(this.wizard, "wizard");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new CristiPotlog.Controls.WizardPage[] {
            this.welcomePage,
            this.registrationTypePage,
            this.serviceTypePage,
            this.registrationInfoPage,
            this.finishPage,
            this.errorPage});
            this.wizard.UserForcedNextPageIndex = -1;
            this.wizard.BeforeSwitchPages += new CristiPotlog.Controls.Wizard.BeforeSwitchPagesEventHandler(this.OnBeforePageSwitch);
            this.wizard.AfterSwitchPages += new CristiPotlog.Controls.Wizard.AfterSwitchPagesEventHandler(this.OnAfterPageSwitch);
            // 
            // registrationInfoPage
            // 
            this.registrationInfoPage.Controls.Add(this.serviceRegistrationInfoControl);
            this.registrationInfoPage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.registrationInfoPage_Description;
            resources.ApplyResources(this.registrationInfoPage, "registrationInfoPage");
            this.registrationInfoPage.Name = "registrationInfoPage";
            this.registrationInfoPage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.registrationInfoPage_Title;
            // 
            // serviceRegistrationInfoControl
            // 
            resources.ApplyResources(this.serviceRegistrationInfoControl, "serviceRegistrationInfoControl");
            this.serviceRegistrationInfoControl.Name = "serviceRegistrationInfoControl";
            serviceRegistrationInfoDto1.NovaMandatorName = "";
            serviceRegistrationInfoDto1.NovaUserName = "";
            serviceRegistrationInfoDto1.NovaUserNameByPayMakerMandatorName = ((System.Collections.Generic.Dictionary<string, string>)(resources.GetObject("serviceRegistrationInfoDto1.NovaUserNameByPayMakerMandatorName")));
            serviceRegistrationInfoDto1.NovaUserNameIsReadOnly = false;
            serviceRegistrationInfoDto1.Password = "";
            serviceRegistrationInfoDto1.PayMakerMandators = ((System.Collections.Generic.List<string>)(resources.GetObject("serviceRegistrationInfoDto1.PayMakerMandators")));
            serviceRegistrationInfoDto1.RepeatPassword = "";
            serviceRegistrationInfoDto1.SelectedPayMakerMandator = "";
            serviceRegistrationInfoDto1.ServiceRegistrationByPayMakerMandatorName = ((System.Collections.Generic.Dictionary<string, ZalroRix.NovaCloud.NAXDatabase.Entities.ServiceRegistration>)(resources.GetObject("serviceRegistrationInfoDto1.ServiceRegistrationByPayMakerMandatorName")));
            this.serviceRegistrationInfoControl.ServiceRegistrationInfo = serviceRegistrationInfoDto1;
            // 
            // finishPage
            // 
            this.finishPage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.finishPage_Description;
            resources.ApplyResources(this.finishPage, "finishPage");
            this.finishPage.Name = "finishPage";
            this.finishPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            this.finishPage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.finishPage_Title;
            // 
            // errorPage
            // 
            this.errorPage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.errorPage_Description;
            resources.ApplyResources(this.errorPage, "errorPage");
            this.errorPage.Name = "errorPage";
            this.errorPage.Style = CristiPotlog.Controls.WizardPageStyle.Finish;
            this.errorPage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.errorPage_Title;
            // 
            // serviceTypePage
            // 
            this.serviceTypePage.Controls.Add(this.serviceRegistrationServiceTypeControl);
            this.serviceTypePage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.serviceTypePage_Description;
            resources.ApplyResources(this.serviceTypePage, "serviceTypePage");
            this.serviceTypePage.Name = "serviceTypePage";
            this.serviceTypePage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.serviceTypePage_Title;
            // 
            // serviceRegistrationServiceTypeControl
            // 
            resources.ApplyResources(this.serviceRegistrationServiceTypeControl, "serviceRegistrationServiceTypeControl");
            this.serviceRegistrationServiceTypeControl.Name = "serviceRegistrationServiceTypeControl";
            this.serviceRegistrationServiceTypeControl.ReadOnly = false;
            this.serviceRegistrationServiceTypeControl.ServiceType = Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType.PostFinanceCheckout;
            // 
            // registrationTypePage
            // 
            this.registrationTypePage.Controls.Add(this.serviceRegistrationTypeControl);
            this.registrationTypePage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.registrationTypePage_Description;
            resources.ApplyResources(this.registrationTypePage, "registrationTypePage");
            this.registrationTypePage.Name = "registrationTypePage";
            this.registrationTypePage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.registrationTypePage_Title;
            // 
            // serviceRegistrationTypeControl
            // 
            resources.ApplyResources(this.serviceRegistrationTypeControl, "serviceRegistrationTypeControl");
            this.serviceRegistrationTypeControl.Name = "serviceRegistrationTypeControl";
            this.serviceRegistrationTypeControl.ReadOnly = false;
            this.serviceRegistrationTypeControl.RegistrationType = ZalroRix.NovaCloud.NAXBusinessLogic.Enums.RegistrationTypes.None;
            // 
            // welcomePage
            // 
            this.welcomePage.Description = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.WelcomeDescription;
            resources.ApplyResources(this.welcomePage, "welcomePage");
            this.welcomePage.Name = "welcomePage";
            this.welcomePage.Style = CristiPotlog.Controls.WizardPageStyle.Welcome;
            this.welcomePage.Title = global::ZalroRix.NovaCloud.NAXGUI.Forms.CloudServiceRegistrationWizardResource.WelcomeTitle;
            // 
            // CloudServiceRegistrationWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloudServiceRegistrationWizard";
            this.wizard.ResumeLayout(false);
            this.registrationInfoPage.ResumeLayout(false);
            this.registrationInfoPage.PerformLayout();
            this.serviceTypePage.ResumeLayout(false);
            this.serviceTypePage.PerformLayout();
            this.registrationTypePage.ResumeLayout(false);
            this.registrationTypePage.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer-created controls. The wizard's page list and the three user controls back the
        /// public properties above.
        /// </summary>
        private Wizard wizard;
        private WizardPage errorPage;
        private WizardPage finishPage;
        private WizardPage registrationInfoPage;
        private WizardPage serviceTypePage;
        private WizardPage registrationTypePage;
        private WizardPage welcomePage;
        private ServiceRegistrationInfoControl serviceRegistrationInfoControl;
        private ServiceRegistrationServiceTypeControl serviceRegistrationServiceTypeControl;
        private ServiceRegistrationTypeControl serviceRegistrationTypeControl;
    }
}
