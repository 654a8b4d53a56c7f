/*
 * Fills an RTF attestation template with data from a ProcessoTelematico and a signing lawyer, lets
 * the user edit it, then exports it as a PDF. The constructor captures the data and calls
 * importaRtf. importaRtf loads the template and keeps replacing the first "[?name?]" placeholder
 * with its value, using "..." for unknown names. SostituisciTesto does each replacement and
 * returns where the next placeholder starts. AccodaTesto inserts styled text at the caret for the
 * hash section. The import button writes the PDF to the temporary folder, stores its path in
 * PathFileGenerato and closes with OK.
 */
using BrightIdeasSoftware;
using DevComponents.DotNetBar;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using RichTextEditor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI;
using System.Windows.Forms;
using VB = Microsoft.VisualBasic;

namespace Utilities
{
    public partial class GeneratoreConformitàPT  : Form
    {
        /// <summary>
        /// Holds only attachments flagged AddToConformità, filtered once in the constructor.
        /// </summary>
        List<ProcessoTelematico.Allegato>  Allegati;
        Avvocato  AvvocatoFirmatario;
        bool InserisciImprontaHash;
        /// <summary>
        /// The folder where the prepared attachment files are looked up for sizes and hashes.
        /// </summary>
        string PercorsoCartellaAllegati;
        Int64 CodPratica;
        /// <summary>
        /// Set only by the import button and left null otherwise, so read it only after an OK
        /// result.
        /// </summary>
        public string PathFileGenerato;
        public GeneratoreConformitàPT(ProcessoTelematico Pt, Avvocato AvvocatoFirmatario)
        {
            InitializeComponent();
            // The wait cursor covers template filling, which may hash every attachment file.
            this.Cursor = Cursors.WaitCursor;
            this.AvvocatoFirmatario = AvvocatoFirmatario;
            CodPratica = Pt.CodPratica;
            Allegati = Pt.Allegati.Where(Alleg => Alleg.AddToConformità).ToList();
            InserisciImprontaHash = Pt.Attestazione_InserisciImpronta;
            PercorsoCartellaAllegati = Pt.GetPercorsoAllegati_PerInvio();
            importaRtf();
            // Moves the caret back to the start so the document opens at its top.
            rtb.rtbDoc.Select(0,0);
            rtb.rtbDoc.ScrollToCaret();
            this.Cursor = Cursors.Default;
        }

