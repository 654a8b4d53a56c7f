/*
 * Dialog that offers an update. CaricaDatiForm downloads the release-notes XML again and fills the
 * title from its messaggioVersione element. It writes into the rich text box the notes of each
 * release whose version is greater than the installed one, under bold red headings. It also
 * relabels the update button when the package is already downloaded. If the installed version is
 * lower than the database version, it disables Chiudi and shows a warning. The buttons close the
 * form with DialogResult Yes or No.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using static Utilities.VarUtilities;
using System.Net;
using System.Xml;

namespace Utilities.UI
{

	public class FormProponiAggiornamento : Form
    {
        private enum StileTesto
        {
            Normale,
            Speciale
        }
        /// <summary>
        /// Copied from CaricaDatiForm's argument and read only there, to relabel BtnAggiorna.
        /// </summary>
        private bool giàScaricato = false;

        /// <summary>
        /// Sets the selection font and colour, then inserts the text at the caret. The caret ends
        /// after the inserted text, so successive calls append in order and each piece keeps the
        /// style chosen for it.
        /// </summary>
        private void AggiungiTestoRTB(string testo, StileTesto style)
        {
            switch (style)
            {
                case StileTesto.Normale:
                    this.RtbReleaseNote.SelectionFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
                    RtbReleaseNote.SelectionColor = Color.Black;
                    break;
                case StileTesto.Speciale:
                    this.RtbReleaseNote.SelectionFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
                    RtbReleaseNote.SelectionColor = Color.Red;
                    break;
                default:
                    break;
            }
            this.RtbReleaseNote.SelectedText += testo;
            this.RtbReleaseNote.Refresh();
        }

        /// <summary>
        /// Returns false if anything throws, such as a failed download, or a missing node or
        /// attribute, which makes SelectSingleNode or Attributes[...] return null. The form may
        /// then be partly filled. The local XML is deleted first, so a failed download leaves no
        /// file behind.
        /// </summary>
        public bool CaricaDatiForm(string pathFileXml, string VersioneInstallata, String VersioneDB, string ultimaVersioneRilasciata, bool giàScaricato)
        {
            LabelTitolo.Text = "";
            bool caricamentoRiuscito = true;
            try
            {
                System.IO.File.Delete(pathFileXml);

                WebClient client = new WebClient();
                client.DownloadFile(LinkWeb.LinkReleaseNoteXml, pathFileXml);

                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(pathFileXml);

                XmlNode nodoMessaggio = xDoc.SelectSingleNode(@"//messaggioVersione");
                string dataMessaggio = nodoMessaggio.Attributes["date"].Value;
                LabelTitolo.Text = nodoMessaggio.Attributes["text"].Value;

                if (!string.IsNullOrEmpty(dataMessaggio))
                {
                    LabelTitolo.Text += " - " + dataMessaggio;
                }

                RtbReleaseNote.Clear();

                // Scorro il file con le release notes
                for (int i = 0; i < xDoc.SelectNodes(@"//releaseNotes/releaseNote").Count; i++)
                {

                    // Leggo la versione di questa release note
                    string versioneNoteVsInstallata = xDoc.SelectNodes(@"//releaseNotes/releaseNote")[i].Attributes["version"].Value;

                    // Confronto la versione delle note della release con quella dell'Agenda
                    if (Utilita.ConfrontaVersioni(VersioneInstallata, versioneNoteVsInstallata) == RisultatoConfronto.Minore)
                    {

                        // Separates versions with a blank line, except before the first one
                        // written.
                        if (RtbReleaseNote.Text != "")
                        {
                            AggiungiTestoRTB("\n\n", StileTesto.Normale);
                        }

                        // Aggiungo riga con il numero di versione rilasciato
                        string dataRilascio = xDoc.SelectNodes(@"//releaseNotes/releaseNote")[i].Attributes["date"].Value;
                        // With version 2.1 and an empty date the heading reads "VERSIONE 2.1";
                        // with a date it reads "VERSIONE 2.1 - " followed by the date.
                        if (dataRilascio != "")
                        {
                            dataRilascio = " - " + dataRilascio;
                        }
                        AggiungiTestoRTB("VERSIONE " + versioneNoteVsInstallata + dataRilascio + "\n", StileTesto.Speciale);

                        XmlNodeList figliNoteRelease = xDoc.SelectNodes(@"//releaseNotes/releaseNote")[i].ChildNodes;

                        for (int j = 0; j < figliNoteRelease.Count; j++)
                        {
                            // Puts each child's text on its own line, with no newline before the
                            // first child or after the last.
                            if (j != 0)
                            {
                                AggiungiTestoRTB("\n", StileTesto.Normale);
                            }
                            AggiungiTestoRTB(figliNoteRelease.Item(j).InnerText, StileTesto.Normale);
                        }
                    }
                }

                this.giàScaricato = giàScaricato;

                if (this.giàScaricato)
                {
                    BtnAggiorna.Text = "Installa adesso";
                }

                // Se la versione dell'Agenda è inferiore a quella del DB, disabilito il pulsante Chiudi perchè l'aggiornamento è obbligatorio
                if (Utilita.ConfrontaVersioni(VersioneInstallata, VersioneDB) == RisultatoConfronto.Minore)
                {
                    // With ControlBox off, disabling Chiudi leaves Aggiorna as the remaining
                    // button on the form.
                    BtnChiudi.Enabled = false; // Toglie il pulsante Chiudi e annullamento
                    LblUpdate.Visible = true;
                }

            }
            catch
            {
                caricamentoRiuscito = false;
            }
            return caricamentoRiuscito;
        }

        #region COSTRUTTORE E DISTRUTTORE

        public FormProponiAggiornamento()
        {
            InitializeComponent();
        }

        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            // Escape also reaches this handler, because Chiudi is the form's CancelButton; here
            // the form is closed and also disposed.
            DialogResult = DialogResult.No;
            this.Close();
            this.Dispose();
        }

        private void BtnAggiorna_Click(object sender, EventArgs e)
        {
            // Closes with Yes but, unlike Chiudi, does not dispose the form; this button is also
            // the form's AcceptButton.
            DialogResult = DialogResult.Yes;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region CODICE AUTO GENERATO

        private System.ComponentModel.IContainer components;

        //Nota: la procedura che segue è richiesta da Progettazione Windows Form
        //Può essere modificata in Progettazione Windows Form.  
        //Non modificarla nell'editor del codice.
        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.Panel PannelloBottoni;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.RichTextBox RtbReleaseNote;
        private System.Windows.Forms.Button BtnAggiorna;
        private System.Windows.Forms.Label LabelTitolo;
        private System.Windows.Forms.Label LblUpdate;

        /// <summary>
        /// Lays out one column holding the title row, the release-notes box and a fixed 88-pixel
        /// button panel; LblUpdate starts hidden and the form has no control box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProponiAggiornamento));
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.PannelloBottoni = new System.Windows.Forms.Panel();
            this.LblUpdate = new System.Windows.Forms.Label();
            this.BtnAggiorna = new System.Windows.Forms.Button();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.RtbReleaseNote = new System.Windows.Forms.RichTextBox();
            this.LabelTitolo = new System.Windows.Forms.Label();
            this.TableLayoutPanel.SuspendLayout();
            this.PannelloBottoni.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 1;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.90715F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.09285F));
            this.TableLayoutPanel.Controls.Add(this.PannelloBottoni, 0, 2);
            this.TableLayoutPanel.Controls.Add(this.RtbReleaseNote, 0, 1);
            this.TableLayoutPanel.Controls.Add(this.LabelTitolo, 0, 0);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 3;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.15094F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 85.84906F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(545, 513);
            this.TableLayoutPanel.TabIndex = 8;
            // 
            // PannelloBottoni
            // 
            this.PannelloBottoni.Controls.Add(this.LblUpdate);
            this.PannelloBottoni.Controls.Add(this.BtnAggiorna);
            this.PannelloBottoni.Controls.Add(this.BtnChiudi);
            this.PannelloBottoni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PannelloBottoni.Location = new System.Drawing.Point(3, 427);
            this.PannelloBottoni.Name = "PannelloBottoni";
            this.PannelloBottoni.Size = new System.Drawing.Size(539, 83);
            this.PannelloBottoni.TabIndex = 9;
            // 
            // LblUpdate
            // 
            this.LblUpdate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LblUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblUpdate.ForeColor = System.Drawing.Color.Red;
            this.LblUpdate.Location = new System.Drawing.Point(0, 70);
            this.LblUpdate.Name = "LblUpdate";
            this.LblUpdate.Size = new System.Drawing.Size(539, 13);
            this.LblUpdate.TabIndex = 3;
            this.LblUpdate.Text = "L\'aggiornamento è obbligatorio: la versione di Agenda non è sincronizzata con la " +
    "versione del database";
            this.LblUpdate.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.LblUpdate.Visible = false;
            // 
            // BtnAggiorna
            // 
            this.BtnAggiorna.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAggiorna.Location = new System.Drawing.Point(78, 11);
            this.BtnAggiorna.Name = "BtnAggiorna";
            this.BtnAggiorna.Size = new System.Drawing.Size(168, 45);
            this.BtnAggiorna.TabIndex = 1;
            this.BtnAggiorna.Text = "Scarica e installa";
            this.BtnAggiorna.UseVisualStyleBackColor = true;
            this.BtnAggiorna.Click += new System.EventHandler(this.BtnAggiorna_Click);
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChiudi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnChiudi.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnChiudi.Location = new System.Drawing.Point(288, 11);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(168, 45);
            this.BtnChiudi.TabIndex = 2;
            this.BtnChiudi.Text = "Chiudi";
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // RtbReleaseNote
            // 
            this.RtbReleaseNote.BackColor = System.Drawing.Color.White;
            this.RtbReleaseNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RtbReleaseNote.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RtbReleaseNote.Location = new System.Drawing.Point(3, 63);
            this.RtbReleaseNote.Name = "RtbReleaseNote";
            this.RtbReleaseNote.ReadOnly = true;
            this.RtbReleaseNote.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RtbReleaseNote.Size = new System.Drawing.Size(539, 358);
            this.RtbReleaseNote.TabIndex = 10;
            this.RtbReleaseNote.Text = "";
            // 
            // LabelTitolo
            // 
            this.LabelTitolo.AutoSize = true;
            this.LabelTitolo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelTitolo.ForeColor = System.Drawing.Color.Blue;
            this.LabelTitolo.Location = new System.Drawing.Point(3, 0);
            this.LabelTitolo.Name = "LabelTitolo";
            this.LabelTitolo.Size = new System.Drawing.Size(539, 60);
            this.LabelTitolo.TabIndex = 11;
            this.LabelTitolo.Text = "TITOLO (preso da messaggioVersione)";
            this.LabelTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormProponiAggiornamento
            // 
            this.AcceptButton = this.BtnAggiorna;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.BtnChiudi;
            this.ClientSize = new System.Drawing.Size(545, 513);
            this.ControlBox = false;
            this.Controls.Add(this.TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(393, 515);
            this.Name = "FormProponiAggiornamento";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aggiornamento Agenda Legale Elettronica disponibile";
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            this.PannelloBottoni.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
