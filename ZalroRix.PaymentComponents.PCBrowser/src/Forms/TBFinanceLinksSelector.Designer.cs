using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Controls;
using ZalroRix.Shared.GUI;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using ZalroRix.Shared.DAL;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.PaymentComponents.PCBrowser.Forms
{
    partial class TBFinanceLinksSelector
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbTitle;
        private GlassButton btnOK;
        private GlassButton btnCancel;
        private DataListView lvLinks;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvLink;
        private GlassButton pbCheckNothing;
        private GlassButton pbCheckAll;
        private GlassButton btnDown;
        private GlassButton btnUp;
        private GlassButton btnDelete;
        private GlassButton btnEdit;
        private GlassButton btnNew;
        private ZalroRix.Shared.GUI.Controls.OLVColumn olvIsCustom;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBFinanceLinksSelector));
            this.btnOK = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lvLinks = new ZalroRix.Shared.GUI.Controls.DataListView();
            this.olvLink = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.olvIsCustom = new ZalroRix.Shared.GUI.Controls.OLVColumn();
            this.pbCheckAll = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.pbCheckNothing = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDown = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnUp = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnDelete = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnEdit = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.btnNew = new ZalroRix.Shared.GUI.Controls.GlassButton();
            this.customPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvLinks)).BeginInit();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.BackColor = System.Drawing.SystemColors.Control;
            this.customPanel.Controls.Add(this.btnDown);
            this.customPanel.Controls.Add(this.btnUp);
            this.customPanel.Controls.Add(this.btnDelete);
            this.customPanel.Controls.Add(this.btnEdit);
            this.customPanel.Controls.Add(this.btnNew);
            this.customPanel.Controls.Add(this.lvLinks);
            this.customPanel.Controls.Add(this.lbTitle);
            this.customPanel.Controls.Add(this.pbCheckNothing);
            this.customPanel.Controls.Add(this.pbCheckAll);
            this.customPanel.Controls.Add(this.btnOK);
            this.customPanel.Controls.Add(this.btnCancel);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.OnOkClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // lbTitle
            // 
            resources.ApplyResources(this.lbTitle, "lbTitle");
            this.lbTitle.Name = "lbTitle";
            // 
            // lvLinks
            // 
            this.lvLinks.AlternateRowBackColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.lvLinks, "lvLinks");
            this.lvLinks.CheckBoxes = true;
            this.lvLinks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvLink,
            this.olvIsCustom});
            this.lvLinks.DataSource = null;
            this.lvLinks.EmptyListMsgFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.lvLinks.FullRowSelect = true;
            this.lvLinks.HideSelection = false;
            this.lvLinks.Name = "lvLinks";
            this.lvLinks.ShowGroups = false;
            this.lvLinks.UseCompatibleStateImageBehavior = false;
            this.lvLinks.View = System.Windows.Forms.View.Details;
            this.lvLinks.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // olvLink
            // 
            this.olvLink.AspectName = null;
            resources.ApplyResources(this.olvLink, "olvLink");
            // 
            // olvIsCustom
            // 
            this.olvIsCustom.AspectName = null;
            resources.ApplyResources(this.olvIsCustom, "olvIsCustom");
            // 
            // pbCheckAll
            // 
            resources.ApplyResources(this.pbCheckAll, "pbCheckAll");
            this.pbCheckAll.Name = "pbCheckAll";
            this.pbCheckAll.Click += new System.EventHandler(this.OnCheckAllClick);
            // 
            // pbCheckNothing
            // 
            resources.ApplyResources(this.pbCheckNothing, "pbCheckNothing");
            this.pbCheckNothing.Name = "pbCheckNothing";
            this.pbCheckNothing.Click += new System.EventHandler(this.OnCheckNothingClick);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new System.EventHandler(this.OnDownClick);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new System.EventHandler(this.OnUpClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.page_del;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.OnDeleteClick);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.page_edit;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.OnEditClick);
            // 
            // btnNew
            // 
            this.btnNew.Image = global::ZalroRix.PaymentComponents.PCBrowser.Images.page_add;
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.OnNewClick);
            // 
            // TBFinanceLinksSelector
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Name = "TBFinanceLinksSelector";
            this.Load += new System.EventHandler(this.OnLoad);
            this.customPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvLinks)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
