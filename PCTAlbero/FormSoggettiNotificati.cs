/*
 * Dialog that collects the notified subjects (tax code, PEC address, PEC registry) for an
 * attachment and edits the list the caller passes in. The constructor picks the mode from the
 * attachment type's maximum. With a maximum of 1 the subject grid is hidden and the form shrinks
 * to a single-record editor; otherwise rows are added to and removed from that grid. The lower
 * grid is filled from the agenda database with either the recipients of this practice's
 * notifications or the whole address book, and a double-click copies a contact into the input
 * fields. BtnSalva_Click validates those fields, then updates, inserts or only appends in memory,
 * depending on the mode and on whether an attachment id exists, and CloseIfPossible asks for
 * confirmation before closing with fewer subjects than the minimum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using PCTLib;
using DevComponents.DotNetBar.Controls;
using Utilities;
using Utilities.Codifica;

namespace PCTAlbero
{
    public partial class FormSoggettiNotificati : Form
    {
        /// <summary>
        /// Chosen in the constructor: UnSoloSoggetto when the attachment type allows at most one
        /// subject, SoggettiMultipli otherwise.
        /// </summary>
        public enum ModalitàForm
        {
            UnSoloSoggetto,
            SoggettiMultipli
        }

        /// <summary>
        /// Captions paired with the icons of ListaIcone by CambiaAspettoBtnAnnulla; the designer
        /// uses the CHIUDI caption as the starting text.
        /// </summary>
        private const String BtnAnnulla_ANNULLA = "Annulla";
        private const String BtnAnnulla_CHIUDI = "Chiudi";

        /// <summary>
        /// Captions for BtnSalva; the designer starts it with AGGIUNGI, the multi-subject look.
        /// </summary>
        private const String BtnSalva_SALVA = "Salva";
        private const String BtnSalva_AGGIUNGI = "Aggiungi";

        private enum AspettoBtnAnnulla
        {
            Annulla,
            Chiudi
        }

        private enum AspettoBtnSalva
        {
            Aggiungi,
            Salva
        }

        /// <summary>
        /// Same list object the caller passed to the constructor, so every Add and Remove made here
        /// is visible to the caller.
        /// </summary>
        public List<SoggettoNotificato> SoggettiNotificati;
        /// <summary>
        /// Used as the filter of the notification query in CaricaOlvRubrica.
        /// </summary>
        public Int64 CodPraticaCorrente;
        /// <summary>
        /// Passed to SoggettoNotificato.InsertIntoDB when a subject is saved against an existing
        /// attachment.
        /// </summary>
        public Int64 IdPctCorrente;
        public FormSoggettiNotificati.ModalitàForm ModalitàAttiva;
        /// <summary>
        /// Copied from the attachment type; CloseIfPossible and the remove handler compare the list
        /// count with this minimum.
        /// </summary>
        private int NumeroMinimoSoggettiDaInserire;
        private int NumeroMassimoSoggettiDaInserire;
        /// <summary>
        /// Height right after InitializeComponent. AggiornaAltezzaForm always subtracts from this
        /// value, so calling it again never shrinks the form twice.
        /// </summary>
        private int AltezzaInizialeForm;
        /// <summary>
        /// When null, BtnSalva_Click only appends new subjects to the list in memory and does no
        /// insert.
        /// </summary>
        private Int64? IdAllegatoCorrente;

        /// <summary>
        /// One row of the lower grid, filled from either query in CaricaOlvRubrica; the grid
        /// columns bind to these field names through AspectName, so renaming a field empties its
        /// column.
        /// </summary>
        public struct ContattoRubrica
        {
            /// <summary>
            /// Empty when the whole address book is shown, because that query has no Descrizione
            /// column.
            /// </summary>
            public String DescrizioneNotificazione;
            public Int64? CodUtente;
            public String CodiceFiscale;
            public String EmailPEC;
            public String Nominativo;
            public RegistroPEC RegistroPec;
        }

        public FormSoggettiNotificati(List<SoggettoNotificato> SoggettiNotificati, TipologiaAllegato TipologiaDiAllegato, Int64 IdPctCorrente, Int64 CodPraticaCorrente, Int64? IdAllegatoCorrente, String NomeDelFile)
        {
            InitializeComponent();
            // Fills the @NomeDelFile placeholder of the designer's label with the file name; this
            // needs InitializeComponent to have run first.
            LblNomeFile.Text = LblNomeFile.Text.ReplaceIgnoreCase("@NomeDelFile", NomeDelFile);
            // Captured before GestisciVisibilitàPannelli hides anything, so it is the full
            // designed height.
            AltezzaInizialeForm = Height;
            this.CodPraticaCorrente = CodPraticaCorrente;
            this.IdPctCorrente = IdPctCorrente;
            this.IdAllegatoCorrente = IdAllegatoCorrente;
            this.SoggettiNotificati = SoggettiNotificati;
            // A maximum of exactly 1 gives the single-subject mode; any other maximum gives the
            // grid mode.
            ModalitàAttiva = TipologiaDiAllegato.GetNumeroMassimoSoggettiNotificati() == 1 ? ModalitàForm.UnSoloSoggetto : ModalitàForm.SoggettiMultipli;
            NumeroMinimoSoggettiDaInserire = TipologiaDiAllegato.GetNumeroMinimoSoggettiNotificati();
            NumeroMassimoSoggettiDaInserire = TipologiaDiAllegato.GetNumeroMassimoSoggettiNotificati();

            // The address-book registry column shows RegistroPEC.Sigla, while the subject grid's
            // registry column turns the enum into its combo text.
            ColRegistroPec.AspectToStringConverter = new AspectToStringConverterDelegate(GetSiglaRegistro);
            ColSoggettiRegistro.AspectToStringConverter = new AspectToStringConverterDelegate(RegistroPecEnumToString);
        }

        private void FormSoggettiNotificati_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            GestisciVisibilitàPannelli();
            AggiornaEnableChkSoloContattiPEC();
            try
            {
                CaricaComboRegistriPec();
                CaricaOlvRubrica(true);

                // This branch reads the visibility that GestisciVisibilitàPannelli has just set,
                // so those calls must stay in this order; in single mode the fields are filled
                // from the first subject instead of loading the grid.
                if (OlvSoggettiNotificati.Visible)
                {
                    CaricaSoggettiNotificati(true);
                }
                else
                {
                    CaricaDatiSoggettoNotificato();
                }
            }
            finally
            {
                // The finally restores the normal cursor even when a database load throws.
                Cursor = Cursors.Default;
            }         
        }

        /// <summary>
        /// Used after an add in grid mode; SelectedIndex -1 leaves no registry chosen, so the next
        /// save must pick one again.
        /// </summary>
        private void PulisciCampi()
        {
            TxtCodiceFiscale.Clear();
            TxtIndirizzoPec.Clear();
            CmbRegistriPEC.SelectedIndex = -1;
        }

        /// <summary>
        /// The PEC-only filter is used only by the address-book query, so the box is enabled only
        /// while that option is checked.
        /// </summary>
        private void AggiornaEnableChkSoloContattiPEC()
        {
            ChkSoloContattiConPEC.Enabled = RbMostraRubrica.Checked;
        }

        private void GestisciVisibilitàPannelli()
        {
            if (ModalitàAttiva == ModalitàForm.UnSoloSoggetto)
            {
                //l'utente vede solo una form senza griglie
                CambiaAspettoBtnAnnulla(AspettoBtnAnnulla.Annulla);
                CambiaAspettoBtnSalva(AspettoBtnSalva.Salva);
                // Single mode hides the upper title and the subject grid, then shrinks the form by
                // their heights.
                PnlTitoloInAlto.Visible = false;
                OlvSoggettiNotificati.Visible = false;
                AggiornaAltezzaForm();
            }
            else
            {
                //l'utente vede la form con in griglie e si possono inserire piu soggetti
                CambiaAspettoBtnAnnulla(AspettoBtnAnnulla.Chiudi);
                CambiaAspettoBtnSalva(AspettoBtnSalva.Aggiungi);
            }
        }

        /// <summary>
        /// Example: in single mode PnlTitoloInAlto (30) and OlvSoggettiNotificati (120) are hidden,
        /// so 150 pixels come off the starting height and the docked panels close the gap. Only
        /// direct children of the form are scanned.
        /// </summary>
        private void AggiornaAltezzaForm()
        {
            int SommaAltezzeControlliDaSottrarre = 0;

            foreach (Control C in Controls)
            {
                if (C is Panel || C is ObjectListView)
                {
                    if (!C.Visible)
                    {
                        SommaAltezzeControlliDaSottrarre += C.Height;
                    }
                }
            }
            Height = AltezzaInizialeForm - SommaAltezzeControlliDaSottrarre;
        }    
        
        /// <summary>
        /// Converter for the address-book registry column; a contact with no registry has a null
        /// value and shows an empty cell.
        /// </summary>
        private String GetSiglaRegistro(object CellValue)
        {
            if (CellValue != null)
            {
                return (CellValue as RegistroPEC).Sigla;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Converter for the subject grid's registry column; the cast expects the cell value to be
        /// a RegistroPecMinisteriale.
        /// </summary>
        private String RegistroPecEnumToString(object CellValue)
        {
            return ((SoggettoNotificato.RegistroPecMinisteriale)CellValue).ToTextForCombos();
        }        
        
        /// <summary>
        /// Rebuilds the address-book grid on each call. The radio buttons choose between two
        /// queries on the agenda database, and the check box narrows only the second one.
        /// </summary>
        private void CaricaOlvRubrica(bool FirstLoad = false)
        {
            #region Query per caricamento rubrica
            String SqlRubrica = "";
            if (RbMostraDestinatariNotificazioni.Checked)
            {
                // Recipients of every notification of the current practice, with the notification
                // description, which is read below only in this mode.
                SqlRubrica = "SELECT NotificazioniPec.Descrizione, Destinatari.CodUtente,  ";
                SqlRubrica += " Destinatari.Cognome + ' ' +  Destinatari.Nome as Nominativo, ";
                SqlRubrica += " Destinatari.CodiceFiscale, Destinatari.Email as EmailPEC, Destinatari.IdRegistroPec ";
                SqlRubrica += "FROM NotificazioniPec INNER JOIN NotificazioniDestinatari AS Destinatari ON (Destinatari.IdNotificazione = notificazioniPec.ID) ";
                SqlRubrica += " WHERE NotificazioniPEC.CodPratica = " + CodPraticaCorrente.ToString();
            }
            else if (RbMostraRubrica.Checked)
            {
                SqlRubrica = "SELECT CodUtente, Cognome + ' ' + Nome as Nominativo, CodiceFiscale, EmailPEC, IdRegistroPec FROM AnagraficaUtente ";
                if (ChkSoloContattiConPEC.Checked)
                {
                    // LEN(EmailPEC) > 0 drops empty addresses and NULL ones, since LEN of NULL is
                    // NULL and the comparison is then not true.
                    SqlRubrica += " WHERE LEN(EmailPEC) > 0";
                }
            }
            #endregion

            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SqlRubrica, null, false);

            List<ContattoRubrica> Lista = new List<ContattoRubrica>();
            foreach (DataRow Riga in dt.Rows)
            {
                ContattoRubrica Contatto = new ContattoRubrica();
                Contatto.CodUtente = Riga["CodUtente"] == DBNull.Value ? (Int64?)null : Convert.ToInt64(Riga["CodUtente"]);
                Contatto.Nominativo = Riga["Nominativo"].ToString();
                // Tax codes are upper-cased, matching the upper-case tax-code box they are copied
                // into, and PEC addresses are lower-cased.
                Contatto.CodiceFiscale = Riga["CodiceFiscale"].ToString().ToUpper();
                Contatto.EmailPEC = Riga["EmailPEC"].ToString().ToLower();
                // The registry id is read as Int16 and widened to Int64? for
                // RegistroPEC.GetRegistro; a NULL id is passed on as null.
                Int16? IdReg = Riga["IdRegistroPec"] == DBNull.Value ? (Int16?)null : Convert.ToInt16(Riga["IdRegistroPec"]);
                Contatto.RegistroPec = RegistroPEC.GetRegistro(IdReg.HasValue ? (Int64?)IdReg.Value : (Int64?)null);
                Contatto.DescrizioneNotificazione = RbMostraDestinatariNotificazioni.Checked ? Riga["Descrizione"].ToString() : "";
                Lista.Add(Contatto);
            }
            OlvRubrica.SuspendLayout();
            Utilita.CaricaOlv(OlvRubrica, Lista, false);
            // The description column is shown only for notification recipients; RebuildColumns
            // applies the IsVisible change.
            ColDescrizioneNotificazione.IsVisible = RbMostraDestinatariNotificazioni.Checked;
            OlvRubrica.RebuildColumns();        
            OlvRubrica.Refresh();

            // Only the first load sorts by notification description; later reloads do not sort
            // here.
            if (FirstLoad)
            {
                OlvRubrica.Sort(ColDescrizioneNotificazione, SortOrder.Ascending);
            }
            OlvRubrica.ResumeLayout();
        }
        /// <summary>
        /// Reloads the subject grid from the shared list, clears any selection and re-evaluates the
        /// remove button, which the empty selection disables.
        /// </summary>
        private void CaricaSoggettiNotificati(bool FirstLoad = false)
        {           
            Utilita.CaricaOlv(OlvSoggettiNotificati, SoggettiNotificati, false);

            if (FirstLoad)
            {
                OlvSoggettiNotificati.Sort(ColSoggettiCodiceFiscale, SortOrder.Ascending);
            }

            OlvSoggettiNotificati.SelectedObjects.Clear();
            OlvSoggettiNotificati.SelectedIndices.Clear();
            AggiornaAbilitazioneTasti();
        }

        /// <summary>
        /// The remove button is enabled only with a selected row and focus on the grid or on the
        /// button itself; the SelectionChanged, Enter and Leave handlers call this so the state
        /// follows focus.
        /// </summary>
        private void AggiornaAbilitazioneTasti()
        {
            BtnRimuoviSoggettoNotificato.Enabled = OlvSoggettiNotificati.SelectedObjects.Count > 0 && (OlvSoggettiNotificati.Focused || BtnRimuoviSoggettoNotificato.Focused);
        }

        /// <summary>
        /// One entry per RegistroPecMinisteriale value, shown through ToTextForCombos and valued by
        /// the enum itself; 5 is only the initial capacity.
        /// </summary>
        private void CaricaComboRegistriPec()
        {            
            List<KeyValuePair<String, SoggettoNotificato.RegistroPecMinisteriale>> RegistriPec = new List<KeyValuePair<string, SoggettoNotificato.RegistroPecMinisteriale>>(5);
            foreach (SoggettoNotificato.RegistroPecMinisteriale Registro in Enum.GetValues(typeof(SoggettoNotificato.RegistroPecMinisteriale)))
            {
                RegistriPec.Add(new KeyValuePair<String, SoggettoNotificato.RegistroPecMinisteriale>(Registro.ToTextForCombos(), Registro));
            }            
            CmbRegistriPEC.DataSource = RegistriPec;
            CmbRegistriPEC.DisplayMember = "Key";
            CmbRegistriPEC.ValueMember = "Value";
            // Binding selects the first item, so the index is reset to -1 to start with no
            // registry, which DatiSoggettoValidi then requires.
            CmbRegistriPEC.SelectedIndex = -1;
        }
        
        /// <summary>
        /// Each keystroke restarts the 350 ms timer, so the filter runs once typing pauses for that
        /// long.
        /// </summary>
        private void TxtFiltro_TextChanged(object sender, EventArgs e)
        {
            if (TimerFiltro.Enabled)
            {
                TimerFiltro.Stop();
            }
            TimerFiltro.Start();
        }

        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            ApplicaFiltroGriglia();
        }

        /// <summary>
        /// The timer is stopped first so the filter is applied once per pause. Blank or
        /// whitespace-only text removes the filter; otherwise rows are matched on Nominativo with
        /// ContainsIgnoreCase against the untrimmed text, so " Ros" keeps its leading space.
        /// </summary>
        private void ApplicaFiltroGriglia()
        {
            TimerFiltro.Stop();

            if (TxtFiltro.Text.Trim().Length == 0)
            {
                OlvRubrica.ModelFilter = null;
            }
            else
            {
                OlvRubrica.ModelFilter = new ModelFilter(x => ((ContattoRubrica)x).Nominativo.ContainsIgnoreCase(TxtFiltro.Text));
            }
        }
        /// <summary>
        /// Clearing the text raises TextChanged and starts the timer; applying at once then stops
        /// it and shows the unfiltered grid immediately.
        /// </summary>
        private void PulisciFiltroGriglia()
        {
            TxtFiltro.Clear();
            label2.Focus();
            ApplicaFiltroGriglia();
        }
        
        private void TxtFiltro_ButtonCustomClick(object sender, EventArgs e)
        {
            PulisciFiltroGriglia();
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            CloseIfPossible();          
        }

        /// <summary>
        /// Sets caption and icon together; the icon keys are the names given to ListaIcone images
        /// in the designer.
        /// </summary>
        private void CambiaAspettoBtnAnnulla(AspettoBtnAnnulla AspettoDaImpostare)
        {
            switch (AspettoDaImpostare)
            {
                case AspettoBtnAnnulla.Annulla:
                    BtnAnnulla.Text = BtnAnnulla_ANNULLA;
                    BtnAnnulla.Image = ListaIcone.Images["Annulla.png"];
                    break;
                case AspettoBtnAnnulla.Chiudi:
                    BtnAnnulla.Text = BtnAnnulla_CHIUDI;
                    BtnAnnulla.Image = ListaIcone.Images["Chiudi.png"];
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same pairing for BtnSalva: Aggiungi in grid mode, Salva in single mode.
        /// </summary>
        private void CambiaAspettoBtnSalva(AspettoBtnSalva AspettoDaImpostare)
        {
            switch (AspettoDaImpostare)
            {
                case AspettoBtnSalva.Aggiungi:
                    BtnSalva.Text = BtnSalva_AGGIUNGI;
                    BtnSalva.Image = ListaIcone.Images["Aggiungi.png"];
                    break;
                case AspettoBtnSalva.Salva:
                    BtnSalva.Text = BtnSalva_SALVA;
                    BtnSalva.Image = ListaIcone.Images["Salva.png"];
                    break;                
                default:
                    break;
            }
        }
        /// <summary>
        /// Example: a minimum of 1 and an empty list brings up the prompt, whose default button is
        /// No; No keeps the form open, Yes closes it. The wording uses the maximum: 1 asks for the
        /// subject, otherwise for at least one.
        /// </summary>
        private void CloseIfPossible()
        { 
            if (NumeroMinimoSoggettiDaInserire > SoggettiNotificati.Count)
            {
                String DescrizioneSoggetti = NumeroMassimoSoggettiDaInserire == 1 ? "del Soggetto Notificato" : "di almeno 1 Soggetto Notificato";
                if (MessageBox.Show("E' necessario inserire i dati " + DescrizioneSoggetti + ".\nSi desidera annullare?\n\nPremendo sì, l'allegato non verrà inserito.", "Confermare annullamento", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }
            Close();
        }

        /// <summary>
        /// Shared by both radio buttons. A switch raises CheckedChanged on both, and only the one
        /// now checked acts, so the grid is reloaded once, after the filter is cleared.
        /// </summary>
        private void RbContattiRubrica_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                AggiornaEnableChkSoloContattiPEC();
                PulisciFiltroGriglia();
                CaricaOlvRubrica();
            }
        }

        private void ChkSoloContattiConPEC_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads with the new PEC-only setting; the box is enabled only in full address-book
            // mode.
            CaricaOlvRubrica(false);
        }

        /// <summary>
        /// Copies the selected contact into the input fields without saving; the user still presses
        /// BtnSalva.
        /// </summary>
        private void OlvRubrica_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (OlvRubrica.SelectedObjects.Count == 1)
            {
                // ContattoRubrica is a struct, so this unboxes a copy of the row.
                ContattoRubrica Contatto = (ContattoRubrica)OlvRubrica.SelectedObject;
                TxtCodiceFiscale.Text = Contatto.CodiceFiscale;
                TxtIndirizzoPec.Text = Contatto.EmailPEC;
                if (Contatto.RegistroPec == null)
                {
                    CmbRegistriPEC.SelectedIndex = -1;
                }
                else
                {
                    // The combo's values are enum members, so the contact's RegistroPEC is
                    // converted with GetRegistroPecMinisteriale before selecting.
                    CmbRegistriPEC.SelectedValue = Contatto.RegistroPec.GetRegistroPecMinisteriale();
                }
            }
        }

        /// <summary>
        /// Single mode: pre-fills the fields from the first subject; with an empty list the fields
        /// stay blank and saving will append.
        /// </summary>
        private void CaricaDatiSoggettoNotificato()
        {
            if (SoggettiNotificati.Count > 0)
            {
                TxtCodiceFiscale.Text = SoggettiNotificati[0].CodiceFiscale;
                TxtIndirizzoPec.Text = SoggettiNotificati[0].IndirizzoPEC;
                CmbRegistriPEC.SelectedValue = SoggettiNotificati[0].RegistroIndirizzoPec;
            }
        }

        private void OlvSoggettiNotificati_SelectionChanged(object sender, EventArgs e)
        {
            AggiornaAbilitazioneTasti();
        }

        /// <summary>
        /// After validation there are three paths: single mode with an existing subject updates it
        /// through UpdateOnDb; grid mode with an attachment id inserts into the database and
        /// appends only on success; every other case appends in memory only.
        /// </summary>
        private void BtnSalva_Click(object sender, EventArgs e)
        {
            if (DatiSoggettoValidi())
            {
                Boolean RisultatoInserimento = false;
                String CodiceFiscale = TxtCodiceFiscale.Text;
                String IndirizzoPec = TxtIndirizzoPec.Text;
                SoggettoNotificato.RegistroPecMinisteriale RegistroSelezionato = GetRegistroSelezionato();
                if (ModalitàAttiva == ModalitàForm.UnSoloSoggetto && SoggettiNotificati.Count > 0)
                {
                    RisultatoInserimento = SoggettiNotificati[0].UpdateOnDb(CodiceFiscale, IndirizzoPec, RegistroSelezionato);
                    if (RisultatoInserimento)
                    {
                        MessageBox.Show("I dati del soggetto sono stati aggiornati", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Si è verificato un problema durante il salvataggio.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    SoggettoNotificato NuovoSoggetto = new SoggettoNotificato(CodiceFiscale, IndirizzoPec, RegistroSelezionato);
                    if (ModalitàAttiva == ModalitàForm.SoggettiMultipli && IdAllegatoCorrente.HasValue)
                    {
                        RisultatoInserimento = SoggettoNotificato.InsertIntoDB(NuovoSoggetto, IdAllegatoCorrente.Value, IdPctCorrente);
                        if (RisultatoInserimento)
                        {
                           SoggettiNotificati.Add(NuovoSoggetto);
                        }
                        else
                        {
                            MessageBox.Show("Si è verificato un problema durante il salvataggio.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        SoggettiNotificati.Add(NuovoSoggetto);
                    }

                }
                // Single mode then tries to close, which needs no prompt once the list reaches the
                // minimum; grid mode clears the fields and refreshes the grid for the next entry.
                if (ModalitàAttiva == ModalitàForm.UnSoloSoggetto)
                {
                    CloseIfPossible();
                }
                else
                {
                    PulisciCampi();
                    CaricaSoggettiNotificati(false);
                }
            }
        }
        /// <summary>
        /// Unboxes the combo value, so it must run only after DatiSoggettoValidi has required a
        /// selection.
        /// </summary>
        private SoggettoNotificato.RegistroPecMinisteriale GetRegistroSelezionato()
        {
            return (SoggettoNotificato.RegistroPecMinisteriale)CmbRegistriPEC.SelectedValue;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, setting an error icon and focus on
        /// that field. The tax code passes if VerificaCFPIva accepts it with either flag value.
        /// </summary>
        private bool DatiSoggettoValidi()
        {
            ErrorProv.Clear();
            // Trimmed text is written back, so the values that are compared and saved have no
            // surrounding spaces.
            TxtCodiceFiscale.Text = TxtCodiceFiscale.Text.Trim();
            TxtIndirizzoPec.Text = TxtIndirizzoPec.Text.Trim();
            //verifico codice fiscale valido
            if (!Utilities.CodiceFiscale.VerificaCFPIva(TxtCodiceFiscale.Text, true) &&
                !Utilities.CodiceFiscale.VerificaCFPIva(TxtCodiceFiscale.Text, false))
            {
                ErrorProv.SetError(TxtCodiceFiscale, "Codice fiscale non valido");
                TxtCodiceFiscale.Focus();
                return false;
            }
            
            //verifico indirizzo mail
            if (!Utilita.VerificaIndirizzoMail(TxtIndirizzoPec.Text))
            {
                ErrorProv.SetError(TxtIndirizzoPec, "Verificare l'indirizzo P.E.C. inserito");
                TxtIndirizzoPec.Focus();
                return false;
            }

            //se la modalità è di inserimento di soggetti multipli
            //verifico che l'indirizzo non sia già presente 
            if (ModalitàAttiva == ModalitàForm.SoggettiMultipli)
            {
                //ciclo per verificare che l'indirizzo non sia già presente
                SoggettoNotificato EsisteSoggetto = SoggettiNotificati.FirstOrDefault(Sogg => Sogg.IndirizzoPEC.EqualsIgnoreCase(TxtIndirizzoPec.Text));
                // Run only in grid mode, comparing with EqualsIgnoreCase; in single mode re-saving
                // the existing subject's own address passes.
                if (EsisteSoggetto != null)
                {
                    ErrorProv.SetError(TxtIndirizzoPec, "E' già presente un Soggetto Notificato con l'indirizzo P.E.C. specificato.");
                    TxtIndirizzoPec.Focus();
                    return false;
                }
            }

            //verifico che sia stato scelto un registro
            if (CmbRegistriPEC.SelectedIndex < 0)
            {
                ErrorProv.SetError(CmbRegistriPEC, "Selezionare un Registro PEC");
                CmbRegistriPEC.Focus();
                return false;
            }            
            return true;
        }

        /// <summary>
        /// An empty string removes the error icon from that control; the text and selection
        /// handlers call this so an error disappears as soon as its field changes.
        /// </summary>
        private void PulisciErrorProvider(Control Controllo)
        {
            ErrorProv.SetError(Controllo, "");
        }

        private void TxtCodiceFiscale_TextChanged(object sender, EventArgs e)
        {
            PulisciErrorProvider(TxtCodiceFiscale);
        }

        private void TxtIndirizzoPec_TextChanged(object sender, EventArgs e)
        {
            PulisciErrorProvider(TxtIndirizzoPec);
        }

        private void CmbRegistriPEC_SelectedIndexChanged(object sender, EventArgs e)
        {
            PulisciErrorProvider(CmbRegistriPEC);
        }

        /// <summary>
        /// Guards in order: no selection; then the minimum, but only when an attachment id exists,
        /// e.g. minimum 1 with one subject is refused; then confirmation. The list and grid change
        /// only after DeleteFromDB succeeds.
        /// </summary>
        private void BtnEliminaSoggettoNotificato_Click(object sender, EventArgs e)
        {
            if (OlvSoggettiNotificati.SelectedObjects.Count == 0)
            {
                return;
            }

            if (IdAllegatoCorrente.HasValue && SoggettiNotificati.Count <= NumeroMinimoSoggettiDaInserire)
            {
                MessageBox.Show("Non è possibile rimuovere l'unico Soggetto Notificato dell'elenco.\nDeve sempre essercene uno.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show("Si conferma la rimozione del Soggetto Notificato selezionato dall'elenco?", "Confermare rimozione", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            SoggettoNotificato SoggSelezionato = (SoggettoNotificato)OlvSoggettiNotificati.SelectedObject;
            if (SoggSelezionato.DeleteFromDB())
            {
                SoggettiNotificati.Remove(SoggSelezionato);
                CaricaSoggettiNotificati(false);
                MessageBox.Show("Il Soggetto Notificato è stato rimosso dall'elenco.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("Si è verificato un problema durante la rimozione.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// PerformClick raises Click only when the button can be selected, so Delete works only
        /// while AggiornaAbilitazioneTasti keeps the button enabled.
        /// </summary>
        private void OlvSoggettiNotificati_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                BtnRimuoviSoggettoNotificato.PerformClick();
            }
        }

        private void OlvSoggettiNotificati_Leave(object sender, EventArgs e)
        {
            AggiornaAbilitazioneTasti();
        }

        private void BtnRimuoviSoggettoNotificato_Enter(object sender, EventArgs e)
        {
            AggiornaAbilitazioneTasti();
        }

        private void OlvSoggettiNotificati_Enter(object sender, EventArgs e)
        {
            AggiornaAbilitazioneTasti();
        }
    }
}
