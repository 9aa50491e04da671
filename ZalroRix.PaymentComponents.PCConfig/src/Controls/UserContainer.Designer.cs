namespace ZalroRix.PaymentComponents.PCConfig.Controls
{
	public partial class UserContainer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UserListPanel userListPanel1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserContainer));
			this.userListPanel1 = new ZalroRix.PaymentComponents.PCConfig.Controls.UserListPanel();
			this.SuspendLayout();
			// 
			// userListPanel1
			// 
			resources.ApplyResources(this.userListPanel1, "userListPanel1");
			this.userListPanel1.Name = "userListPanel1";
			this.userListPanel1.NewItem += new ZalroRix.Shared.GUI.Controls.ListNewItemHandler(this.userListPanel1_NewItem);
			this.userListPanel1.SelectionChanged += new ZalroRix.Shared.GUI.Controls.ListSelChangeHandler(this.userListPanel1_SelectionChanged);
			this.userListPanel1.DeletedItem += new ZalroRix.Shared.GUI.Controls.ListDeletedHandler(this.userListPanel1_DeletedItem);
			this.userListPanel1.EditItem += new ZalroRix.Shared.GUI.Controls.ListEditItemHandler(this.userListPanel1_EditItem);
			// 
			// UserContainer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.userListPanel1);
			this.Name = "UserContainer";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
