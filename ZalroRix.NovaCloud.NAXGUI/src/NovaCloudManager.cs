/*
 * Adds an optional cloud menu to a WinForms main window and hooks cloud-related callbacks into
 * shared user, mandator and data-access components. The public Configure inserts the cloud menu in
 * front of the favorites menu if it is not there yet. It then clears the submenu and hands over to
 * the private Configure, which builds a manager bound to one lazily created, process-wide service
 * locator, fills the submenu and installs delegates that point at that manager. When the control
 * is a Form, the constructor also starts a named-pipe receiver, and messages carrying a mandator
 * id and a database path start an address synchronization. Menu enabled states come from admin
 * status, a cached license check and registration states. They are computed on a background task
 * and applied back through the UI synchronization context.
 */
[assembly: System.CLSCompliant(true)]

namespace ZalroRix.NovaCloud.NAXGUI
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Services;
    using ZalroRix.NovaCloud.NAXDatabase.Enums;
    using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
    using ZalroRix.NovaCloud.NAXGUI.Commands;
    using ZalroRix.NovaCloud.NAXGUI.Extensions;
    using ZalroRix.NovaCloud.NAXGUI.Interfaces;
    using ZalroRix.PaymentComponents.PCConfig.Controls;
    using ZalroRix.PaymentComponents.PCSearch.Managers;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.Core.Extensions;
    using ZalroRix.Shared.DAL;
    using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
    using ZalroRix.Shared.GUI.Classes;

    /// <summary>
    /// NovaCloudManager.
    /// </summary>
    public class NovaCloudManager
    {
        /// <summary>
        /// Represents the the constant MenuItemCloudRegistration.
        /// </summary>
        private const string MenuItemCloudRegistration = "MenuItemCloudRegistration";

        /// <summary>
        /// Represents the the constant MenuItemCloudServiceRegistration.
        /// </summary>
        private const string MenuItemCloudServiceRegistration = "MenuItemCloudServiceRegistration";

        /// <summary>
        /// Represents the the constant MenuItemPaymentServiceSynchronization.
        /// </summary>
        private const string MenuItemPaymentServiceSynchronization = "MenuItemPaymentServiceSynchronization";

        /// <summary>
        /// Defines the _theSingletonServiceLocator.
        /// </summary>
        private static IServiceLocator _theSingletonServiceLocator;

        /// <summary>
        /// Defines the _hasLicenseKey.
        /// </summary>
        private bool? _hasLicenseKey;

        /// <summary>
        /// GetServiceLocator.
        /// </summary>
        /// <returns>IServiceLocator.</returns>
        internal static IServiceLocator GetServiceLocator()
        {
            // The locator is created on the first call and returned on every later call, so all
            // manager instances built by Configure share it.
            if (_theSingletonServiceLocator == null)
            {
                _theSingletonServiceLocator = new NovaServiceLocator("NovaServiceLocator");
            }

            return _theSingletonServiceLocator;
        }

        /// <summary>
        /// Configure.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="menuStrip">MenuStrip.</param>
        /// <param name="favoriteToolStripMenuItem">FavoriteToolStripMenuItem.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        public static void Configure(Control control, MenuStrip menuStrip, ToolStripMenuItem favoriteToolStripMenuItem, ToolStripMenuItem cloudToolStripMenuItem)
        {
            // If any argument is null or the cloud feature is disabled, nothing happens and
            // nothing is thrown, unlike the private overload, which throws on null arguments.
            if (control != null && menuStrip != null && favoriteToolStripMenuItem != null && cloudToolStripMenuItem != null && CloudFeature.IsEnabled)
            {
                // The cloud menu is inserted only when the strip does not contain it yet, so
                // repeated calls, for example after a language switch, do not add it twice. The
                // translation hook is also set only on that first insertion.
                if (menuStrip.Items.IndexOf(cloudToolStripMenuItem) < 0)
                {
                    // Inserting at the favorites index places the cloud menu directly before
                    // favorites. For example, with favorites at index 3 the cloud menu takes index
                    // 3 and favorites moves to 4.
                    var index = menuStrip.Items.IndexOf(favoriteToolStripMenuItem);
                    menuStrip.Items.Insert(index, cloudToolStripMenuItem);

                    // Lookups by the translation service are routed to the search component's
                    // translation function, which also receives the default text.
                    TranslationService.ExternalTranslation = (text, defaultTranslation) =>
                    {
                        return ZalroRix.PaymentComponents.PCSearch.Managers.Extensions.GetTranslation(text, defaultTranslation);
                    };
                }

                // This runs on every call, including when the menu already existed, so the submenu
                // is rebuilt with texts in the currently selected language.
                SetupCloudMenuItemsInSelectedLanguage(control, cloudToolStripMenuItem);
            }
        }

        /// <summary>
        /// Configure.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private static void Configure(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (cloudToolStripMenuItem == null)
            {
                throw new ArgumentNullException("cloudToolStripMenuItem");
            }

            // Each call creates a fresh manager, and the delegates below close over this newest
            // instance.
            NovaCloudManager novaCloudManager = new NovaCloudManager(control, GetServiceLocator());
            novaCloudManager.ConfigureMenuItems(control, cloudToolStripMenuItem);

            // Whenever the current mandator or user changes, the cloud sync-meta flag is
            // recalculated for the new pair through the manager's setting service.
            UserContext.Instance.SetMandatorOrUserIdChangeDelegate((currentMandatorId, userId) =>
            {
                novaCloudManager.UpdateNovaCloudSynchonizationFlag(currentMandatorId, userId);
            });

            // Reports whether the given mandator needs cloud sync metadata for the address service
            // type. A repository is opened for each query and disposed by the using block.
            UserContext.Instance.SetDetectHasAddressServiceDelegate((currentMandatorId) =>
            {
                using (var reg = novaCloudManager.ServiceLocator.Resolve<IPersistenceService>().Resolve<IReadOnlyServiceRegistrationRepository>(true, null))
                {
                    return reg.RequiresNovaCloudSyncMeta(currentMandatorId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ServiceType.Address);
                }
            });

            // This static assignment replaces whatever an earlier Configure call set, so the user
            // list asks the latest manager's user service for cloud user ids.
            UserListPanel.GetCloudUserIdsDelegate = () =>
            {
                return novaCloudManager.ServiceLocator.Resolve<IUserService>().CloudPayMakerUserIds;
            };

            // This likewise replaces the earlier delegate, so the mandator list takes its
            // translated service types per mandator from the latest manager.
            MandantListPanel.ServiceTypesByMandatorIdDelegate = () =>
            {
                return novaCloudManager.ServiceLocator.Resolve<IMandatorService>().TranslatedServiceTypesByMandatorId;
            };
        }

        /// <summary>
        /// SetupCloudMenuItemsInSelectedLanguage.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private static void SetupCloudMenuItemsInSelectedLanguage(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            if (control != null && cloudToolStripMenuItem != null)
            {
                // The old items must be removed so that ConfigureMenuItems sees an empty submenu
                // and recreates all three items. Otherwise the items would keep their old texts
                // and the click handlers of an earlier manager.
                if (cloudToolStripMenuItem.DropDownItems != null && cloudToolStripMenuItem.DropDownItems.Count > 0)
                {
                    cloudToolStripMenuItem.DropDownItems.Clear();
                }

                Configure(control, cloudToolStripMenuItem);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NovaCloudManager"/> class.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="serviceLocator">NovaServiceLocator.</param>
        private NovaCloudManager(Control control, IServiceLocator serviceLocator)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            if (serviceLocator == null)
            {
                throw new ArgumentNullException("serviceLocator");
            }

            this.Control = control;
            this.ServiceLocator = serviceLocator;

            // The data-access layer gets its mandator-deletion check before anything else in the
            // constructor can fail.
            this.PreventDeletionOfCloudMandator();

            var form = control as Form;
            // Only a Form gets the pipe receiver, because its FormClosing event is what sends the
            // stop message.
            if (form != null)
            {
                var receiver = this.ServiceLocator.Resolve<SELLAZA.CoreLib.INamedPipeMessageReceiver>();
                // If the resolved receiver is already started, neither the message handler nor the
                // closing hook is added again.
                if (!receiver.IsStarted)
                {
                    // Every received message string goes to StartAddressSynchronization, which
                    // runs all its UI work through Control.Invoke.
                    receiver.Start(this.StartAddressSynchronization);

                    var client = this.ServiceLocator.Resolve<SELLAZA.CoreLib.INamedPipeMessageSender>();
                    form.FormClosing += (object sender, FormClosingEventArgs e) =>
                    {
                        try
                        {
                            // The stop message goes through the pipe client to the receiver
                            // started above. The sleep holds the closing thread for 10 ms after
                            // sending.
                            client.Send("StopNamedPipeMessageReceiver");
                            System.Threading.Thread.Sleep(10);
                        }
                        catch
                        {
                            // Nothing to do here..
                            // The closing of the form must not be prevented!
                        }
                    };
                }
            }
        }

        /// <summary>
        /// StartAddressSynchronization.
        /// </summary>
        /// <param name="cmdArg">CmdArg.</param>
        private void StartAddressSynchronization(string cmdArg)
        {
            // A missing message, or one without the literal marker "SychronizeAddresses", gets an
            // error box and a switch back to the WINFAKTURA component. Every failure branch below
            // ends the same way.
            if (string.IsNullOrEmpty(cmdArg) || !cmdArg.Contains("SychronizeAddresses"))
            {
                this.Control.Invoke((StartAddressSynchronizationDelegate)(() =>
                {
                    MessageBox.Show(this.Control, Strings.InvalidStartAddressSynchronization, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    EventCenter.FirePCComponentSwitched("WINFAKTURA");
                }));

                return;
            }

            // The mandator id in the message must equal the current one. If parsing fails the
            // result is 0, which passes only when the current mandator id is also 0.
            var mandatorId = this.RetrieveMandatorId(cmdArg);
            if (mandatorId != UserContext.Instance.CurrentMandatorId)
            {
                this.Control.Invoke((StartAddressSynchronizationDelegate)(() =>
                {
                    MessageBox.Show(this.Control, Strings.MandatorMissmatch, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    EventCenter.FirePCComponentSwitched("WINFAKTURA");
                }));

                return;
            }

            // The path comes from the "data source=" part of the message. It must be non-empty and
            // name an existing file.
            var path = this.RetrieveDatabasePath(cmdArg);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                this.Control.Invoke((StartAddressSynchronizationDelegate)(() =>
                {
                    MessageBox.Show(this.Control, Strings.AccessDatabaseNotFound, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    EventCenter.FirePCComponentSwitched("WINFAKTURA");
                }));

                return;
            }

            // The path is published on UserContext only while the command runs. The finally block
            // resets it to empty even if the command throws.
            UserContext.Instance.CurrentAddressServiceAccessDatabasePath = path;

            try
            {
                // Invoke waits until the delegate has finished on the UI thread, so the finally
                // block clears the path only after the synchronization command has returned.
                this.Control.Invoke((StartAddressSynchronizationDelegate)(() =>
                {
                    ICommand command = new AddressServiceSynchronizationCommand(this.ServiceLocator, this.Control);
                    command.Execute();

                    EventCenter.FirePCComponentSwitched("WINFAKTURA");
                }));
            }
            finally
            {
                UserContext.Instance.CurrentAddressServiceAccessDatabasePath = string.Empty;
            }
        }

        /// <summary>
        /// UpdateNovaCloudSynchonizationFlag.
        /// </summary>
        /// <param name="currentMandatorId">CurrentMandatorId.</param>
        /// <param name="userId">UserId.</param>
        private void UpdateNovaCloudSynchonizationFlag(int currentMandatorId, int userId)
        {
            var manager = this.ServiceLocator.Resolve<INovaCloudCurrentMandatorSettingService>();
            // Runs for each mandator or user change reported through the delegate registered in
            // Configure.
            manager.UpdateRequiresNovaCloudSyncMeta(currentMandatorId, userId);
        }

        /// <summary>
        /// PreventDeletionOfCloudMandator.
        /// </summary>
        private void PreventDeletionOfCloudMandator()
        {
            // A mandator counts as still in use by the cloud when one or more service
            // registrations reference its PayMaker mandator id. The data-access layer calls this
            // check before deleting a mandator.
            ZalroRix.Shared.DAL.DalUserData.Mandator.MandatorStillBeingUsedByNovaCloudCheck =
                (payMakerMandatorId) =>
                {
                    using (var repository = this.ServiceLocator.Resolve<ZalroRix.Shared.DAL.Database.Infrastructure.Interface.IPersistenceService>().Resolve<IServiceRegistrationRepository>(true, null))
                    {
                        var entities = repository.FindByPaymakerMandatorId(payMakerMandatorId).ToList();
                        return entities != null && entities.Count > 0;
                    }
                };
        }

        /// <summary>
        /// ConfigureMenuItems.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private void ConfigureMenuItems(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            // Items and the DropDownOpening handler are created only for an empty submenu. Because
            // SetupCloudMenuItemsInSelectedLanguage clears the submenu first, this branch runs on
            // every call that comes through the public Configure.
            if (!cloudToolStripMenuItem.HasDropDownItems)
            {
                this.ConfigureNovaCloudRegistrationCommand(control, cloudToolStripMenuItem);
                this.ConfigureNovaCloudServiceRegistrationCommand(control, cloudToolStripMenuItem);
                this.ConfigurwelleTroServiceSynchronizationCommand(control, cloudToolStripMenuItem);

                // Enabled states are re-evaluated each time the submenu opens, so registrations
                // completed elsewhere show up without restarting.
                cloudToolStripMenuItem.DropDownOpening += (sender, e) =>
                {
                    this.EnableOrDisableToolStripMenuItems(sender as ToolStripMenuItem);
                };
            }

            // Sets the initial enabled states right after the items are created or found.
            this.EnableOrDisableToolStripMenuItems(cloudToolStripMenuItem);
        }

        /// <summary>
        /// EnableOrDisableToolStripMenuItems.
        /// </summary>
        /// <param name="parentToolStripMenuItem">ParentToolStripMenuItem.</param>
        private void EnableOrDisableToolStripMenuItems(ToolStripMenuItem parentToolStripMenuItem)
        {
            if (parentToolStripMenuItem != null)
            {
                // The admin check and the license lookup run on a background task, because
                // HasLicenseKey can block on an asynchronous service call.
                Task.Factory.StartNew(() =>
                {
                    return UserContext.Instance.UserIsAdmin && this.HasLicenseKey;
                }).ContinueWith(
                    t =>
                {
                    var enableMenus = t.Result;

                    var registrationMenu = this.FindMenuItem(parentToolStripMenuItem, MenuItemCloudRegistration);
                    if (registrationMenu != null)
                    {
                        // Each rule also needs admin rights and a license key. Registration stays
                        // enabled only while no service registration exists, service registration
                        // needs an accepted cloud registration, and payment sync needs a payment
                        // service registration. For example, an admin with a license, an accepted
                        // cloud registration and no service registration gets registration and
                        // service registration enabled and payment sync disabled.
                        registrationMenu.Enabled = enableMenus && !this.HasServiceRegistration;
                    }

                    var serviceRegistrationMenu = this.FindMenuItem(parentToolStripMenuItem, MenuItemCloudServiceRegistration);
                    if (serviceRegistrationMenu != null)
                    {
                        serviceRegistrationMenu.Enabled = enableMenus && this.HasCloudRegistration;
                    }

                    var paymentServiceSynchronizationMenu = this.FindMenuItem(parentToolStripMenuItem, MenuItemPaymentServiceSynchronization);
                    if (paymentServiceSynchronizationMenu != null)
                    {
                        paymentServiceSynchronizationMenu.Enabled = enableMenus && this.HasPaymentServiceRegistration;
                    }
                },
                TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// ConfigurwelleTroServiceSynchronizationCommand.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private void ConfigurwelleTroServiceSynchronizationCommand(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            var menuItem = new ToolStripMenuItem();
            menuItem.Name = MenuItemPaymentServiceSynchronization;
            menuItem.Text = Strings.MenuItemPaymentServiceSynchronization;
            // The handler captures the control passed in here, not this.Control, and builds a new
            // command on each click.
            menuItem.Click += (object sender, EventArgs e) =>
            {
                ICommand command = new PaymentServiceSynchronizationCommand(this.ServiceLocator, control);
                command.Execute();
            };

            cloudToolStripMenuItem.DropDownItems.Add(menuItem);
        }

        /// <summary>
        /// ConfigureNovaCloudRegistrationCommand.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private void ConfigureNovaCloudRegistrationCommand(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            var novaCloudRegistration = new ToolStripMenuItem();
            novaCloudRegistration.Name = MenuItemCloudRegistration;
            novaCloudRegistration.Text = Strings.MenuItemCloudRegistration;
            // After the registration command returns, only the service-registration item is
            // refreshed, and only from the registration state. The other items keep their state
            // until the submenu opens again.
            novaCloudRegistration.Click += (object sender, EventArgs e) =>
            {
                ICommand command = new NovaCloudRegistrationCommand(this.ServiceLocator, control);
                command.Execute();

                var serviceRegistrationMenu = this.FindMenuItem(cloudToolStripMenuItem, MenuItemCloudServiceRegistration);
                if (serviceRegistrationMenu != null)
                {
                    serviceRegistrationMenu.Enabled = this.HasCloudRegistration;
                }
            };

            cloudToolStripMenuItem.DropDownItems.Add(novaCloudRegistration);
        }

        /// <summary>
        /// ConfigureNovaCloudServiceRegistrationCommand.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        private void ConfigureNovaCloudServiceRegistrationCommand(Control control, ToolStripMenuItem cloudToolStripMenuItem)
        {
            var novaCloudSyncService = new ToolStripMenuItem();
            novaCloudSyncService.Name = MenuItemCloudServiceRegistration;
            novaCloudSyncService.Text = Strings.MenuItemCloudServiceRegistration;
            // A new command is built on each click and runs with this manager's locator.
            novaCloudSyncService.Click += (object sender, EventArgs e) =>
            {
                ICommand command = new NovaCloudServiceRegistrationCommand(this.ServiceLocator, control);
                command.Execute();
            };

            cloudToolStripMenuItem.DropDownItems.Add(novaCloudSyncService);
        }

        /// <summary>
        /// FindMenuItem.
        /// </summary>
        /// <param name="cloudToolStripMenuItem">CloudToolStripMenuItem.</param>
        /// <param name="menuName">MenuName.</param>
        /// <returns>ToolStripMenuItem.</returns>
        private ToolStripMenuItem FindMenuItem(ToolStripMenuItem cloudToolStripMenuItem, string menuName)
        {
            // Find with false searches only direct children. An item is returned only for exactly
            // one match, so a missing or duplicated name yields null, and every caller then skips
            // that item.
            if (cloudToolStripMenuItem != null && cloudToolStripMenuItem.HasDropDownItems && !string.IsNullOrEmpty(menuName))
            {
                var menuItems = cloudToolStripMenuItem.DropDownItems.Find(menuName, false);
                if (menuItems != null && menuItems.Length == 1)
                {
                    return menuItems[0] as ToolStripMenuItem;
                }
            }

            return null;
        }

        /// <summary>
        /// RetrieveDatabasePath.
        /// </summary>
        /// <param name="cmdArg">CmdArg.</param>
        /// <returns>DatabasePath.</returns>
        private string RetrieveDatabasePath(string cmdArg)
        {
            // The key is matched case-insensitively, but the value is cut from the original
            // string, so the path keeps its casing. The value must be followed by ';', so "x|Data
            // Source=C:\db.mdb;" gives "C:\db.mdb", while a value without a trailing ';' gives an
            // empty string.
            if (!string.IsNullOrEmpty(cmdArg) && cmdArg.ToLower().Contains("data source="))
            {
                int startIndex = cmdArg.ToLower().IndexOf("data source=") + "data source=".Length;
                string subStr = cmdArg.Substring(startIndex);

                if (subStr.Contains(";"))
                {
                    return subStr.Substring(0, subStr.IndexOf(";"));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// RetrieveMandatorId.
        /// </summary>
        /// <param name="cmdArg">CmdArg.</param>
        /// <returns>MandatorId.</returns>
        private int RetrieveMandatorId(string cmdArg)
        {
            // The id is the segment between the last two '|' characters. For
            // "SychronizeAddresses|5|Data Source=x;" the first cut leaves "SychronizeAddresses|5",
            // and the second leaves "5", which parses to 5. Fewer than two '|' characters or a
            // non-numeric segment give 0.
            if (!string.IsNullOrEmpty(cmdArg) && cmdArg.Contains("|"))
            {
                var cmdArgs = cmdArg.Substring(0, cmdArg.ToLower().LastIndexOf("|"));
                if (cmdArgs.Contains("|"))
                {
                    cmdArgs = cmdArgs.Substring(cmdArgs.ToLower().LastIndexOf("|") + 1);
                    int mandatorId = 0;
                    if (int.TryParse(cmdArgs, out mandatorId))
                    {
                        return mandatorId;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets or sets ServiceLocator.
        /// </summary>
        private IServiceLocator ServiceLocator { get; set; }

        /// <summary>
        /// Gets or sets Control.
        /// </summary>
        private Control Control { get; set; }

        /// <summary>
        /// Gets a value indicating whether HasLicenseKey.
        /// </summary>
        private bool HasLicenseKey
        {
            get
            {
                // The result is computed once per manager and cached in the nullable field. It
                // blocks on the service task's Result, and a null task, a null registration info
                // or an empty key all give false.
                if (!this._hasLicenseKey.HasValue)
                {
                    var paymakerRegistrationInfoService = this.ServiceLocator.Resolve<IPayMakerRegistrationInfoService>();
                    var licenseKey = new Func<PayMakerRegistrationInfoDto>(() =>
                    {
                        var task = paymakerRegistrationInfoService.Get();
                        return task != null ? task.Result : null;
                    })();

                    this._hasLicenseKey = licenseKey != null && !string.IsNullOrEmpty(licenseKey.LicenseKey);
                }

                return this._hasLicenseKey.Value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether HasCloudRegistration.
        /// </summary>
        private bool HasCloudRegistration
        {
            get
            {
                // Unlike the license check, this is not cached: each read resolves the service and
                // fetches the registration again. Only the Accepted state counts.
                var registration = this.ServiceLocator.Resolve<ICloudRegistration>().GetRegistration();
                return registration != null && registration.State == RegistrationStates.Accepted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether HasServiceRegistration.
        /// </summary>
        private bool HasServiceRegistration
        {
            // Each read resolves the registration service again, so the value reflects
            // registrations made since the last read.
            get { return this.ServiceLocator.Resolve<IServiceRegistration>().HasServiceRegistration; }
        }

        /// <summary>
        /// Gets a value indicating whether HasAddressServiceRegistration.
        /// </summary>
        private bool HasAddressServiceRegistration
        {
            // Read in the same way as the neighbouring properties, from the same registration
            // service on every access.
            get { return this.ServiceLocator.Resolve<IServiceRegistration>().HasAddressServiceRegistration; }
        }

        /// <summary>
        /// Gets a value indicating whether HasPaymentServiceRegistration.
        /// </summary>
        private bool HasPaymentServiceRegistration
        {
            // Drives the payment synchronization item's enabled state in
            // EnableOrDisableToolStripMenuItems.
            get { return this.ServiceLocator.Resolve<IServiceRegistration>().HasPaymentServiceRegistration; }
        }

        /// <summary>
        /// StartAddressSynchronizationDelegate.
        /// </summary>
        private delegate void StartAddressSynchronizationDelegate();
    }
}
