/*
 * Shows the rows returned by ActivityLog.Retrieve in a read-only grid, colours error rows red each
 * time the grid finishes binding, and saves a copy of the same table to an .xlsx file the user
 * chooses.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TransferApplication.Helpers;

namespace TransferApplication.Forms
{
    /// <summary>
    /// The activity log, newest first with error rows marked, and its export to an Excel file.
    /// </summary>
    public class frmActivityLog : Form
    {
        private readonly DataGridView dgvActivityLog = new DataGridView { Name = "dgvActivityLog", Location = new Point(12, 12), Size = new Size(760, 380), ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Button btnExport = new Button { Name = "btnExport", Text = "Excel", Location = new Point(652, 402), Size = new Size(120, 30) };
        private readonly DataTable _log;

        public frmActivityLog()
        {
            ClientSize = new Size(784, 444);
            Controls.AddRange(new Control[] { dgvActivityLog, btnExport });
            new FormControls().Translate(this);
            Text = Globals.TranslationKeyValue["btnActivityLog"];
            _log = ActivityLog.Retrieve();
            dgvActivityLog.DataSource = _log;
            dgvActivityLog.DataBindingComplete += (s, e) =>
            {
                // A row is marked only when its IsError cell reads true in any letter case; other
                // values keep the default colour.
                foreach (DataGridViewRow row in dgvActivityLog.Rows)
                    if (row.Cells["IsError"].Value.ToString().ToLower() == "true") row.DefaultCellStyle.ForeColor = Color.Red;
            };
            btnExport.Click += new EventHandler(btnExport_Click);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel|*.xlsx", FileName = "ActivityLog.xlsx" })
            {
                // Cancelling the dialog exports nothing; the using block disposes the dialog
                // either way.
                if (dialog.ShowDialog() == DialogResult.OK) Export(dialog.FileName);
            }
        }

        private void Export(string fileName)
        {
            var data = new DataSet();
            // A copy is renamed and added, so the bound table keeps its name and is not moved into
            // this DataSet; a DataTable can belong to only one.
            DataTable sheet = _log.Copy();
            sheet.TableName = "ActivityLog";
            data.Tables.Add(sheet);
            ExcelHelper.GenerateExcel2007(fileName, data);
        }
    }
}
