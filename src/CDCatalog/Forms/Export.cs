/*
 * Lets the user pick one of three export formats and writes the catalog held in db to a file of
 * that format. Selecting an item enables the Export button. Clicking it reads the item's Tag as a
 * number, sets up the shared save dialog for that format and, once a path is confirmed, hands db
 * and the path to the matching exporter.
 */
using System;
using System.Windows.Forms;
using Valnenor.DBSystem;
using CDCatalog.Import_Export;

namespace CDCatalog.Forms
{
    public partial class Export : Form
    {
        public int step = 1;
        /// <summary>
        /// Catalog source handed to each exporter. It must be assigned before an export runs, since
        /// every exporter walks its Root.
        /// </summary>
        public MakDBManager db;
        public Export()
        {
            InitializeComponent();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Export starts disabled and is enabled only while an item is selected, which lets
            // button1_Click read SelectedItems[0] without checking the count.
            if (listView1.SelectedItems != null && listView1.SelectedItems.Count>0)
            this.button1.Enabled = true;
            else this.button1.Enabled = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The tags are the strings "0", "1" and "2" on the XML, Excel and CSV items. A tag
            // outside these matches no case, so nothing is exported.
            int item = Convert.ToInt32(this.listView1.SelectedItems[0].Tag);
            switch (item)
            {
                case 0: // export to xml file
                    this.saveDialog.Title = "Select XML file to export";
                    this.saveDialog.DefaultExt = "xml";
                    this.saveDialog.Filter = "XML Files|*.xml";
                    
                    // Nothing is written if the dialog is dismissed, because the exporter is
                    // created only with a path the user confirmed.
                    if (this.saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        ExportToXML xml = new ExportToXML(this.db, this.saveDialog.FileName);
                        xml.export();
                        MessageBox.Show("Export completed successfully", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case 1: // export to xls file
                    this.saveDialog.Title = "Select XLS file to export";
                    this.saveDialog.DefaultExt = "xls";
                    this.saveDialog.Filter = "XLS Files|*.xls";

                    if (this.saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        ExportToXLS xls = new ExportToXLS(this.db, this.saveDialog.FileName);
                        xls.export();
                        MessageBox.Show("Export completed successfully", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case 2: // export to csv file
                    this.saveDialog.Title = "Select CSV file to export";
                    this.saveDialog.DefaultExt = "csv";
                    this.saveDialog.Filter = "CSV Files|*.csv";

                    if (this.saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        ExportToCSV csv = new ExportToCSV(this.db, this.saveDialog.FileName);
                        csv.export();
                        MessageBox.Show("Export completed successfully", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
            } 
            // Every path reaches this line, so the form reports Cancel whether or not a file was
            // written.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
