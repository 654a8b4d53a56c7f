/*
 * Loads an RTF template chosen by attestation type into the rich text editor and fills every
 * [?name?] placeholder with lawyer, case, attachment and file-fingerprint data. The user then
 * reviews and edits the text. Import turns it into a PDF in the local temp folder, stores that
 * path in PathFileGenerato and sets DialogResult OK. Cancel leaves an empty path. All placeholder
 * work happens in the constructor through importaRtf, which relies on SostituisciTesto and
 * AccodaTesto moving the editor's selection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel.Design;

using BrightIdeasSoftware;

using Utilities;

namespace Utilities
{
    public partial class GeneratoreConformitàLibera : Form
    {
        private List<FileAttestazione> FileInseriti; //Sono assicurato che non sia NULL e non sia 0
        /// <summary>
        /// Source of the name, bar, signature and place/date text. Its CodUtente drives the place
        /// and date lookups.
        /// </summary>
        private Avvocato AvvocatoFirmatario;
        private long CodPratica;
        /// <summary>
        /// When false, the ImprontaFiles placeholder is simply erased.
        /// </summary>
        private bool InserisciImprontaDiHash;

        public string PathFileGenerato; //Sarà impostato a fine procedura

        public GeneratoreConformitàLibera(TipologiaAttestazione TipoDiAttestazione, long CodPratica, Avvocato AvvocatoFirmatario, List<FileAttestazione> FileInseriti, bool InserisciImprontaDiHash)
        {
            InitializeComponent();

            this.Cursor = Cursors.WaitCursor;

            //Imposto le private
            this.AvvocatoFirmatario = AvvocatoFirmatario;
            // The fields must be set before importaRtf, because the placeholder replacements read
            // them.
            this.CodPratica = CodPratica;
            this.FileInseriti = FileInseriti;
            this.InserisciImprontaDiHash = InserisciImprontaDiHash;

            //Importo l'Rtf giusto
            importaRtf(TipoDiAttestazione);

            //Imposto cursore a inizio render
            rtb.rtbDoc.Select(0, 0);
            // The replacement loop leaves the caret at the last edit, so the view is moved back to
            // the top.
            rtb.rtbDoc.ScrollToCaret();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The loop exits only when no "[?" remains. Each branch removes at least its own token,
        /// and an unknown name becomes "...", so every pass shrinks the set of placeholders.
        /// Example: in "Avv. [?Luogo?]," Index is 5 and IndEnd is 12, so the inner selection starts
        /// at 7 with length 12-5-2 = 5 and reads "Luogo".
        /// </summary>
        private void importaRtf(TipologiaAttestazione TipoDiAttestazione)
        {
            string percorso = "";
            switch (TipoDiAttestazione)
            {
                case TipologiaAttestazione.DepositoCartaceo:
                    // Each of the three types maps to its own template file under Modelli in the
                    // application startup folder.
                    percorso = Path.Combine(Application.StartupPath, "Modelli\\Conformita copia analogica.rtf");
                    break;
                case TipologiaAttestazione.DepositoInformaticoDaFascicolo:
                    percorso = Path.Combine(Application.StartupPath, "Modelli\\Conformita copia informatica da fascicolo.rtf");
                    break;

                case TipologiaAttestazione.DepositoInformaticoPerImmagine:
                    percorso = Path.Combine(Application.StartupPath, "Modelli\\Conformita copia informatica per immagine.rtf");
                    break;
            }
            //Carico
            rtb.rtbDoc.LoadFile(percorso);

            //Abilito anteprima
            rtb.AbilitaPDF(true);
            // The PDF is written to the temp folder under the name "Attestazione di conformità".
            // _btnImporta_Click rebuilds the same path, so the two names must stay in step.
            rtb.OutputFolderPath = VariabiliGlobali.strPathTempLocale;
            rtb.OutputFileNameWithoutExt = Path.GetFileNameWithoutExtension("Attestazione di conformità.pdf");

            //Eseguo sostituzioni
            int Index = rtb.rtbDoc.Text.IndexOf("[?");
            while (Index != -1)
            {
                //Prendo la posizione della "conclusione" di questa variabile
                int IndEnd = rtb.rtbDoc.Text.IndexOf("?]", Index);

                //Seleziono per vedere cosa c'è "dentro" i [? ?]
                rtb.rtbDoc.Select(Index + 2, IndEnd - Index - 2);
                rtb.rtbDoc.ScrollToCaret();

                //Controllo cosa c'è "dentro"
                switch (rtb.rtbDoc.SelectedText)
                {
                    case "AnagraficaAvvocato":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetAnagraficaAvvocato(AvvocatoFirmatario));
                        break;

                    case "NominativoCliente":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetNominativoClienteAttivo(CodPratica, true));
                        break;

                    case "NRG_Ufficio":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetNumeroRuoloAndUfficio(CodPratica, true, true));
                        break;

                    case "NRG_Ufficio_Attesto":
                        // Passes true as the third argument for every type except
                        // DepositoInformaticoPerImmagine.
                        bool SenzaSezioneGiudice = (TipoDiAttestazione != TipologiaAttestazione.DepositoInformaticoPerImmagine);
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetNumeroRuoloAndUfficio(CodPratica, false, SenzaSezioneGiudice));
                        break;

                    case "OrdineAvvocato":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetOrdineAvvocato(AvvocatoFirmatario));
                        break;

                    case "ElencoAllegati":
                        //Stampo
                        string TestoDaStampare = "";
                        for (int i = 0; i < FileInseriti.Count; i++)
                        {
                            FileAttestazione File = FileInseriti[i];
                            // Builds one numbered line per file, starting at 1, in the form "1)
                            // name - type description". The "   - Descrizione: ..." part is added
                            // only when a description is present.
                            TestoDaStampare += (i + 1) + ") " + File.FileInserito.Name + " - " + Utilita.GetDescription(File.TipoFile) + (string.IsNullOrWhiteSpace(File.Descrizione) ? "" : "   - Descrizione: " + File.Descrizione) + Environment.NewLine;
                        }
                        Index = SostituisciTesto(Index, IndEnd, TestoDaStampare);
                        break;

                    case "ImprontaFiles":
                        if (!InserisciImprontaDiHash)
                        {
                            Index = SostituisciTesto(Index, IndEnd, "");
                            break;
                        }

                        string FirmaTesto = "Dettaglio impronte dei file allegati: " + Environment.NewLine + Environment.NewLine;
                        // The header replaces the token and leaves the caret just after it. Each
                        // later AccodaTesto call inserts at that caret, so the details build up
                        // where the placeholder was, not at the end of the document.
                        Index = SostituisciTesto(Index, IndEnd, FirmaTesto);

                        //Stampo
                        for (int i = 0; i < FileInseriti.Count; i++)
                        {
                            FileAttestazione File = FileInseriti[i];
                            // Files missing on disk get no fingerprint block, but they still
                            // appear in the ElencoAllegati list.
                            if (System.IO.File.Exists(File.FileInserito.FullName))
                            {
                                AccodaTesto("Nome file: ", FontStyle.Bold);
                                AccodaTesto(File.FileInserito.Name, FontStyle.Regular);

                                if (!string.IsNullOrWhiteSpace(File.Descrizione))
                                {
                                    AccodaTesto("    Descrizione: ", FontStyle.Bold);
                                    AccodaTesto(File.Descrizione, FontStyle.Regular);
                                }
                                AccodaTesto(Environment.NewLine, FontStyle.Regular);

                                AccodaTesto("Dimensione: ", FontStyle.Bold);
                                AccodaTesto(File.FileInserito.Length + " bytes", FontStyle.Regular);

                                AccodaTesto("    Riferimento temporale UTC: ", FontStyle.Bold);
                                // Last-write time in UTC, formatted by ToString with the current
                                // culture.
                                AccodaTesto(System.IO.File.GetLastWriteTimeUtc(File.FileInserito.FullName).ToString(), FontStyle.Regular);


                                // Both digests are computed over the full file content by the
                                // Utilita helpers, so large files make this loop slow.
                                AccodaTesto("    Impronta MD5: ", FontStyle.Bold);
                                AccodaTesto(Utilita.GetHashFile_MD5(File.FileInserito.FullName) + Environment.NewLine, FontStyle.Regular);

                                AccodaTesto("Impronta SHA256: ", FontStyle.Bold);
                                AccodaTesto(Utilita.GetHashFile_Sha256(File.FileInserito.FullName) + Environment.NewLine + Environment.NewLine, FontStyle.Regular);
                            }
                        }
                        // Il testo accodato sposta i segnaposto seguenti: si ricerca dall'inizio.
                        Index = rtb.rtbDoc.Text.IndexOf("[?", 0);
                        break;

                    case "DataLuogo":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetDataLuogo(AvvocatoFirmatario.CodUtente, false));
                        break;

                    case "LuogoData":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetLuogoData(AvvocatoFirmatario.CodUtente));
                        break;

                    case "Luogo":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetLuogo(AvvocatoFirmatario.CodUtente));
                        break;

                    case "FirmaAvvocato":
                        Index = SostituisciTesto(Index, IndEnd, AttestazioneConformità.GetCognomeNomeAvvocato(AvvocatoFirmatario));
                        break;

                    default:
                        Index = SostituisciTesto(Index, IndEnd, "...");
                        break;
                }
            }
        }

        /// <summary>
        /// Inserts text at the caret in the chosen style. It keeps the family and size of the
        /// current selection font and changes only the style. StileDaImpostare.Value requires a
        /// non-null style, and every call here passes one. After the assignment the caret sits
        /// after the inserted text, so consecutive calls append in sequence.
        /// </summary>
        private void AccodaTesto(string StringaDaAccodare, FontStyle? StileDaImpostare = null)
        {
            //Mi posiziono alla fine
            rtb.rtbDoc.Select(rtb.rtbDoc.SelectionStart, 0);

            //Imposto lo stile
            rtb.rtbDoc.SelectionFont = new Font(rtb.rtbDoc.SelectionFont.FontFamily, rtb.rtbDoc.SelectionFont.SizeInPoints, StileDaImpostare.Value);

            //Accodo informazioni
            rtb.rtbDoc.SelectedText = StringaDaAccodare;
        }

        /// <summary>
        /// The selection covers the whole token including both brackets. Example: with
        /// PositionStart 5 and PositionEnd 12, the length is 12-5+2 = 9 characters, exactly
        /// "[?Luogo?]". It returns the first remaining "[?" searched from position 0, or -1 when
        /// none is left, which ends the caller's loop.
        /// </summary>
        private int SostituisciTesto(int PositionStart, int PositionEnd, string StringaDaAccodare)
        {
            //Seleziono la posizione interessata (compresi [? e ?])
            rtb.rtbDoc.Select(PositionStart, PositionEnd - PositionStart + 2);
            rtb.rtbDoc.SelectedText = StringaDaAccodare;

            //Ridò indice di dove mi devo trovare
            return rtb.rtbDoc.Text.IndexOf("[?", 0);
        }

        private void _btnImporta_Click(object sender, EventArgs e)
        {
            //Pulisco eventualmente il colore di sfondo di qualcosa
            rtb.rtbDoc.SelectAll();
            // Clears any background highlight over the whole document so it does not reach the
            // PDF.
            rtb.rtbDoc.SelectionBackColor = Color.White;
            rtb.rtbDoc.DeselectAll();

            //Lo genero
            rtb.CreaPDF();
            // Must match OutputFolderPath and OutputFileNameWithoutExt set in importaRtf plus the
            // ".pdf" extension.
            PathFileGenerato = Path.Combine(VariabiliGlobali.strPathTempLocale, "Attestazione di conformità.pdf");

            // Setting DialogResult closes the form when it is shown as a modal dialog, and the
            // caller then reads PathFileGenerato.
            this.DialogResult = DialogResult.OK;
        }

        private void _btnAbort_Click(object sender, EventArgs e)
        {
            // An empty path tells the caller that no document was produced.
            PathFileGenerato = "";
            this.DialogResult = DialogResult.Cancel;
        }

        private void GeneratoreConformità_Shown(object sender, EventArgs e)
        {
            // Warns on first display that fields without data were filled with "..." and that the
            // whole text must be checked before import.
            MessageBox.Show("Verificare attentamente l'intero documento generato.\r\nI campi sono stati automaticamente compilati con le relative informazioni, se presenti.\nViceversa sono stati apposti i '...'. ", "ATTENZIONE!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
