/*
 * Base user control that lets derived panels report changes to their host: four parameterless
 * refresh events for the user, contract, mandator and account-mandator lists, and a selection
 * event that carries the number of marked rows. Derived classes fire these events only through the
 * protected Raise methods.
 */
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
    public class ContainerParent : UserControl
    {
        /// <summary>
        /// Event wird gefeuert, wenn sich die Selektition einer der Unterkomponenten ändert.
        /// Der Parameter enthält die aktuelle Anzahl der markierten Zeilen.
        /// Ist er 0, dann wurde der letzte letzte Eintrag deselektiert.
        /// </summary>
        public event CommonListSelChangeHandler CommonSelectionChanged;

        public ContainerParent()
        {
            InitializeComponent();
        }
        
        #region "Listen-Aktualisierungsevents"
        /// <summary>
        /// C# lets only the declaring class invoke a field-like event, so derived controls reach
        /// each of these events through the matching Raise method below.
        /// </summary>
        public event RefreshUserList RefreshUserList;
        public event RefreshContractList RefreshContractList;
        public event RefreshMandatorList RefreshMandatorList;
        public event RefreshAccountMandatorList RefreshAccountMandatorList;
        
        /// <summary>
        /// The null check means raising with no subscribers does nothing instead of throwing; the
        /// three methods below follow the same pattern.
        /// </summary>
        protected void RaiseRefreshUserList()
        {
            if (RefreshUserList != null)
            {
                RefreshUserList();
            }
        }

        protected void RaiseRefreshContractList()
        {
            if (RefreshContractList != null)
            {
                RefreshContractList();
            }
        }
        
        protected void RaiseRefreshMandatorList()
        {
            if (RefreshMandatorList != null)
            {
                RefreshMandatorList();
            }
        }
        
        protected void RaiseRefreshAccountMandatorList()
        {
            if (RefreshAccountMandatorList != null)
            {
                RefreshAccountMandatorList();
            }
        }
        #endregion

        /// <summary>
        /// The count is passed straight through, so a derived control must pass 0 when the last
        /// marked row is deselected.
        /// </summary>
        protected void RaiseCommonListSelChange(int count)
        {
            if (CommonSelectionChanged != null)
            {
                CommonSelectionChanged(count);
            }
        }


        #region "Dispose"
        /// <summary>
        /// The designer container is released only on an explicit Dispose, not from a finalizer,
        /// and then UserControl releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Vom Komponentendesigner generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerParent));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContainerParent";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
