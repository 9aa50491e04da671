using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorviVo
{
    /// <summary>
    /// Lists the EBICS institutes the client knows and the order types of each.
    /// </summary>
    public class FormEbicsInstituesTest : Form
    {
        internal DataSetEbicsClient dataSetEbicsClient;

        private readonly DataGridView gridHosts = new DataGridView();
        private readonly DataGridView gridSessions = new DataGridView();

        public FormEbicsInstituesTest()
        {
            foreach (var grid in new[] { gridHosts, gridSessions })
            {
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
                grid.Dock = DockStyle.Fill;
            }
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(gridHosts);
            split.Panel2.Controls.Add(gridSessions);
            Controls.Add(split);
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Text = "EBICS Institute";
            Load += FormEbicsInstituesTest_Load;
        }

        private void FormEbicsInstituesTest_Load(object sender, EventArgs e)
        {
            if (dataSetEbicsClient == null)
                return;
            gridHosts.DataSource = dataSetEbicsClient.DataTableEbicsHosts;
            gridSessions.DataSource = dataSetEbicsClient.EbicsServerIndividualSessionInfo;
        }
    }
}
