using System.ComponentModel;
using System.Windows.Forms;

namespace ZalroRix.PaymentComponents.PCSearch
{
	[ToolboxItem(false)]
	public partial class SearchNavigation : UserControl
	{
		#region Code, der vom Designer generiert ist

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchNavigation));
			this.SuspendLayout();
			// 
			// this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "SearchNavigation";
			this.ResumeLayout(false);

		}

        #endregion

        #region Variablen
       
        private SearchButton Button { get; set; }
        private SearchView View { get; set; }
		#endregion

		#region Konstruktoren und der Destruktor

        public SearchNavigation(SearchButton button, SearchView view)
		{
			InitializeComponent();

            Button = button;
            View = view;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion
    }
}