        private void importaRtf()
        { 
            rtb.rtbDoc.LoadFile(Path.Combine(Application.StartupPath, @"Modelli\ConformitaPT.rtf"));
            rtb.AbilitaPDF(true);
            rtb.OutputFolderPath = VariabiliGlobali.strPathTempLocale;
            // The name is "Attestazione di conformità", which matches the file name the import
            // button rebuilds with ".pdf".
            rtb.OutputFileNameWithoutExt  = Path.GetFileNameWithoutExtension(@"Attestazione di conformità.pdf");

            // Every branch removes the placeholder it handles, and the next search starts again
            // from 0, so the loop ends when no "[?" remains.
            int posIniziale = rtb.rtbDoc.Text.IndexOf("[?");
            while (posIniziale != -1)
            {
                int posFinale = rtb.rtbDoc.Text.IndexOf("?]", posIniziale);
                // Selects only the name between the markers. For example, "[?Data?]" at 10 gives
                // posFinale 16 and a selection from 12 of length 4, which is "Data".
                rtb.rtbDoc.Select(posIniziale +2, posFinale - posIniziale -2);
                rtb.rtbDoc.ScrollToCaret();
                switch (rtb.rtbDoc.SelectedText)
                {
                    case "AnagraficaAvvocato":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetAnagraficaAvvocato(this.AvvocatoFirmatario));
                        break;
                    case "NominativoCliente":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetNominativoClienteAttivo(CodPratica, false));
                        break;
                    case "NRG_Ufficio_Attesto":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetNumeroRuoloAndUfficio(CodPratica, false, false));
                        break;
                    case "OrdineAvvocato":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetOrdineAvvocato(this.AvvocatoFirmatario));
                        break;
                    case "ElencoAllegati":
                        // Builds one numbered line per attachment: its type description, its
                        // prepared file name and its description if present.
                        string ValoreDaSostituire = "";
                        for (int i = 0; i < Allegati.Count; i++)
				        {
                            ProcessoTelematico.Allegato Alleg = Allegati[i];
                            ValoreDaSostituire += (i + 1) + ") " + Utilita.GetDescription(Alleg.TipoDiFile) + " - " + Alleg.GetNomeFilePreparatoPerInvio() + (string.IsNullOrWhiteSpace(Alleg.Descrizione)?"" : "   - Descrizione: "+ Alleg.Descrizione) + Environment.NewLine ;
				        }
                        posIniziale = SostituisciTesto(posIniziale, posFinale, ValoreDaSostituire);
                        break;
                    case "ImprontaFiles":
                        // With hashes disabled the placeholder is simply removed. Otherwise the
                        // header replaces it and the caret stays after the header, where
                        // AccodaTesto appends each file block.
                        if (!InserisciImprontaHash)
                            posIniziale = SostituisciTesto(posIniziale, posFinale,"");
                        else
                        {
                            string strImpronta = "Dettaglio impronte dei file allegati: " + Environment.NewLine + Environment.NewLine; ;
                            posIniziale = SostituisciTesto(posIniziale, posFinale, strImpronta);

                            for (int i = 0; i < Allegati.Count; i++)
				            {
                                ProcessoTelematico.Allegato Allegato = Allegati[i];
                                string FilePath = Path.Combine(PercorsoCartellaAllegati, Allegato.GetNomeFilePreparatoPerInvio());

                                // Files not found on disk are skipped without any line in the hash
                                // section.
                                if (System.IO.File.Exists(FilePath))
                                {
                                    System.IO.FileInfo Fi = new System.IO.FileInfo(FilePath);

                                    AccodaTesto("Nome file: ", FontStyle.Bold);
                                    AccodaTesto(Fi.Name, FontStyle.Regular);
                                    if (!string.IsNullOrWhiteSpace(Allegato.Descrizione)) 
                                    {
                                        AccodaTesto("    Descrizione: ", FontStyle.Bold);
                                        AccodaTesto(Allegato.Descrizione, FontStyle.Regular);
                                    }

                                    AccodaTesto(Environment.NewLine,FontStyle.Regular);
                                    AccodaTesto("Dimensione: ", FontStyle.Bold);
                                    AccodaTesto(Fi.Length.ToString() + " bytes", FontStyle.Regular);
                                    AccodaTesto("    Riferimento temporale UTC: ", FontStyle.Bold);
                                    AccodaTesto(System.IO.File.GetLastWriteTimeUtc(Fi.FullName).ToString(), FontStyle.Regular);
                                    AccodaTesto("    Impronta MD5: ", FontStyle.Bold);
                                    AccodaTesto(Utilita.GetHashFile_MD5(FilePath) + Environment.NewLine, FontStyle.Regular);
                                    AccodaTesto("Impronta SHA256: ", FontStyle.Bold);
                                    AccodaTesto(Utilita.GetHashFile_Sha256(FilePath) + Environment.NewLine + Environment.NewLine, FontStyle.Regular);
                                }
                            }
                            // This branch ends with AccodaTesto rather than SostituisciTesto, so
                            // the next position must be searched here.
                            posIniziale = rtb.rtbDoc.Text.IndexOf("[?", 0);
                        }
                        break;
                    case "Data":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetDataDiOggi());
                        break;
                    case "Luogo":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetLuogo(AvvocatoFirmatario.CodUtente));
                        break;
                    case "FirmaAvvocato":
                        posIniziale = SostituisciTesto(posIniziale, posFinale, AttestazioneConformità.GetCognomeNomeAvvocato(this.AvvocatoFirmatario));
                        break;
                    default:
                        // Unknown names become "...", which the warning shown on opening tells the
                        // user to check.
                        posIniziale = SostituisciTesto(posIniziale, posFinale, "...");
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the current font family and size and changes only the style. Every call here
        /// passes a style, as .Value requires one.
        /// </summary>
        private void AccodaTesto(string StringaDaAccodare, FontStyle? StileDaImpostare = null)
        {
            // Collapses the selection to the caret so the text is inserted instead of replacing
            // anything.
            rtb.rtbDoc.Select(rtb.rtbDoc.SelectionStart , 0);
            rtb.rtbDoc.SelectionFont = new Font(rtb.rtbDoc.SelectionFont.FontFamily, rtb.rtbDoc.SelectionFont.SizeInPoints, StileDaImpostare.Value);
            rtb.rtbDoc.SelectedText = StringaDaAccodare;
        }

        private int SostituisciTesto(int PositionStart, int PositionEnd, string StringaDaAccodare)
        { 
            // Aggiungo 2 per la lungezza dei caratteri iniziali e finali
            rtb.rtbDoc.Select(PositionStart, PositionEnd - PositionStart +2);
            // Returns the next placeholder from the start of the text, or -1, which ends the loop
            // in importaRtf.
            rtb.rtbDoc.SelectedText = StringaDaAccodare;
            return rtb.rtbDoc.Text.IndexOf("[?", 0);
        }

        private void _btnImporta_Click(object sender, EventArgs e)
        {
            // Reset della selezione
            rtb.rtbDoc.SelectAll();
            // Sets a white background over the whole document before export, then clears the
            // selection.
            rtb.rtbDoc.SelectionBackColor = Color.White;
            rtb.rtbDoc.DeselectAll();

            rtb.CreaPDF();
            // Built from the same folder and name that importaRtf assigned to the control.
            PathFileGenerato = Path.Combine(VariabiliGlobali.strPathTempLocale , "Attestazione di conformità.pdf");
            this.DialogResult = DialogResult.OK;
        }

        private void _btnAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void GeneratoreConformità_Shown(object sender, EventArgs e)
        {
            // Shown once the form is visible, so the warning appears over the filled document.
            MessageBox.Show("Verificare attentamente l'intero documento generato.\r\nI campi sono stati automaticamente compilati con le relative informazioni, se presenti.\nViceversa sono stati apposti i '...'. ", "ATTENZIONE!",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
