/*
 * Configures WinForms DataGridView controls and binds them to query results read through a shared
 * database connection. The Database field is static, so every instance uses the last Database
 * assigned to it, including a non-null one passed to any constructor, and Fill needs it set and
 * opened first. Fill turns off automatic column generation, so columns are added through the
 * AddColonna methods, whose DataPropertyName links each column to a result field. SetColonna
 * relabels an already added column found by that field name.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;

namespace AgendaDatabase
{
    public class DataGridUtilty
    {
        #region private
        #endregion

        #region fields
        /// <summary>
        /// Shared by all instances; stays null until it is assigned or a constructor receives a
        /// non-null Database, and Fill reads its Connection.
        /// </summary>
        public static Database Database = null;
        #endregion

        #region proprieta
        /// <summary>
        /// A null argument leaves the shared Database unchanged rather than clearing it.
        /// </summary>
        public DataGridUtilty(Database database = null) { if (database != null) Database = database; }
        #endregion

        #region metodi
        /// <summary>
        /// Makes the grid read-only with whole-row selection and fill-width columns; the settings
        /// do not depend on the bound data.
        /// </summary>
        public void SetDefaults(DataGridView datagrid)
        {
            datagrid.AllowUserToAddRows = false;
            datagrid.AllowUserToDeleteRows = false;
            datagrid.AllowUserToOrderColumns = true;
            datagrid.AllowUserToResizeRows = true;
            datagrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            datagrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            datagrid.BackgroundColor = Color.White;
            datagrid.BorderStyle = BorderStyle.None;
            datagrid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            datagrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            datagrid.ColumnHeadersHeight = 24;
            datagrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            datagrid.ReadOnly = true;
            datagrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            datagrid.ShowEditingIcon = false;
        }

        public void Fill(DataGridView datagrid, string nomeTabella, string selectCommandText)
        {
            // The DataTable is named after the table plus a suffix, e.g. "Pratiche" becomes
            // "Pratiche_gridTable", and DataMember must use the same name to find it.
            nomeTabella += "_gridTable";
            // Each call builds a new DataSet, so earlier results are replaced rather than merged.
            OleDbDataAdapter adapter = new OleDbDataAdapter(selectCommandText, Database.Connection);
            DataSet ds = new DataSet();
            adapter.Fill(ds, nomeTabella);
            // Only columns added through the AddColonna methods are displayed; result fields
            // without a matching DataPropertyName stay hidden.
            datagrid.AutoGenerateColumns = false;
            datagrid.SuspendLayout();
            datagrid.DataSource = ds;
            datagrid.DataMember = nomeTabella;
            datagrid.ResumeLayout();
        }

        public void AddColonnaImmagine(DataGridView datagrid, string nome, string testoHeader, string campotabella, string immagine="", int width = 100)
        {
            DataGridViewImageColumn myColumn = new DataGridViewImageColumn();
            myColumn.Name = nome;
            myColumn.HeaderText = testoHeader;
            myColumn.DataPropertyName = campotabella;
            // Images are looked up in the _Images\18 folder beside the executable; a name with no
            // such file falls back to x.gif.
            if (!File.Exists(Application.StartupPath + "\\_Images\\18\\" + immagine))
                immagine = "x.gif";
            // A load failure is swallowed, leaving the column without an image instead of aborting
            // the grid setup.
            try
            {
                if (immagine.Trim().Length == 0)
                    myColumn.Image = Image.FromFile(Application.StartupPath + "\\_Images\\18\\x.gif");
                else
                    myColumn.Image = Image.FromFile(Application.StartupPath + "\\_Images\\18\\" + immagine);
            }
            catch (Exception)
            {

            }
            myColumn.Width = width;
            if (myColumn.Width == 0)
                myColumn.Visible = false;
            datagrid.Columns.Add(myColumn);
        }

        public void AddColonnaData(DataGridView datagrid, string nome, string testoHeader, string campotabella)
        {
            DataGridViewTextBoxColumn myColumn = new DataGridViewTextBoxColumn();
            myColumn.Name = nome;
            myColumn.HeaderText = testoHeader;
            myColumn.DataPropertyName = campotabella;
            myColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // The dd/MM/yyyy pattern is applied when the bound value is a DateTime.
            myColumn.DefaultCellStyle.Format = "dd/MM/yyyy";
            datagrid.Columns.Add(myColumn);
        }

        public void AddColonnaTesto(DataGridView datagrid, string nome, string testoHeader, string campotabella)
        {
            DataGridViewTextBoxColumn myColumn = new DataGridViewTextBoxColumn();
            myColumn.Name = nome;
            myColumn.HeaderText = testoHeader;
            myColumn.DataPropertyName = campotabella;
            myColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            datagrid.Columns.Add(myColumn);
        }

        public void SetColonna(DataGridView datagrid, string nome, string campotabella, string testo, int width = 100)
        {
            foreach (DataGridViewColumn item in datagrid.Columns)
            {
                // Matching ignores case, so "data" finds a column bound to "Data"; only the first
                // match is changed, and no match leaves the grid untouched.
                if (item.DataPropertyName.ToLower() == campotabella.ToLower())
                {
                    item.Name = nome;
                    item.HeaderText = testo;
                    item.Width = width;
                    return;
                }
            }
        }
        #endregion
    }
}
