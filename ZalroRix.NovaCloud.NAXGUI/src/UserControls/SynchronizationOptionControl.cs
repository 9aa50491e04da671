/*
 * Maps four radio buttons in one group box to the four SynchronizationOptions values. The
 * constructor replaces the buttons' texts with each value's GetTranslation result. The property
 * converts between the checked button and the enum in both directions.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    public class SynchronizationOptionControl : UserControl
    {
        #region Fields

        private IContainer components;
        private GroupBox groupMergeOptions;
        private RadioButton radioButtonAll;
        private RadioButton radioButtonChangesOnly;
        private RadioButton radioButtonRemoteChangesOnlyLocalAllData;
        private RadioButton radioButtonRemoteAllDataLocalChangesOnly;

        #endregion

        #region Constructor

        public SynchronizationOptionControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the translated texts override the texts applied
            // from resources.
            radioButtonRemoteAllDataLocalChangesOnly.Text = SynchronizationOptions.RemoteAllDataLocalChangesOnly.GetTranslation();
            radioButtonRemoteChangesOnlyLocalAllData.Text = SynchronizationOptions.RemoteChangesOnlyLocalAllData.GetTranslation();
            radioButtonAll.Text = SynchronizationOptions.RemoteAllDataLocalAllData.GetTranslation();
            radioButtonChangesOnly.Text = SynchronizationOptions.RemoteChangesOnlyLocalChangesOnly.GetTranslation();
        }

        #endregion

        #region Public Properties

        public SynchronizationOptions SynchronizationOption
        {
            // Tests three buttons in order. If none of them is checked, including when no button
            // at all is checked, the result is RemoteChangesOnlyLocalChangesOnly.
            get
            {
                if (radioButtonRemoteAllDataLocalChangesOnly.Checked)
                {
                    return SynchronizationOptions.RemoteAllDataLocalChangesOnly;
                }
                else if (radioButtonRemoteChangesOnlyLocalAllData.Checked)
                {
                    return SynchronizationOptions.RemoteChangesOnlyLocalAllData;
                }
                else if (radioButtonAll.Checked)
                {
                    return SynchronizationOptions.RemoteAllDataLocalAllData;
                }

                return SynchronizationOptions.RemoteChangesOnlyLocalChangesOnly;
            }
            set
            {
                // Only the button for the given value is checked, and the other buttons in the
                // same group box are unchecked automatically. Any value not listed, including
                // RemoteChangesOnlyLocalChangesOnly itself, selects the changes-only button,
                // matching the getter's fallback.
                switch (value)
                {
                    case SynchronizationOptions.RemoteAllDataLocalAllData:
                        radioButtonAll.Checked = true;
                        break;
                    case SynchronizationOptions.RemoteAllDataLocalChangesOnly:
                        radioButtonRemoteAllDataLocalChangesOnly.Checked = true;
                        break;
                    case SynchronizationOptions.RemoteChangesOnlyLocalAllData:
                        radioButtonRemoteChangesOnlyLocalAllData.Checked = true;
                        break;
                    default:
                        radioButtonChangesOnly.Checked = true;
                        break;
                }
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All four buttons sit in groupMergeOptions, so at most one of them can be checked at a
        /// time.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SynchronizationOptionControl));
            groupMergeOptions = new GroupBox();
            radioButtonAll = new RadioButton();
            radioButtonChangesOnly = new RadioButton();
            radioButtonRemoteAllDataLocalChangesOnly = new RadioButton();
            radioButtonRemoteChangesOnlyLocalAllData = new RadioButton();
            groupMergeOptions.SuspendLayout();
            SuspendLayout();
            // 
            // groupMergeOptions
            // 
            resources.ApplyResources(groupMergeOptions, "groupMergeOptions");
            groupMergeOptions.Controls.Add(radioButtonRemoteChangesOnlyLocalAllData);
            groupMergeOptions.Controls.Add(radioButtonRemoteAllDataLocalChangesOnly);
            groupMergeOptions.Controls.Add(radioButtonAll);
            groupMergeOptions.Controls.Add(radioButtonChangesOnly);
            groupMergeOptions.Name = "groupMergeOptions";
            groupMergeOptions.TabStop = false;
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(radioButtonAll, "radioButtonAll");
            radioButtonAll.Name = "radioButtonAll";
            radioButtonAll.TabStop = true;
            radioButtonAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonChangesOnly
            // 
            resources.ApplyResources(radioButtonChangesOnly, "radioButtonChangesOnly");
            radioButtonChangesOnly.Name = "radioButtonChangesOnly";
            radioButtonChangesOnly.TabStop = true;
            radioButtonChangesOnly.UseVisualStyleBackColor = true;
            // 
            // radioButtonRemoteAllDataLocalChangesOnly
            // 
            resources.ApplyResources(radioButtonRemoteAllDataLocalChangesOnly, "radioButtonRemoteAllDataLocalChangesOnly");
            radioButtonRemoteAllDataLocalChangesOnly.Name = "radioButtonRemoteAllDataLocalChangesOnly";
            radioButtonRemoteAllDataLocalChangesOnly.TabStop = true;
            radioButtonRemoteAllDataLocalChangesOnly.UseVisualStyleBackColor = true;
            // 
            // radioButtonRemoteChangesOnlyLocalAllData
            // 
            resources.ApplyResources(radioButtonRemoteChangesOnlyLocalAllData, "radioButtonRemoteChangesOnlyLocalAllData");
            radioButtonRemoteChangesOnlyLocalAllData.Name = "radioButtonRemoteChangesOnlyLocalAllData";
            radioButtonRemoteChangesOnlyLocalAllData.TabStop = true;
            radioButtonRemoteChangesOnlyLocalAllData.UseVisualStyleBackColor = true;
            // 
            // SynchronizationOptionControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupMergeOptions);
            DoubleBuffered = true;
            Name = "SynchronizationOptionControl";
            groupMergeOptions.ResumeLayout(false);
            groupMergeOptions.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
