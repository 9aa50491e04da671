namespace NorviVo {
    partial class FormEbicsVeuMain1 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEbicsVeuMain1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonHvzAusDatei = new System.Windows.Forms.Button();
            this.buttonHVZ = new System.Windows.Forms.Button();
            this.dataGridViewOrders = new System.Windows.Forms.DataGridView();
            this.orderTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_ServiceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_Scope = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_ServiceOption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_ContainerType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_MsgName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_MsgName_Variant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_MsgName_Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service_MsgName_Format = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.responseOrderDataSourceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileFormatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataDigestDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderDataAvailableDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.orderDataSizeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originatorInfoUserIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originatorInfoNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.originatorInfoTimeStampDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EbicsVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataTableOrderListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataSetSigFolder1 = new NorviVo.DataSetSigFolder();
            this.labelZahlungsauftraegeInVeu = new System.Windows.Forms.Label();
            this.groupBoxAktionen = new System.Windows.Forms.GroupBox();
            this.buttonHve = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonHvs = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonHvt = new System.Windows.Forms.Button();
            this.labelHvtTransaktionsdetailsAbrufen = new System.Windows.Forms.Label();
            this.labelHvd = new System.Windows.Forms.Label();
            this.buttonHvd = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableOrderListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetSigFolder1)).BeginInit();
            this.groupBoxAktionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonHvzAusDatei);
            this.groupBox1.Controls.Add(this.buttonHVZ);
            this.groupBox1.Location = new System.Drawing.Point(339, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 81);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Unterschriftenmappe (neu) laden:";
            // 
            // buttonHvzAusDatei
            // 
            this.buttonHvzAusDatei.Location = new System.Drawing.Point(6, 48);
            this.buttonHvzAusDatei.Name = "buttonHvzAusDatei";
            this.buttonHvzAusDatei.Size = new System.Drawing.Size(112, 23);
            this.buttonHvzAusDatei.TabIndex = 1;
            this.buttonHvzAusDatei.Text = "HVZ aus Datei ..";
            this.buttonHvzAusDatei.UseVisualStyleBackColor = true;
            this.buttonHvzAusDatei.Click += new System.EventHandler(this.ButtonHvzAusDatei_Click);
            // 
            // buttonHVZ
            // 
            this.buttonHVZ.Location = new System.Drawing.Point(6, 19);
            this.buttonHVZ.Name = "buttonHVZ";
            this.buttonHVZ.Size = new System.Drawing.Size(75, 23);
            this.buttonHVZ.TabIndex = 0;
            this.buttonHVZ.Text = "HVZ";
            this.buttonHVZ.UseVisualStyleBackColor = true;
            this.buttonHVZ.Click += new System.EventHandler(this.ButtonHVZ_Click);
            // 
            // dataGridViewOrders
            // 
            this.dataGridViewOrders.AllowUserToAddRows = false;
            this.dataGridViewOrders.AllowUserToDeleteRows = false;
            this.dataGridViewOrders.AllowUserToOrderColumns = true;
            this.dataGridViewOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewOrders.AutoGenerateColumns = false;
            this.dataGridViewOrders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOrders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.orderTypeDataGridViewTextBoxColumn,
            this.Service_ServiceName,
            this.Service_Scope,
            this.Service_ServiceOption,
            this.Service_ContainerType,
            this.Service_MsgName,
            this.Service_MsgName_Variant,
            this.Service_MsgName_Version,
            this.Service_MsgName_Format,
            this.orderIDDataGridViewTextBoxColumn,
            this.responseOrderDataSourceDataGridViewTextBoxColumn,
            this.fileFormatDataGridViewTextBoxColumn,
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn,
            this.dataDigestDataGridViewTextBoxColumn,
            this.orderDataAvailableDataGridViewCheckBoxColumn,
            this.orderDataSizeDataGridViewTextBoxColumn,
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn,
            this.originatorInfoUserIdDataGridViewTextBoxColumn,
            this.originatorInfoNameDataGridViewTextBoxColumn,
            this.originatorInfoTimeStampDataGridViewTextBoxColumn,
            this.EbicsVersion});
            this.dataGridViewOrders.DataSource = this.dataTableOrderListBindingSource;
            this.dataGridViewOrders.Location = new System.Drawing.Point(12, 25);
            this.dataGridViewOrders.Name = "dataGridViewOrders";
            this.dataGridViewOrders.ReadOnly = true;
            this.dataGridViewOrders.Size = new System.Drawing.Size(1081, 249);
            this.dataGridViewOrders.TabIndex = 1;
            // 
            // orderTypeDataGridViewTextBoxColumn
            // 
            this.orderTypeDataGridViewTextBoxColumn.DataPropertyName = "OrderType";
            this.orderTypeDataGridViewTextBoxColumn.HeaderText = "Order Type";
            this.orderTypeDataGridViewTextBoxColumn.Name = "orderTypeDataGridViewTextBoxColumn";
            this.orderTypeDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderTypeDataGridViewTextBoxColumn.Width = 50;
            // 
            // Service_ServiceName
            // 
            this.Service_ServiceName.DataPropertyName = "Service_ServiceName";
            this.Service_ServiceName.HeaderText = "BTF Service Name";
            this.Service_ServiceName.Name = "Service_ServiceName";
            this.Service_ServiceName.ReadOnly = true;
            this.Service_ServiceName.Width = 75;
            // 
            // Service_Scope
            // 
            this.Service_Scope.DataPropertyName = "Service_Scope";
            this.Service_Scope.HeaderText = "BTF Service Scope";
            this.Service_Scope.Name = "Service_Scope";
            this.Service_Scope.ReadOnly = true;
            this.Service_Scope.Width = 65;
            // 
            // Service_ServiceOption
            // 
            this.Service_ServiceOption.DataPropertyName = "Service_ServiceOption";
            this.Service_ServiceOption.HeaderText = "BTF Service Option";
            this.Service_ServiceOption.Name = "Service_ServiceOption";
            this.Service_ServiceOption.ReadOnly = true;
            this.Service_ServiceOption.Width = 65;
            // 
            // Service_ContainerType
            // 
            this.Service_ContainerType.DataPropertyName = "Service_ContainerType";
            this.Service_ContainerType.HeaderText = "BTF Container Type";
            this.Service_ContainerType.Name = "Service_ContainerType";
            this.Service_ContainerType.ReadOnly = true;
            this.Service_ContainerType.Width = 65;
            // 
            // Service_MsgName
            // 
            this.Service_MsgName.DataPropertyName = "Service_MsgName";
            this.Service_MsgName.HeaderText = "BTF Service MsgName";
            this.Service_MsgName.Name = "Service_MsgName";
            this.Service_MsgName.ReadOnly = true;
            this.Service_MsgName.Width = 65;
            // 
            // Service_MsgName_Variant
            // 
            this.Service_MsgName_Variant.DataPropertyName = "Service_MsgName_Variant";
            this.Service_MsgName_Variant.HeaderText = "BTF MsgName Variant";
            this.Service_MsgName_Variant.Name = "Service_MsgName_Variant";
            this.Service_MsgName_Variant.ReadOnly = true;
            this.Service_MsgName_Variant.Width = 65;
            // 
            // Service_MsgName_Version
            // 
            this.Service_MsgName_Version.DataPropertyName = "Service_MsgName_Version";
            this.Service_MsgName_Version.HeaderText = "BTF MsgName Version";
            this.Service_MsgName_Version.Name = "Service_MsgName_Version";
            this.Service_MsgName_Version.ReadOnly = true;
            this.Service_MsgName_Version.Width = 65;
            // 
            // Service_MsgName_Format
            // 
            this.Service_MsgName_Format.DataPropertyName = "Service_MsgName_Format";
            this.Service_MsgName_Format.HeaderText = "BTF MsgName Format";
            this.Service_MsgName_Format.Name = "Service_MsgName_Format";
            this.Service_MsgName_Format.ReadOnly = true;
            this.Service_MsgName_Format.Width = 65;
            // 
            // orderIDDataGridViewTextBoxColumn
            // 
            this.orderIDDataGridViewTextBoxColumn.DataPropertyName = "OrderID";
            this.orderIDDataGridViewTextBoxColumn.HeaderText = "Order ID";
            this.orderIDDataGridViewTextBoxColumn.Name = "orderIDDataGridViewTextBoxColumn";
            this.orderIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderIDDataGridViewTextBoxColumn.Width = 50;
            // 
            // responseOrderDataSourceDataGridViewTextBoxColumn
            // 
            this.responseOrderDataSourceDataGridViewTextBoxColumn.DataPropertyName = "ResponseOrderDataSource";
            this.responseOrderDataSourceDataGridViewTextBoxColumn.HeaderText = "ResponseOrderDataSource";
            this.responseOrderDataSourceDataGridViewTextBoxColumn.Name = "responseOrderDataSourceDataGridViewTextBoxColumn";
            this.responseOrderDataSourceDataGridViewTextBoxColumn.ReadOnly = true;
            this.responseOrderDataSourceDataGridViewTextBoxColumn.Visible = false;
            // 
            // fileFormatDataGridViewTextBoxColumn
            // 
            this.fileFormatDataGridViewTextBoxColumn.DataPropertyName = "FileFormat";
            this.fileFormatDataGridViewTextBoxColumn.HeaderText = "FileFormat";
            this.fileFormatDataGridViewTextBoxColumn.Name = "fileFormatDataGridViewTextBoxColumn";
            this.fileFormatDataGridViewTextBoxColumn.ReadOnly = true;
            this.fileFormatDataGridViewTextBoxColumn.Visible = false;
            // 
            // dataDigestSignatureVersionDataGridViewTextBoxColumn
            // 
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn.DataPropertyName = "DataDigestSignatureVersion";
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn.HeaderText = "Sign Version";
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn.Name = "dataDigestSignatureVersionDataGridViewTextBoxColumn";
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn.ReadOnly = true;
            this.dataDigestSignatureVersionDataGridViewTextBoxColumn.Width = 50;
            // 
            // dataDigestDataGridViewTextBoxColumn
            // 
            this.dataDigestDataGridViewTextBoxColumn.DataPropertyName = "DataDigest";
            this.dataDigestDataGridViewTextBoxColumn.HeaderText = "DataDigest";
            this.dataDigestDataGridViewTextBoxColumn.Name = "dataDigestDataGridViewTextBoxColumn";
            this.dataDigestDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // orderDataAvailableDataGridViewCheckBoxColumn
            // 
            this.orderDataAvailableDataGridViewCheckBoxColumn.DataPropertyName = "OrderDataAvailable";
            this.orderDataAvailableDataGridViewCheckBoxColumn.HeaderText = "Order Data Available";
            this.orderDataAvailableDataGridViewCheckBoxColumn.Name = "orderDataAvailableDataGridViewCheckBoxColumn";
            this.orderDataAvailableDataGridViewCheckBoxColumn.ReadOnly = true;
            this.orderDataAvailableDataGridViewCheckBoxColumn.Width = 50;
            // 
            // orderDataSizeDataGridViewTextBoxColumn
            // 
            this.orderDataSizeDataGridViewTextBoxColumn.DataPropertyName = "OrderDataSize";
            this.orderDataSizeDataGridViewTextBoxColumn.HeaderText = "Order Data Size";
            this.orderDataSizeDataGridViewTextBoxColumn.Name = "orderDataSizeDataGridViewTextBoxColumn";
            this.orderDataSizeDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderDataSizeDataGridViewTextBoxColumn.Width = 65;
            // 
            // originatorInfoPartnerIdDataGridViewTextBoxColumn
            // 
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn.DataPropertyName = "OriginatorInfoPartnerId";
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn.HeaderText = "Originator Partner ID";
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn.Name = "originatorInfoPartnerIdDataGridViewTextBoxColumn";
            this.originatorInfoPartnerIdDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // originatorInfoUserIdDataGridViewTextBoxColumn
            // 
            this.originatorInfoUserIdDataGridViewTextBoxColumn.DataPropertyName = "OriginatorInfoUserId";
            this.originatorInfoUserIdDataGridViewTextBoxColumn.HeaderText = "Originator User ID";
            this.originatorInfoUserIdDataGridViewTextBoxColumn.Name = "originatorInfoUserIdDataGridViewTextBoxColumn";
            this.originatorInfoUserIdDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // originatorInfoNameDataGridViewTextBoxColumn
            // 
            this.originatorInfoNameDataGridViewTextBoxColumn.DataPropertyName = "OriginatorInfoName";
            this.originatorInfoNameDataGridViewTextBoxColumn.HeaderText = "Originator Name";
            this.originatorInfoNameDataGridViewTextBoxColumn.Name = "originatorInfoNameDataGridViewTextBoxColumn";
            this.originatorInfoNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // originatorInfoTimeStampDataGridViewTextBoxColumn
            // 
            this.originatorInfoTimeStampDataGridViewTextBoxColumn.DataPropertyName = "OriginatorInfoTimeStamp";
            this.originatorInfoTimeStampDataGridViewTextBoxColumn.HeaderText = "Originator TimeStamp";
            this.originatorInfoTimeStampDataGridViewTextBoxColumn.Name = "originatorInfoTimeStampDataGridViewTextBoxColumn";
            this.originatorInfoTimeStampDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // EbicsVersion
            // 
            this.EbicsVersion.DataPropertyName = "EbicsVersion";
            this.EbicsVersion.HeaderText = "EbicsVersion";
            this.EbicsVersion.Name = "EbicsVersion";
            this.EbicsVersion.ReadOnly = true;
            this.EbicsVersion.Visible = false;
            // 
            // dataTableOrderListBindingSource
            // 
            this.dataTableOrderListBindingSource.DataMember = "DataTableOrderList";
            this.dataTableOrderListBindingSource.DataSource = this.dataSetSigFolder1;
            // 
            // dataSetSigFolder1
            // 
            this.dataSetSigFolder1.DataSetName = "DataSetSigFolder";
            this.dataSetSigFolder1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // labelZahlungsauftraegeInVeu
            // 
            this.labelZahlungsauftraegeInVeu.AutoSize = true;
            this.labelZahlungsauftraegeInVeu.Location = new System.Drawing.Point(9, 9);
            this.labelZahlungsauftraegeInVeu.Name = "labelZahlungsauftraegeInVeu";
            this.labelZahlungsauftraegeInVeu.Size = new System.Drawing.Size(297, 13);
            this.labelZahlungsauftraegeInVeu.TabIndex = 2;
            this.labelZahlungsauftraegeInVeu.Text = "Zahlungsaufträge in VEU Unterschriftenmappe / EBICS EDS:";
            // 
            // groupBoxAktionen
            // 
            this.groupBoxAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxAktionen.Controls.Add(this.buttonHve);
            this.groupBoxAktionen.Controls.Add(this.label2);
            this.groupBoxAktionen.Controls.Add(this.buttonHvs);
            this.groupBoxAktionen.Controls.Add(this.label1);
            this.groupBoxAktionen.Controls.Add(this.buttonHvt);
            this.groupBoxAktionen.Controls.Add(this.labelHvtTransaktionsdetailsAbrufen);
            this.groupBoxAktionen.Controls.Add(this.labelHvd);
            this.groupBoxAktionen.Controls.Add(this.buttonHvd);
            this.groupBoxAktionen.Controls.Add(this.groupBox1);
            this.groupBoxAktionen.Location = new System.Drawing.Point(12, 280);
            this.groupBoxAktionen.Name = "groupBoxAktionen";
            this.groupBoxAktionen.Size = new System.Drawing.Size(572, 134);
            this.groupBoxAktionen.TabIndex = 3;
            this.groupBoxAktionen.TabStop = false;
            this.groupBoxAktionen.Text = "Actions:";
            // 
            // buttonHve
            // 
            this.buttonHve.Location = new System.Drawing.Point(6, 106);
            this.buttonHve.Name = "buttonHve";
            this.buttonHve.Size = new System.Drawing.Size(75, 23);
            this.buttonHve.TabIndex = 3;
            this.buttonHve.Text = "HVE";
            this.buttonHve.UseVisualStyleBackColor = true;
            this.buttonHve.Click += new System.EventHandler(this.ButtonHve_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(87, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(214, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "HVE - Elektronische Unterschrift hinzufügen";
            // 
            // buttonHvs
            // 
            this.buttonHvs.Location = new System.Drawing.Point(6, 77);
            this.buttonHvs.Name = "buttonHvs";
            this.buttonHvs.Size = new System.Drawing.Size(75, 23);
            this.buttonHvs.TabIndex = 3;
            this.buttonHvs.Text = "HVS";
            this.buttonHvs.UseVisualStyleBackColor = true;
            this.buttonHvs.Click += new System.EventHandler(this.ButtonHvs_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(87, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "HVS - VEU-Storno";
            // 
            // buttonHvt
            // 
            this.buttonHvt.Location = new System.Drawing.Point(7, 50);
            this.buttonHvt.Name = "buttonHvt";
            this.buttonHvt.Size = new System.Drawing.Size(75, 23);
            this.buttonHvt.TabIndex = 3;
            this.buttonHvt.Text = "HVT";
            this.buttonHvt.UseVisualStyleBackColor = true;
            this.buttonHvt.Click += new System.EventHandler(this.ButtonHvt_Click);
            // 
            // labelHvtTransaktionsdetailsAbrufen
            // 
            this.labelHvtTransaktionsdetailsAbrufen.AutoSize = true;
            this.labelHvtTransaktionsdetailsAbrufen.Location = new System.Drawing.Point(88, 55);
            this.labelHvtTransaktionsdetailsAbrufen.Name = "labelHvtTransaktionsdetailsAbrufen";
            this.labelHvtTransaktionsdetailsAbrufen.Size = new System.Drawing.Size(193, 13);
            this.labelHvtTransaktionsdetailsAbrufen.TabIndex = 2;
            this.labelHvtTransaktionsdetailsAbrufen.Text = "HVT - VEU-Transaktionsdetails abrufen";
            // 
            // labelHvd
            // 
            this.labelHvd.AutoSize = true;
            this.labelHvd.Location = new System.Drawing.Point(88, 25);
            this.labelHvd.Name = "labelHvd";
            this.labelHvd.Size = new System.Drawing.Size(133, 13);
            this.labelHvd.TabIndex = 2;
            this.labelHvd.Text = "HVD - VEU-Status abrufen";
            // 
            // buttonHvd
            // 
            this.buttonHvd.Location = new System.Drawing.Point(7, 20);
            this.buttonHvd.Name = "buttonHvd";
            this.buttonHvd.Size = new System.Drawing.Size(75, 23);
            this.buttonHvd.TabIndex = 1;
            this.buttonHvd.Text = "HVD";
            this.buttonHvd.UseVisualStyleBackColor = true;
            this.buttonHvd.Click += new System.EventHandler(this.ButtonHvd_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(1018, 391);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // FormEbicsVeuMain1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1105, 419);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxAktionen);
            this.Controls.Add(this.labelZahlungsauftraegeInVeu);
            this.Controls.Add(this.dataGridViewOrders);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormEbicsVeuMain1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EBICS Unterschriftenmappe (VEU / EDS)";
            this.Load += new System.EventHandler(this.FormEbicsVeuMain1_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTableOrderListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetSigFolder1)).EndInit();
            this.groupBoxAktionen.ResumeLayout(false);
            this.groupBoxAktionen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonHVZ;
        private DataSetSigFolder dataSetSigFolder1;
        private System.Windows.Forms.DataGridView dataGridViewOrders;
        private System.Windows.Forms.BindingSource dataTableOrderListBindingSource;
        private System.Windows.Forms.Label labelZahlungsauftraegeInVeu;
        private System.Windows.Forms.GroupBox groupBoxAktionen;
        private System.Windows.Forms.Label labelHvd;
        private System.Windows.Forms.Button buttonHvd;
        private System.Windows.Forms.Button buttonHvt;
        private System.Windows.Forms.Label labelHvtTransaktionsdetailsAbrufen;
        private System.Windows.Forms.Button buttonHve;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonHvs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonHvzAusDatei;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_ServiceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_Scope;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_ServiceOption;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_ContainerType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_MsgName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_MsgName_Variant;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_MsgName_Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service_MsgName_Format;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn responseOrderDataSourceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileFormatDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataDigestSignatureVersionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataDigestDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn orderDataAvailableDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderDataSizeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn originatorInfoPartnerIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn originatorInfoUserIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn originatorInfoNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn originatorInfoTimeStampDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn EbicsVersion;
    }
}
