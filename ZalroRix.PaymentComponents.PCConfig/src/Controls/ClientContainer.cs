using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.Core.WaitCursor;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    /// <summary>
    /// Summary description for ClientContainer.
    /// </summary>
    public class ClientContainer : ContainerParent
    {
        private ConfigurationView configurationView;
        private System.ComponentModel.IContainer components;
        private ZalroRix.Shared.GUI.Controls.ClientListPanel clientListPanel1;


        public int SelectedItemsCount
        {
            get
            {
                return clientListPanel1.SelectedItemCount;
            }
        }

        public ConfigurationView ConfigurationView
        {
            get { return configurationView; }
            set { configurationView = value; }
        }

        public ClientListPanel ListPanel
        {
            get
            {
                return clientListPanel1;
            }
        }
        public ClientContainer()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Handle the click event of the "New" button and invoke "new" form creation
        /// </summary>
        public void HandleCommand(string strCommand)
        {
            // Only DELETE is supported; every other non-separator command shows a placeholder
            // message.
            if (!clientListPanel1.Enabled)
                return;

            if (strCommand == "DELETE")
            {
                clientListPanel1.DeleteItems();
            }
            else
                if (strCommand.IndexOf("Separator") == -1)
                    MessageBox.Show("Not yet implemented");
        }

        /// <summary>
        /// Set the contract and branding lists to a defined state
        /// </summary>
        public void RefreshList()
        {
            clientListPanel1.RefreshList();
        }

        /// <summary>
        /// notify change about selections
        /// </summary>
        /// <param name="count"></param>
        private void clientListPanel1_SelectionChanged(int count)
        {
            RaiseCommonListSelChange(count);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientContainer));
            this.clientListPanel1 = new ZalroRix.Shared.GUI.Controls.ClientListPanel();
            this.SuspendLayout();
            // 
            // clientListPanel1
            // 
            resources.ApplyResources(this.clientListPanel1, "clientListPanel1");
            this.clientListPanel1.Name = "clientListPanel1";
            this.clientListPanel1.SelectionChanged += new ZalroRix.Shared.GUI.Controls.ListSelChangeHandler(this.clientListPanel1_SelectionChanged);
            // 
            // ClientContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clientListPanel1);
            this.Name = "ClientContainer";
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

    }
}
