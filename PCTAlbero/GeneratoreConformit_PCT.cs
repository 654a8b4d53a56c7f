/*
 * Builds a conformity attestation: loads an RTF template from the Modelli folder beside the
 * executable, replaces each "[?Name?]" placeholder with data about the signing lawyer, the case
 * and its attachments, and lets the user edit the result. Unknown placeholders become "..." and
 * the form warns the user when it appears. The Importa button exports a PDF to the local temp
 * folder, puts its path in PathFileGenerato and closes the form with OK.
 */
using PCTLib;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PCTAlbero
{
    public partial class GeneratoreConformitàPCT : Form
    {
        #region DATI DEL FORM
        /// <summary>
        /// Holds only the attachments whose Conformità flag is true, filtered in the constructor.
        /// </summary>
        private List<AllegatoBusta> AllegatiPct;
        private Utilities.Avvocato AvvocatoFirmatario;
        private long CodPratica;
        #endregion

        /// <summary>
        /// Set only by the Importa button, so callers should read it only after an OK result.
        /// </summary>
        public string PathFileGenerato;

        public GeneratoreConformitàPCT(long CodPratica, List<AllegatoBusta> AllegatiPct, Utilities.Avvocato AvvocatoFirmatario)
        {
            InitializeComponent();
            this.Cursor = Cursors.WaitCursor;
            this.AllegatiPct = (from Alleg in AllegatiPct where Alleg.Conformità == true select Alleg).ToList();
            this.AvvocatoFirmatario = AvvocatoFirmatario;
            this.CodPratica = CodPratica;

            // Filling the placeholders scrolls through the text, so the caret is then moved back
            // to the start.
            importaRtf();
            rtb.rtbDoc.Select(0, 0);
            rtb.rtbDoc.ScrollToCaret();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The PDF output folder and name are set here; _btnImporta_Click later rebuilds the same
        /// path from strPathTempLocale and the full defaultNameConformità.
        /// </summary>
        private void importaRtf()
        {
            rtb.rtbDoc.LoadFile(System.IO.Path.Combine(Application.StartupPath, "Modelli\\Conformita.rtf"));
            rtb.AbilitaPDF(true);
            rtb.OutputFolderPath = Utilities.VariabiliGlobali.strPathTempLocale;
            rtb.OutputFileNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(Comuni.defaultNameConformità);
            importaDati();
        }

        /// <summary>
        /// Each pass finds "[?", the next "?]" after it, and selects the name between them. For
        /// "[?OrdineAvvocato?]" at index 10, "?]" is at 26, so the selection is 12 for 14
        /// characters; SostituisciTesto then replaces 26-10+2 = 18 characters, the whole token.
        /// </summary>
        private void importaDati()
        {
            int Posizione = rtb.rtbDoc.Text.IndexOf("[?");
            while (Posizione != -1)
            {
                int PosizioneFine = rtb.rtbDoc.Text.IndexOf("?]", Posizione);
                rtb.rtbDoc.Select(Posizione + 2, PosizioneFine - Posizione - 2);
                rtb.rtbDoc.ScrollToCaret();

                switch (rtb.rtbDoc.SelectedText)
                {
                    case "AnagraficaAvvocato":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetAnagraficaAvvocato(AvvocatoFirmatario));
                        break;

                    case "NominativoCliente":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetNominativoClienteAttivo(CodPratica, true));
                        break;

                    case "NRG_Ufficio_Attesto":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetNumeroRuoloAndUfficio(CodPratica, false, true));
                        break;

                    case "OrdineAvvocato":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetOrdineAvvocato(AvvocatoFirmatario));
                        break;

                    case "ElencoAllegati":
                        // One numbered line per attachment, e.g. "1) name - type" plus "   -
                        // Descrizione: ..." when a description is present.
                        string ElencoAllegati = "";
                        for (int i = 0; i < AllegatiPct.Count; i++)
                        {
                            AllegatoBusta Alleg = AllegatiPct[i];
                            ElencoAllegati += (i + 1) + ") " + Alleg.file.Name + " - " + Alleg.TipoFile.ToText() + (string.IsNullOrWhiteSpace(Alleg.Descrizione) ? "" : "   - Descrizione: " + Alleg.Descrizione) + System.Environment.NewLine;
                        }
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, ElencoAllegati);
                        break;

                    case "ImprontaFiles":
                        // This placeholder is removed and gets no text.
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, "");
                        break;

                    case "DataLuogo":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetDataLuogo(AvvocatoFirmatario.CodUtente, false));
                        break;

                    case "LuogoData":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetLuogoData(AvvocatoFirmatario.CodUtente));
                        break;

                    case "FirmaAvvocato":
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, Utilities.AttestazioneConformità.GetCognomeNomeAvvocato(AvvocatoFirmatario));
                        break;

                    default:
                        Posizione = SostituisciTesto(Posizione, PosizioneFine, "...");
                        break;
                }
            }
        }

        /// <summary>
        /// Collapses the selection to the caret, keeps the current font family and size with the
        /// given style, and inserts the text there; a null style throws at .Value.
        /// </summary>
        private void AccodaTesto(string StringaDaAccodare, System.Drawing.FontStyle? StileDaImpostare = null)
        {
            rtb.rtbDoc.Select(rtb.rtbDoc.SelectionStart, 0);
            rtb.rtbDoc.SelectionFont = new System.Drawing.Font(rtb.rtbDoc.SelectionFont.FontFamily, rtb.rtbDoc.SelectionFont.SizeInPoints, StileDaImpostare.Value);
            rtb.rtbDoc.SelectedText = StringaDaAccodare;
        }

        /// <summary>
        /// Replaces the whole token, brackets included, and restarts the search from index 0, so
        /// any "[?" in inserted text is handled on a later pass; -1 ends the loop in importaDati.
        /// </summary>
        private int SostituisciTesto(int PositionStart, int PositionEnd, string StringaDaAccodare)
        {
            rtb.rtbDoc.Select(PositionStart, PositionEnd - PositionStart + 2);
            rtb.rtbDoc.SelectedText = StringaDaAccodare;
            return rtb.rtbDoc.Text.IndexOf("[?", 0);
        }

        #region BUTTONS

        /// <summary>
        /// The whole text is given a white background before export so that no highlight colour
        /// reaches the PDF.
        /// </summary>
        private void _btnImporta_Click(object sender, System.EventArgs e)
        {
            rtb.rtbDoc.SelectAll();
            rtb.rtbDoc.SelectionBackColor = System.Drawing.Color.White;
            rtb.rtbDoc.DeselectAll();
            rtb.CreaPDF();
            PathFileGenerato = System.IO.Path.Combine(Utilities.VariabiliGlobali.strPathTempLocale, Comuni.defaultNameConformità);
            // Setting DialogResult closes the modal form and returns OK to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void _btnAbort_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion BUTTONS

        /// <summary>
        /// Runs once when the form is first shown, after the template has already been filled.
        /// </summary>
        private void GeneratoreConformità_Shown(object sender, System.EventArgs e)
        {
            MessageBox.Show("Verificare attentamente l'intero documento generato.\r\nI campi sono stati automaticamente compilati con le relative informazioni, se presenti.\nViceversa sono stati apposti i '...'. ", "ATTENZIONE!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
