/*
 * Shows one saved email draft (EmailBozza) for editing and sending: subject, HTML body,
 * recipients, attachments, sender account, signer, footer signature and two send options. Most
 * edits are written at once to the EmailBozze table with OleDb UPDATE statements keyed by the
 * draft ID, and are mirrored on the draft object in memory, which every method reads through the
 * BozzaCorrente field. The constructor fills the sender and signer combos first, then the two
 * lists, then persists the chosen sender and signer, and finally loads the text fields. Combo
 * handlers are detached while loading so that filling a combo does not write to the database.
 * Sending runs the PossoInviare checks, then an InvioMail retry loop; after a successful send the
 * draft is deleted and the window closes, while closing saves pending text and the column layouts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;

using Utilities;
using Utilities.UI;
using BrightIdeasSoftware;
using System.Linq.Expressions;

namespace Utilities
{
    /// <summary>
    /// One instance edits one draft, passed to the constructor and kept in BozzaCorrente for the
    /// life of the form.
    /// </summary>
    public class FormInvioEmailGenerica : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true in BtnInviaEmail_Click just before the success message, so code that opened
        /// the form can read it once the form has closed.
        /// </summary>
        public bool EmailInviata;

        /// <summary>
        /// 1024 * 1024 bytes.
        /// </summary>
        private const long MegaByte = 1048576;
        /// <summary>
        /// The draft being edited; its ID is the key of every UPDATE in this form, and its Allegati
        /// and Destinatari lists are what the two ObjectListViews show.
        /// </summary>
        private EmailBozza BozzaCorrente;

        public bool MailInviata;
        /// <summary>
        /// Maps each recipient column to a short id, so a saved column layout is matched by id
        /// rather than by position.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColDestDestinatari;
        /// <summary>
        /// Same mapping for the attachment columns, built in InizializzaListViewLayout.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColAllegati;

        #region Inizializzazione
        /// <summary>
        /// The parameter has the same name as the field, so inside the constructor BozzaCorrente
        /// means the parameter; the field is set through this.BozzaCorrente, and both hold the same
        /// object afterwards.
        /// </summary>
        public FormInvioEmailGenerica(EmailBozza BozzaCorrente)
        {
            // Chiamata richiesta da Progettazione Windows Form.
            InitializeComponent();

            // Aggiungere qualsiasi istruzione di inizializzazione dopo la chiamata a InitializeComponent()
            InizializzaListViewLayout();
            // Restores the saved column widths, order and sort for the recipient list, using the
            // ids built just above.
            LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormInvioPec_Destinatari,OlvDestinatari, IdColDestDestinatari);
            LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormInvioPec_Allegati,OlvAllegati, IdColAllegati);
            // The DaFirmare column shows its boolean as text through BooleanToSiNo instead of the
            // raw True/False.
            ColDaFirmare.AspectToStringConverter = BooleanToSiNo;
            // The size column receives the raw byte count and shows it formatted by
            // FormattaDimensioneInBytes.
            ColDimensioneFile.AspectToStringConverter = FormattaDimensioneInBytes;
            // The image list is looked up by the key that EstensioneGetter returns, so each file
            // name shows the icon for its extension.
            OlvAllegati.SmallImageList = VarUtilities.IconeSmall;
            ColNomeFile.ImageGetter = EstensioneGetter;
            // Must be assigned before the Carica* calls below, which all read the draft.
            this.BozzaCorrente = BozzaCorrente;
            // Picks the sender that matches the draft, or none, and updates the draft in memory
            // only, because the combo's handler is detached during loading.
            CaricaComboMittente();
            // With this combo's SelectedIndexChanged detached during loading, ScegliAvvMittente
            // does not run at startup, so the sender comes from the draft and not from the signer.
            CaricaComboFirmatario();
            CaricaComboFirmeInCalce();
            // The lists are loaded before the signer combo is enabled, because its enabled state
            // depends on the attachments flagged for signing.
            CaricaOlvDestinatari(true,true);
            CaricaOlvAllegati(true,true);
            // The size label needs the attachments loaded by the previous line.
            AggiornaDimensioneBusta();
            // Writes the signer tax code picked by CaricaComboFirmatario to the database row.
            AggiornaFirmatarioSelezionato();
            // Re-reads the sender from the combo and writes it to the row, clearing the stored
            // sender when no account matched.
            AggiornaMittenteSelezionato();
            // Setting the checkboxes here raises their CheckedChanged handlers when the value
            // changes, and those handlers write the value back to the draft row.
            CaricaDatiBozza();
            AggiornaAbilitazioneCmbFirmatario();
            // A draft tied to a telematic process has fixed recipients and attachments: those
            // panels are disabled, signing checkboxes are hidden, and the options label and
            // checkbox rows (TlpMain rows 1 and 2) are collapsed to zero height.
            if (BozzaCorrente.IdProcessoTelematico != null)
            {
                PnlLblDestinatari.Enabled = false;
                PnlOlvDestinatari.Enabled = false;
                PnlLblAllegatiGenerici.Enabled = false;
                PnlOlvAllegati.Enabled = false;
                ColDaFirmare.CheckBoxes = false;
                OlvAllegati.CheckBoxes = false;
                TlpMain.RowStyles[1].Height = 0;
                TlpMain.RowStyles[2].Height = 0;
            }
        }

        /// <summary>
        /// Builds the column-to-id maps that SetLayout and SaveLayout use for both lists. It must
        /// run before the SetLayout calls in the constructor, and the same ids are used when saving
        /// and restoring.
        /// </summary>
        private void InizializzaListViewLayout()
        {
            // The ids do not follow the designer order: ColEmail is the first designer column but
            // has id 4, while ColCognomeDest has id 0.
            IdColDestDestinatari = new Dictionary<ColumnHeader, short>()
            {{ColCognomeDest,0},{ColNome,1},{ColCF,2},{ColPIva,3},{ColEmail,4}};

            // Ids 0 to 3 for the attachment columns; they are used by both SetLayout in the
            // constructor and SaveLayout on closing.
            IdColAllegati = new Dictionary<ColumnHeader, short>()
            {{ColDaFirmare,0},{ColDataInserimento,1},{ColDimensioneFile,2},{ColNomeFile,3}};
        }

        #endregion

        #region Conversioni Testo in ListView
        private string FormattaDimensioneInBytes(object CellValue)
        {
            return Utilita.FormattaDimensioneFile(Convert.ToDouble(CellValue));
        }

        /// <summary>
        /// The DaFirmare aspect is cast straight to bool, so this converter suits only boolean
        /// columns.
        /// </summary>
        private string BooleanToSiNo(object CellValue)
        {
            return Utilita.FormattaBooleanToSiNo((bool)CellValue);
        }

        /// <summary>
        /// ImageGetter receives the row object; the returned extension is used as the key into the
        /// small image list.
        /// </summary>
        private string EstensioneGetter(object CellValue)
        {
            return ((AllegatoEmailBozza)CellValue).Estensione;
        }
        #endregion

        /// <summary>
        /// The delete button is enabled when at least one recipient is selected.
        /// </summary>
        private void GestisciTastiDestinatari()
        {
            BtnDelDestinatari.Enabled = OlvDestinatari.SelectedObjects.Count>0;
        }

        /// <summary>
        /// Open and show-folder act on SelectedObject, so they are enabled only for exactly one
        /// selected row.
        /// </summary>
        private void GestisciTastiAllegati()
        {
            BtnDelAllegato.Enabled = OlvAllegati.SelectedObjects.Count > 0;
            BtnApriAllegato.Enabled = OlvAllegati.SelectedObjects.Count == 1;
            BtnMostraCartellaAllegato.Enabled = OlvAllegati.SelectedObjects.Count == 1;
        }

        #region Eventi controlli

        /// <summary>
        /// Moves focus off the splitter after it is dragged.
        /// </summary>
        private void SplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            LblFirmatario.Focus();
        }

        private void FormNotificazionePEC_SizeChanged(object sender, EventArgs e)
        {
        }

        private void OlvDestinatari_SelectionChanged(object sender, EventArgs e)
        {
            GestisciTastiDestinatari();
        }

        private void OlvAllegati_SelectionChanged(object sender, EventArgs e)
        {
            GestisciTastiAllegati();
        }

        /// <summary>
        /// PerformClick does nothing while the button is disabled, so Delete with no selection is
        /// ignored.
        /// </summary>
        private void OlvDestinatari_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                BtnDelDestinatari.PerformClick();
            }
        }

        /// <summary>
        /// Delete and Return go through the buttons, so they follow the same enabled rules: Return
        /// opens a file only when exactly one attachment is selected.
        /// </summary>
        private void OlvAllegati_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                BtnDelAllegato.PerformClick();
            }
            else if (e.KeyCode == Keys.Return)
            {
                BtnApriAllegato.PerformClick();
            }
        }

        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves pending subject or body text and the list
            // layouts.
            this.Close();
        }
        #endregion

        #region Combo Mittente
        /// <summary>
        /// Fills the sender combo with the accounts available for sending and selects the one saved
        /// on the draft, if any.
        /// </summary>
        private void CaricaComboMittente()
        {
            try
            {
                // The handler is detached while the list is rebuilt, so that setting SelectedIndex
                // below does not write the sender to the database; it is attached again at the end
                // of the try block.
                CmbMittente.SelectedIndexChanged -= CmbMittente_SelectedIndexChanged;
                List<AccountEmail> Elenco = DbUtils.GetAccountsEmail_PerInvio(false);
                // Cognome => Nome => IsPecPredefinita => Tipologia (non pec per ultime) => Email
                Elenco = Elenco.OrderBy(o => o.Cognome).ThenBy(o => o.Nome).ThenBy(o => !o.IsPecPredefinita).ThenBy(o => o.Tipologia == TipologiaAccount.Normale).ThenBy(o => o.Email).ToList();

                CmbMittente.Items.Clear();
                foreach (AccountEmail Account in Elenco)
                {
                    // Each item keeps the AccountEmail as its Key and the name with address as its
                    // text; GetAccountEmailInCombo unwraps the Key.
                    CmbMittente.Items.Add(new ComboBoxItem(Account, Account.NominativoAndMail));
                }

                if (CmbMittente.Items.Count > 0)
                {
                    // The combo has accounts, so any earlier error icon is cleared before the
                    // selection is decided.
                    ImpostaValiditaMittente(true);
                    // Start with no selection, so a draft whose saved sender no longer matches any
                    // account ends up with no sender and the combo is flagged as invalid.
                    CmbMittente.SelectedIndex = -1;
                    // A saved sender matches only when both the user code and the address match;
                    // the address is compared ignoring case.
                    if (!string.IsNullOrEmpty(BozzaCorrente.EmailMittente) && BozzaCorrente.CodUtenteMittente != null)
                    {
                        // The scan stops at the first match; for example, with accounts [A, B, C]
                        // and the draft matching B, index 1 is selected.
                        for (int i = 0; i < CmbMittente.Items.Count; i++)
                        {
                            AccountEmail Account = GetAccountEmailInCombo(i);
                            if (BozzaCorrente.CodUtenteMittente != null && BozzaCorrente.CodUtenteMittente.Value == Account.CodUtente && BozzaCorrente.EmailMittente.EqualsIgnoreCase(Account.Email))
                            {
                                CmbMittente.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // This only updates the draft in memory; the constructor persists the result
                    // afterwards through AggiornaMittenteSelezionato.
                    AggiornaMittenteFromCombo();
                }
                else
                {
                    ImpostaValiditaMittente(false);
                }

                // Attached again only after the selection and the draft are settled, so later
                // selection changes save the sender.
                CmbMittente.SelectedIndexChanged += CmbMittente_SelectedIndexChanged;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore durante il caricamento dell'elenco Avvocati Mittenti.\nDettaglio errore: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Combo Firmatario
        /// <summary>
        /// Fills the signer combo with lawyers who have a tax code and selects the draft's signer,
        /// the logged-in user, or the first entry, in that order of preference.
        /// </summary>
        private void CaricaComboFirmatario()
        {
            // Detached so that the initial selection below does not trigger the save and the
            // sender auto-selection of CmbFirmatario_SelectedIndexChanged.
            CmbFirmatario.SelectedIndexChanged -= CmbFirmatario_SelectedIndexChanged;
            try
            {
                List<Avvocato> Elenco = DbUtils.GetAvvocatiConCodiceFiscale();
                // Sorted by the displayed text, which combines the name and tax code.
                Elenco = Elenco.OrderBy(o => o.NominativoAndCodFisc).ToList();
                // The items are the Avvocato objects themselves, since the code below casts
                // Items[i] and SelectedItem straight to Avvocato; CodUtente and
                // NominativoAndCodFisc are given as value and display members.
                Utilita.CaricaCombo(CmbFirmatario, Elenco, "CodUtente", "NominativoAndCodFisc",false,true);
                if (CmbFirmatario.Items.Count > 0)
                {
                    // Falls back to the first signer; a signer saved on the draft takes
                    // precedence, otherwise the logged-in user, if that user is in the list.
                    CmbFirmatario.SelectedIndex = 0;
                    if (!string.IsNullOrEmpty(BozzaCorrente.CodiceFiscFirmatario)) //Ci sono gia' impostazioni salvate
                    {
                        for (int i = 0; i < CmbFirmatario.Items.Count; i++)
                        {
                            // Tax codes are compared exactly, with case, unlike the sender
                            // address, which ignores case.
                            if (BozzaCorrente.CodiceFiscFirmatario == ((Avvocato)CmbFirmatario.Items[i]).CodiceFiscale)
                            {
                                CmbFirmatario.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < CmbFirmatario.Items.Count; i++)
                        {
                            if (VariabiliGlobali.CodUtenteLoggato == ((Avvocato)CmbFirmatario.Items[i]).CodUtente)
                            {
                                CmbFirmatario.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                // The chosen tax code is written to the draft in memory only; the constructor
                // persists it afterwards through AggiornaFirmatarioSelezionato.
                BozzaCorrente.CodiceFiscFirmatario = GetCodFiscFirmatarioSelezionato();
                // Attached again only at the end of the try block, after the initial selection and
                // the in-memory tax code are set.
                CmbFirmatario.SelectedIndexChanged += CmbFirmatario_SelectedIndexChanged;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore durante il caricamento dell'elenco avvocati firmatari.\nDettaglio errore: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The read-only text box, when visible, takes precedence over the combo. Returns an empty
        /// string when the combo has no items.
        /// </summary>
        private string GetCodFiscFirmatarioSelezionato()
        {
            if (TxtFirmatario.Visible)
            {
                return TxtFirmatario.Text;
            }
            else if (CmbFirmatario.Items.Count > 0)
            {
                // After loading with at least one item, SelectedIndex is at least 0, so
                // SelectedItem holds an Avvocato here.
                return ((Avvocato)CmbFirmatario.SelectedItem).CodiceFiscale;
            }
            else
                return "";
        }
        #endregion

        #region Gestione Mittente Selezionato
        private void AggiornaMittenteFromCombo()
        {
            // No accounts at all gives a null address, while accounts with none selected give an
            // empty address and show the error icon.
            if (CmbMittente.Items.Count == 0)
            {
                // With no accounts the draft gets no user code and a null address.
                BozzaCorrente.CodUtenteMittente = null;
                BozzaCorrente.EmailMittente = null;
            }
            else
            {
                AccountEmail AccountMittente = GetSelectedAccountEmailInComboMittente();
                if (AccountMittente == null)
                {
                    BozzaCorrente.CodUtenteMittente = null;
                    BozzaCorrente.EmailMittente = "";
                    ImpostaValiditaMittente(false);
                }
                else
                {
                    // The user code and the address are copied together, so the draft's sender
                    // always names one account from the combo.
                    BozzaCorrente.CodUtenteMittente = AccountMittente.CodUtente;
                    BozzaCorrente.EmailMittente = AccountMittente.Email;

                    ImpostaValiditaMittente(true);
                }
            }
        }

        /// <summary>
        /// Takes the signer from the text box or the combo, stores it on the draft, then writes it
        /// to the row; database errors are logged and not shown.
        /// </summary>
        private void AggiornaFirmatarioSelezionato()
        {
            string NuovoCodFisc = GetCodFiscFirmatarioSelezionato();
            BozzaCorrente.CodiceFiscFirmatario = NuovoCodFisc;
            try
            {
                // OleDb binds parameters by position, not by name, so the parameters must be added
                // in the same order as the placeholders appear in the query text.
                List<OleDbParameter> Parametri = new List<OleDbParameter>();
                // A null tax code is stored as an empty string.
                Parametri.Add(new OleDbParameter("CodFiscaleFirmatario", NuovoCodFisc ?? ""));
                Parametri.Add(new OleDbParameter("IdBozza", BozzaCorrente.ID));
                // The UPDATE is keyed only by the draft ID, so it changes one row at most.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailBozze SET CodFiscaleFirmatario = @CodFiscaleFirmatario WHERE ID = @IdBozza", Parametri);
            }
            catch (Exception exc)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, exc);
            }
        }

        /// <summary>
        /// Refreshes the draft from the combo first, so the row written below always matches what
        /// the combo shows.
        /// </summary>
        private void AggiornaMittenteSelezionato()
        {
            AggiornaMittenteFromCombo();
            try
            {
                List<OleDbParameter> Parametri = new List<OleDbParameter>();
                // With no sender, the user code is stored as DBNull and the address as an empty
                // string.
                if (BozzaCorrente.CodUtenteMittente == null)
                {
                    // The parameter order, user code, then address, then ID, matches the
                    // placeholders in the UPDATE text.
                    Parametri.Add(new OleDbParameter("CodUtenteMittente", DBNull.Value));
                    Parametri.Add(new OleDbParameter("EmailMittente", ""));
                }
                else //il controllo di validita' viene fatto prima di chiamare questo metodo
                {
                    Parametri.Add(new OleDbParameter("CodUtenteMittente", BozzaCorrente.CodUtenteMittente));
                    Parametri.Add(new OleDbParameter("EmailMittente", BozzaCorrente.EmailMittente));
                }
                // The ID goes last because it fills the WHERE placeholder, which comes after the
                // SET placeholders.
                Parametri.Add(new OleDbParameter("IdBozza", BozzaCorrente.ID));

                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailBozze SET CodUtenteMittente = @CodUtenteMittente, EmailMittente = @EmailMittente WHERE ID = @IdBozza", Parametri);
            }
            catch (Exception exc)
            {
                // Errors are written to the log under the PCT_Database type and not shown to the
                // user.
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, exc);
            }
        }

        /// <summary>
        /// On first load it selects the logged-in user's account; otherwise it moves the sender to
        /// the first account owned by the chosen signer. Setting SelectedIndex raises
        /// CmbMittente_SelectedIndexChanged, which saves the new sender when that handler is
        /// attached.
        /// </summary>
        private void ScegliAvvMittente(bool PrimoCaricamento)
        {
            int i;
            long? CodUtente;
            if (PrimoCaricamento)
            {
                //Provo a mettere come avvocato del mittente quello loggatto
                for (i = 0; i < CmbMittente.Items.Count; i++)
                {
                    if (VariabiliGlobali.CodUtenteLoggato == (CodUtente = GetAccountEmailInCombo(i).CodUtente))
                    {
                        CmbMittente.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                //Se l'avvocato selezionato è nella lista di quelli selezionabili come mittente, metto quello - altrimenti non modifico la selezione
                if (CmbFirmatario.SelectedItem != null && (CmbFirmatario.SelectedItem as Avvocato).CodUtente > 0)
                {
                    for (i = 0; i < CmbMittente.Items.Count; i++)
                    {
                        if ((CmbFirmatario.SelectedItem as Avvocato).CodUtente == (CodUtente = GetAccountEmailInCombo(i).CodUtente))
                        {
                            CmbMittente.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the AccountEmail stored as the Key of the item; an index out of range throws.
        /// </summary>
        private AccountEmail GetAccountEmailInCombo(int index)
        {
            return (AccountEmail)((ComboBoxItem)CmbMittente.Items[index]).Key;
        }

        /// <summary>
        /// Returns null when nothing is selected, so callers must check for null before using the
        /// account.
        /// </summary>
        private AccountEmail GetSelectedAccountEmailInComboMittente()
        {
            if (CmbMittente.SelectedIndex == -1)
                return null;
            else
                return (AccountEmail)((ComboBoxItem)CmbMittente.SelectedItem).Key;
        }

        /// <summary>
        /// Shows or clears the error icon next to the sender combo.
        /// </summary>
        private void ImpostaValiditaMittente(bool Valido)
        {
            if (Valido)
            {
                // Clear removes every error on this provider, not only the one set on CmbMittente.
                ErrorProvider.Clear();
            }
            else
            {
                // The icon sits on the right of the combo, centred vertically.
                ErrorProvider.SetIconAlignment(CmbMittente, ErrorIconAlignment.MiddleRight);
                // Distinguishes an empty account list from accounts that exist but none of which
                // is selected.
                string MsgErrore = CmbMittente.Items.Count > 0 ? "Selezionare un account mittente" : "Non sono presenti utenti in rubrica con la PEC correttamente configurata!";
                ErrorProvider.SetError(CmbMittente, MsgErrore);
            }
        }

        /// <summary>
        /// Saves the signer first, then tries to move the sender to the signer's own account.
        /// </summary>
        private void CmbFirmatario_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaFirmatarioSelezionato();
            ScegliAvvMittente(false);
        }

        /// <summary>
        /// Raised for both user and code selections once the handler is attached, and each one
        /// rewrites the sender in the database.
        /// </summary>
        private void CmbMittente_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaMittenteSelezionato();
        }
        #endregion

        #region Caricamento ObjectListView

        /// <summary>
        /// Reloads the attachment list, optionally rereading it from the database first, and
        /// refreshes the attachment buttons.
        /// </summary>
        private void CaricaOlvAllegati( bool PrimoAvvio, bool RileggiDatiDalDb)
        {
            // Evaluated before the reload, on the list currently held by the draft. Rows are
            // sorted by file name when that list is empty, or on first load when no saved sort
            // exists.
            bool SortIniziale = (BozzaCorrente.Allegati.Count == 0 || (PrimoAvvio && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormInvioPec_Allegati)));

            if (RileggiDatiDalDb)
            {
                // Replaces the draft's attachments with the rows stored for this draft.
                BozzaCorrente.LeggiAllegatiDaDb();
            }

            Utilita.CaricaOlv(OlvAllegati, BozzaCorrente.Allegati,false);
            if (SortIniziale)
                OlvAllegati.Sort(ColNomeFile, SortOrder.Ascending);

            // The buttons are re-evaluated because the reload may change which rows are selected.
            GestisciTastiAllegati();
        }

        private void CaricaOlvDestinatari(bool PrimoAvvio, bool RileggiDatiDalDb)
        {
            // As for the attachments, this is decided from the current in-memory list, before the
            // recipients are reread.
            bool SortIniziale = (BozzaCorrente.Destinatari.Count == 0 || (PrimoAvvio && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormInvioPec_Destinatari)));
            
            if (RileggiDatiDalDb)
            {
                // The recipient list is replaced by a fresh list read by the draft ID.
                BozzaCorrente.Destinatari = DestinatarioEmail.GetDestinatariEmailBozza(BozzaCorrente.ID);
            }

            Utilita.CaricaOlv(OlvDestinatari, BozzaCorrente.Destinatari,false);
            if (SortIniziale)
                OlvDestinatari.Sort(ColCognomeDest, SortOrder.Ascending);

            GestisciTastiDestinatari();
        }
        #endregion

        #region Aggiunta e rimozione allegati/destinatari
        /// <summary>
        /// Adds files to the draft, then refreshes the list and size label from the draft in memory
        /// without rereading the database.
        /// </summary>
        private void BtnAddAllegato_Click(object sender, EventArgs e)
        {
            // All file types are allowed, both in the file dialog and in the case-file picker.
            List<OpenFileDialogFast.TipoFile> Estensioni = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.TuttiIfile };
            string[] PathSelezionati = new string[0];
            // Without a case file a plain file dialog is used; with one, documents are picked from
            // that case file. An empty array means nothing was chosen and nothing happens.
            if (BozzaCorrente.CodPratica == null)
            {
                // The dialog allows several files to be picked at once.
                OpenFileDialog OFD = OpenFileDialogFast.Create(Estensioni, true, "Selezionare i file da allegare");
                // The dialog starts from the folder remembered for this section, and the folder is
                // stored again only when the user confirms.
                Utilita.SetPercorsoSfoglia(OFD, Utilita.SezioneAgenda.EmailGeneriche);
                if (OFD.ShowDialog() == DialogResult.OK)
                {
                    Utilita.UpdatePercorsoSfoglia(OFD, Utilita.SezioneAgenda.EmailGeneriche);
                    PathSelezionati = OFD.FileNames;
                }
            }
            else
            {
                // The case-file picker is given the case file code, so only its documents are
                // offered.
                PathSelezionati = FormSelezioneDocumenti.ConsentiSceltaDocumenti(BozzaCorrente.CodPratica.Value, Estensioni, true, "Selezionare i file da allegare", "", Utilita.SezioneAgenda.EmailGeneriche);
            }

            if (PathSelezionati.Length > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                // Returns how many files were imported. The list and size label are refreshed only
                // when at least one file was imported.
                int NumeroAllegatiImportati = EmailBozza.SalvaAllegati(PathSelezionati, DateTime.Now, BozzaCorrente);
                this.Cursor = Cursors.Default;
                if (NumeroAllegatiImportati > 0)
                {
                    // The draft's modification date is updated only when at least one file was
                    // imported.
                    BozzaCorrente.AggiornaDataUltimaModifica();
                    MessageBox.Show("Allegati aggiunti con successo: " + NumeroAllegatiImportati, "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CaricaOlvAllegati(false,false);
                    AggiornaDimensioneBusta();
                }
            }
        }

        /// <summary>
        /// Deletes the selected attachments after confirmation and reports how many were removed,
        /// counting each one whose EliminaAllegato returns true.
        /// </summary>
        private void BtnDelAllegato_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Confermare l'eliminazione degli allegati selezionati? \nL'operazione non è reversibile.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                int NAllegatiRimossi = 0;
                // Each selected row is handled separately, so one failure does not stop the
                // others.
                foreach (AllegatoEmailBozza Allegato in OlvAllegati.SelectedObjects)
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (Allegato.EliminaAllegato())
                        NAllegatiRimossi++;
                    this.Cursor = Cursors.Default;
                }
                if (NAllegatiRimossi == 0)
                {
                    MessageBox.Show("Nessun allegato è stato eliminato", "Operazione fallita", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    BozzaCorrente.AggiornaDataUltimaModifica();
                    // SelectedObjects is read before the list is reloaded, so it still holds the
                    // original selection. For example, 5 selected and 3 removed reports 2 not
                    // deleted.
                    if (NAllegatiRimossi == OlvAllegati.SelectedObjects.Count)
                    {
                        MessageBox.Show("Allegati eliminati con successo", "Operazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Allegati eliminati con successo: " + NAllegatiRimossi + "\nAllegati non eliminati: " + (OlvAllegati.SelectedObjects.Count - NAllegatiRimossi), "Operazione completata con errori", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // The list is rebuilt from the draft in memory; the database is not reread.
                    CaricaOlvAllegati(false,false);
                    AggiornaDimensioneBusta();
                }
                // Runs even when nothing was removed, so the signer combo matches whatever
                // attachments remain flagged.
                AggiornaAbilitazioneCmbFirmatario();
            }
        }

        private void BtnApriAllegato_Click(object sender, EventArgs e)
        {
            // Uses SelectedObject, which is why the open button is enabled only with exactly one
            // selected row.
            Utilita.ApriFile((OlvAllegati.SelectedObject as AllegatoEmailBozza).file, true, false, VarUtilities.LogType.Generico, false);
        }

        private void OlvAllegati_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The checkbox is bound to DaFirmare. Date and size are updated only when
            // SetDaFirmareFlag returns true, but the signer combo is re-evaluated in every case.
            AllegatoEmailBozza Allegato = (AllegatoEmailBozza)((OLVListItem)e.Item).RowObject;
            if (Allegato.SetDaFirmareFlag(e.Item.Checked))
            {
                BozzaCorrente.AggiornaDataUltimaModifica();
                AggiornaDimensioneBusta();
            }
            AggiornaAbilitazioneCmbFirmatario();
        }

        private void AggiornaAbilitazioneCmbFirmatario()
        {
            // The signer is only relevant when at least one attachment is to be signed.
            CmbFirmatario.Enabled = BozzaCorrente.Allegati.Any(All => All.DaFirmare);
        }

        private void OlvAllegati_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click goes through the button, so it does nothing when the button is
            // disabled, that is, unless exactly one row is selected.
            BtnApriAllegato.PerformClick();
        }

        #endregion

        #region Invio

        /// <summary>
        /// Runs the checks before sending and returns false at the first one that fails. Along the
        /// way it may clear signing flags, trims the subject, may store the per-user warning
        /// setting, and finally asks for confirmation.
        /// </summary>
        private bool PossoInviare(AccountEmail AccountMittente)
        {
            if (BozzaCorrente.Destinatari.Count == 0)
            {
                MessageBox.Show("E' necessario inserire almeno un destinatario", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Tests the draft and not AccountMittente; the two are kept in step with the combo by
            // AggiornaMittenteFromCombo.
            if (BozzaCorrente.CodUtenteMittente == null)
            {
                MessageBox.Show("E' necessario selezionare il mittente", "Dati mancanti", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Se ho scelto di firmare un file originale, ma NON il relativo file .p7m impostato che non verra' firmato
            foreach (AllegatoEmailBozza AllegatoOrig in BozzaCorrente.Allegati)
            {
                // For example, with contratto.pdf flagged and contratto.pdf.p7m also attached, the
                // .pdf flag is set to false. Extensions and paths are compared with case.
                if (AllegatoOrig.DaFirmare && !AllegatoOrig.file.Extension.Equals(".p7m"))
                {
                    foreach (AllegatoEmailBozza AllegatoFirmato in BozzaCorrente.Allegati)
                    {
                        if ((AllegatoOrig.file.FullName + ".p7m").Equals(AllegatoFirmato.file.FullName))
                        {
                            AllegatoOrig.DaFirmare = false;
                        }
                    }
                }
            }

            //Controllo oggetto mail vuoto
            TxtOggettoMail.Text = TxtOggettoMail.Text.Trim();
            if (string.IsNullOrEmpty(TxtOggettoMail.Text))
            {
                if (MessageBox.Show("L'oggetto della mail è vuoto. Inviare comunque?", "Avviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    TxtOggettoMail.Focus();
                    return false;
                }
            }

            //Avviso sul tipo di account mittente (PEC / non PEC)
            bool AvvisoMailGenerica_PecNonPec_Disattivato = false;
            // The PEC/non-PEC warning is shown unless this per-user parameter is true; ticking
            // "don't show again" stores "true" for the logged-in user.
            SettingsDB.GetParamConfig_Boolean(ref AvvisoMailGenerica_PecNonPec_Disattivato, VarUtilities.ParametriDB.AvvisoMailGenerica_PecNonPec_Disattivato, VariabiliGlobali.CodUtenteLoggato);
            if (!AvvisoMailGenerica_PecNonPec_Disattivato)
            {
                string MessaggioAvviso = "";
                // The wording depends only on the sender account type; recipients are not checked.
                if (AccountMittente.Tipologia == TipologiaAccount.Pec)
                {
                    MessaggioAvviso = "Si sta per inviare una mail da un account P.E.C.\n\nSi consiglia di selezionare come destinatari esclusivamente indirizzi P.E.C.";
                }
                else
                {
                    MessaggioAvviso = "Si sta per inviare una mail da un account di posta normale (non-P.E.C.)\n\nSi consiglia di selezionare come destinatari esclusivamente indirizzi di posta normale (non-P.E.C.)";
                }
                PopupDisabilitabile popup = new PopupDisabilitabile(MessaggioAvviso, "Avviso", 180);
                popup.ShowDialog();
                if (popup.NonVisualizzarePiu)
                {
                    SettingsDB.SetParamConfig(VarUtilities.ParametriDB.AvvisoMailGenerica_PecNonPec_Disattivato, "true", VariabiliGlobali.CodUtenteLoggato);
                }
            }

            string Messaggio = "";
            // The size used for the warning comes from the draft, the same value shown in the size
            // label.
            long Size = BozzaCorrente.GetDimensioneBusta();
            // 5 * 1048576 = 5,242,880 bytes. Only envelopes strictly larger than this get the
            // extra warning about send time.
            if (Size > (5 * MegaByte))
            {
                Messaggio = "In base alla dimensione totale della mail (" + Utilita.FormattaDimensioneFile(Size) + "), l'invio potrebbe durare alcuni minuti. \n\n";
            }
            // Clicking OK gives true; Cancel or closing the box gives false.
            return MessageBox.Show(Messaggio + "Confermare l'invio della busta?", "Conferma invio", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// Removes the selected recipients from the database in one call, then rereads the list.
        /// </summary>
        private void BtnDelDestinatari_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Confermare la rimozione dei destinatari selezionati?", "CONFERMA RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                List<string> ListaDestDaEliminare = new List<string>();
                // Every selected recipient is collected before the delete call, so they are
                // removed together.
                foreach (DestinatarioEmail Dest in OlvDestinatari.SelectedObjects)
                {
                    // Recipient ids are passed as strings.
                    ListaDestDaEliminare.Add(Dest.ID.ToString());
                }

                // When the delete call returns false, nothing is refreshed and no message is
                // shown.
                if (DestinatarioEmail.EliminaDestinatari(ListaDestDaEliminare))
                {
                    BozzaCorrente.AggiornaDataUltimaModifica();
                    MessageBox.Show("Eliminazione completata con successo", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The list is reread (RileggiDatiDalDb true) because the rows were removed in
                    // the database and not in memory.
                    CaricaOlvDestinatari(false, true);
                    // Called after the recipients have been reread from the database, so the
                    // summary field is built from the saved rows.
                    BozzaCorrente.AggiornaElencoDestinatari(); //aggiorna anche il campo Destinatari in qualsiasi email/notificazione/Prospetti che ne fa uso
                }
            }
        }
        private void BtnInviaEmail_Click(object sender, EventArgs e)
        {
            // Starts as Errore, so the draft is never deleted when the checks in PossoInviare
            // fail.
            InvioMail.RisultatoInvio Risultato = InvioMail.RisultatoInvio.Errore;
            AccountEmail AccountMittente = GetSelectedAccountEmailInComboMittente();
            VarUtilities.FirmaEmail FirmaSelezionata = GetSelectedFirmaEmailInComboFirmaInCalce();

            //Controlli su campi obbligatori prima di procedere
            if (PossoInviare(AccountMittente))
            {
                // One InvioMail is built with the draft, signer and sender, and reused for every
                // retry; the signer is null if the combo holds no Avvocato.
                InvioMail InvioMail = new InvioMail(BozzaCorrente, CmbFirmatario.SelectedItem as Avvocato, AccountMittente);
                // Retries until success. A user cancel ends the loop without a message, and any
                // other failure asks whether to retry.
                while (Risultato != InvioMail.RisultatoInvio.Successo)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The wait cursor covers the whole send; the result decides whether the loop
                    // ends.
                    Risultato = InvioMail.InviaEmail_RegistraInvioSulDB(this);
                    this.Cursor = Cursors.Default;

                    if (Risultato == InvioMail.RisultatoInvio.Successo)
                    {
                        this.EmailInviata = true;
                        MessageBox.Show("Mail inviata con successo", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break; //Mail inviata e tutto ok
                    }
                    else //C'e' stato un errore o l'utente ha annullato
                    {
                        //Messaggio da mostrare - l'annullo non lo mostro
                        if (Risultato == InvioMail.RisultatoInvio.AnnullatoDaUtente || MessageBox.Show("Si è verificato un errore durante l'invio della mail. Ritentare l'invio?", "SCEGLIERE COME PROSEGUIRE", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            break; //Errore di invio mail e ha chiuso la finestra
                        }
                    }
                }
            }
            // Only after a successful send is the draft removed and the window closed.
            if (Risultato == InvioMail.RisultatoInvio.Successo)
            {
                // The draft is deleted before the window closes, so FormClosing runs after the
                // deletion.
                EmailBozza.EliminaBozza(BozzaCorrente);
                this.Close();
            }
        }

        #endregion

        #region Aggiunta nuovi destinatari


        /// <summary>
        /// Opens the recipient editor for this draft and, unless it was cancelled, rereads the
        /// recipients from the database.
        /// </summary>
        private void BtnAddDestinatari_Click(object sender, EventArgs e)
        {
            FormDestinatariEmail formInsDestinatarioMail = new FormDestinatariEmail(BozzaCorrente);
            formInsDestinatarioMail.ShowDialog();
            if (!formInsDestinatarioMail.TastoAnnullaPremuto)
            {
                BozzaCorrente.AggiornaDataUltimaModifica();
                CaricaOlvDestinatari(false, true);
                // Runs after the reread, so the summary is built from the rows just loaded.
                BozzaCorrente.AggiornaElencoDestinatari();//aggiorna anche il campo Destinatari in qualsiasi email/notificazione/Prospetti che ne fa uso
            }
        }
        /// <summary>
        /// SelectionChangeCommitted is raised only for user choices, not programmatic ones, so the
        /// modification date is bumped only when the user picks a signer that differs from the
        /// draft.
        /// </summary>
        private void CmbFirmatario_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if ((CmbFirmatario.SelectedItem as Avvocato).CodiceFiscale != BozzaCorrente.CodiceFiscFirmatario)
            {
                BozzaCorrente.AggiornaDataUltimaModifica();
            }
        }

        /// <summary>
        /// As for the signer, only a user choice whose user code differs from the draft bumps the
        /// modification date.
        /// </summary>
        private void CmbMittente_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (GetSelectedAccountEmailInComboMittente().CodUtente != BozzaCorrente.CodUtenteMittente)
            {
                BozzaCorrente.AggiornaDataUltimaModifica();
            }
        }
        #endregion

        #region Gestione Dimensioni Busta

        /// <summary>
        /// Shows the total computed by the draft, so it changes after adding, removing or flagging
        /// attachments or changing the clear-copy option.
        /// </summary>
        private void AggiornaDimensioneBusta()
        {
            long dimensioneTotale = BozzaCorrente.GetDimensioneBusta();
            string dimensioneFormattata = Utilita.FormattaDimensioneFile(dimensioneTotale);
            LblDimensioneBusta.Text = "Dimensione totale allegati: " + dimensioneFormattata;
        }
        /// <summary>
        /// Writes the clear-copy flag to the row and updates the draft only if at least one row
        /// changed.
        /// </summary>
        private void ChkAllegaFileInChiaro_CheckedChanged(object sender, EventArgs e)
        {
            List<OleDbParameter> Param = new List<OleDbParameter>();
            // The parameter order matches the placeholders: the flag first, the ID last.
            Param.Add(new OleDbParameter("AllegaFileInChiaro", ChkAllegaFileInChiaro.Checked));
            Param.Add(new OleDbParameter("Id", BozzaCorrente.ID));

            if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailBozze SET AllegaFileInChiaro = @AllegaFileInChiaro WHERE ID = @Id", Param) > 0)
            {
                // The in-memory flag changes only when the row was updated, and the size label is
                // refreshed after it.
                BozzaCorrente.AllegaFileInChiaro = ChkAllegaFileInChiaro.Checked;
                AggiornaDimensioneBusta();
            }
        }
        #endregion

        #region Aggiornamento Testo mail
        /// <summary>
        /// Leaving the subject box saves the subject and the editor body together.
        /// </summary>
        private void TxtOggettoMail_Leave(object sender, EventArgs e)
        {
            SalvaDatiBozza(false);
        }

        /// <summary>
        /// The RTF column is always blanked, so only the HTML text is kept. When called during
        /// closing, the in-memory draft fields are left untouched.
        /// </summary>
        private void SalvaDatiBozza(bool FormClosing)
        {
            // The trimmed subject is written back to the box, so the box and the database hold the
            // same text.
            TxtOggettoMail.Text = TxtOggettoMail.Text.Trim();
            // One UPDATE writes the HTML body, the blanked RTF column and the subject.
            string query = @"UPDATE EmailBozze SET TestoMailHtml = @TestoMailHtml, TestoMail = @TestoMailRTF, OggettoMail = @OggettoMail WHERE ID = @Id";
           
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            // The editor's whole DocumentText is stored as the HTML body.
            Parametri.Add(new OleDbParameter("TestoMailHtml", EditorHtml.DocumentText));
            Parametri.Add(new OleDbParameter("TestoMailRTF", ""));
            Parametri.Add(new OleDbParameter("OggettoMail", TxtOggettoMail.Text));
            Parametri.Add(new OleDbParameter("Id", BozzaCorrente.ID));

            if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, query, Parametri) > 0)
            {
                if (!FormClosing)
                {
                    BozzaCorrente.TestoHtml = EditorHtml.DocumentText;
                    BozzaCorrente.OggettoMail = TxtOggettoMail.Text;
                }
                // The modification date is bumped whenever the row changed, including during
                // closing.
                BozzaCorrente.AggiornaDataUltimaModifica();
            }
        }

        /// <summary>
        /// Copies the draft into the checkboxes, subject and editor; it runs in the constructor and
        /// again after a footer is picked.
        /// </summary>
        private void CaricaDatiBozza()
        {
            ChkAllegaFileInChiaro.Checked = BozzaCorrente.AllegaFileInChiaro;
            ChkRichiediConfermaLettura.Checked = BozzaCorrente.ChiediConfermaLettura;
            // Only the text box is set here; the subject is saved later, when focus leaves the box
            // or when the form closes.
            TxtOggettoMail.Text = BozzaCorrente.OggettoMail;
            // Clears the existing document before the draft's HTML is loaded.
            EditorHtml.Document.Write(string.Empty);
            EditorHtml.DocumentText = BozzaCorrente.TestoHtml;
        }


        /// <summary>
        /// Saves the text if needed, then stores the column layout of both lists with the same id
        /// maps used at startup.
        /// </summary>
        private void ForminvioPEC_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Leave may not fire before the form closes, so a save is forced when focus is still
            // in the subject or editor, or when the draft still holds RTF text to clear.
            if (TxtOggettoMail.Focused || EditorHtml.WebBrowser.Focused || BozzaCorrente.HasOldTextRtf)
            {
                SalvaDatiBozza(true);
            }
            // Stored under the same list key used by SetLayout in the constructor, so the layout
            // is restored the next time the form opens.
            LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormInvioPec_Destinatari, OlvDestinatari, IdColDestDestinatari);
            LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormInvioPec_Allegati, OlvAllegati, IdColAllegati);
        }
        #endregion

        #region Mostra posizione nella cartella
        private void BtnMostraCartellaAllegato_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses SelectedObject; the button is enabled only when exactly one row is
                // selected.
                AllegatoEmailBozza allegato = (OlvAllegati.SelectedObject as AllegatoEmailBozza);
                if (allegato.file != null && allegato.file.Exists)
                {
                    // An existing file is shown selected in its folder.
                    Utilita.OpenFolderAndSelectFile(allegato.file.FullName);
                }
                else
                {
                    // When the file is missing, the draft's attachment folder is opened instead of
                    // selecting the file.
                    Process.Start(BozzaCorrente.CartellaAllegati);
                }
            }
            catch (Exception exc)
            {
                // Any error while opening the folder is shown to the user and does not reach the
                // caller.
                MessageBox.Show("Errore durante l'apertura di una cartella. Dettaglio errore:\n" + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Leaving the editor saves the body and the subject together, as leaving the subject box
        /// does.
        /// </summary>
        private void EditorHtml_Leave(object sender, EventArgs e)
        {
            SalvaDatiBozza(false);
        }


        /// <summary>
        /// Writes the read-receipt flag and updates the draft only when the row changed; no size
        /// refresh is needed here.
        /// </summary>
        private void ChkRichiediConfermaLettura_CheckedChanged(object sender, EventArgs e)
        {
            List<OleDbParameter> Param = new List<OleDbParameter>();
            Param.Add(new OleDbParameter("ChiediConfermaLettura", ChkRichiediConfermaLettura.Checked));
            Param.Add(new OleDbParameter("Id", BozzaCorrente.ID));

            if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailBozze SET ChiediConfermaLettura = @ChiediConfermaLettura WHERE ID = @Id", Param) > 0)
            {
                // As for the other flag, the draft is updated only when the database row changed.
                BozzaCorrente.ChiediConfermaLettura = ChkRichiediConfermaLettura.Checked;
            }
        }

        #region Combo delle firme in calce
        /// <summary>
        /// Fills the footer combo with the logged-in user's signatures, sorted by name, after a
        /// blank first item.
        /// </summary>
        private void CaricaComboFirmeInCalce()
        {
            try
            {
                List<VarUtilities.FirmaEmail> elenco = DbUtils.GetFirmeEmail(VariabiliGlobali.CodUtenteLoggato);
                elenco = elenco.OrderBy(o => o.NomeFirma).ToList();

                cmbFirmaInCalce.Items.Clear();

                // The first item has a null key and empty text, so choosing it gives no footer. No
                // item is selected after loading, so nothing is appended until the user picks one.
                cmbFirmaInCalce.Items.Add(new ComboBoxItem(null, ""));

                foreach (VarUtilities.FirmaEmail FirmaEmail in elenco)
                {
                    // Each item keeps the signature as its Key and its name as the text.
                    cmbFirmaInCalce.Items.Add(new ComboBoxItem(FirmaEmail, FirmaEmail.NomeFirma));                    
                }                
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore durante il caricamento dell'elenco Avvocati Mittenti.\nDettaglio errore: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Both no selection and the blank first item, whose Key is null, give null, which means no
        /// footer.
        /// </summary>
        private VarUtilities.FirmaEmail GetSelectedFirmaEmailInComboFirmaInCalce()
        {
            if (cmbFirmaInCalce.SelectedIndex == -1)
                return null;
            else
                return (VarUtilities.FirmaEmail)((ComboBoxItem)cmbFirmaInCalce.SelectedItem).Key;
        }

        /// <summary>
        /// Appends the chosen footer and saves it, then reloads the editor from the draft so the
        /// new text is shown.
        /// </summary>
        private void cmbFirmaInCalce_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaFirmaInCalceSelezionata();

            // Reloads the editor, and the checkboxes, from the draft so the appended footer
            // becomes visible.
            CaricaDatiBozza();
        }

        /// <summary>
        /// With a footer chosen, the body becomes the editor text followed by the footer; with the
        /// blank item, the draft body is left as it is but is still written to the row.
        /// </summary>
        private void AggiornaFirmaInCalceSelezionata()
        {
            //Aggiorno la firma in Calce
            string SQL = "";
            List<OleDbParameter> Param = new List<OleDbParameter>();
            VarUtilities.FirmaEmail FirmaSelezionata = GetSelectedFirmaEmailInComboFirmaInCalce();
            if (FirmaSelezionata != null)
            {
                // The footer is appended to the current editor text. Picking again appends another
                // copy; an earlier footer is not removed.
                BozzaCorrente.TestoHtml = EditorHtml.DocumentText + FirmaSelezionata.Firma;
            }

            try
            {
                // Only the HTML body column is written; the subject and the RTF column are left
                // unchanged.
                SQL = "UPDATE EmailBozze SET TestoMailHTML = @TestoMailHTML WHERE ID = @ID";
                Param.Add(new OleDbParameter("TestoMailHTML", BozzaCorrente.TestoHtml));
                Param.Add(new OleDbParameter("ID", BozzaCorrente.ID));

                // Failures are logged, not shown to the user.
                DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, SQL, Param);
            }
            catch (Exception exc)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.Notificazione_Database, exc);
            }
        }
        #endregion

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Designer container that owns the tooltip and error provider and disposes them with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip Tooltip;
        /// <summary>
        /// Signer combo; it is enabled only while at least one attachment is flagged for signing.
        /// </summary>
        internal System.Windows.Forms.ComboBox CmbFirmatario;
        /// <summary>
        /// Sender combo, whose items are ComboBoxItem objects holding an AccountEmail as Key.
        /// </summary>
        internal System.Windows.Forms.ComboBox CmbMittente;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.Button BtnInviaEmail;
        private System.Windows.Forms.Button BtnAddDestinatari;
        private System.Windows.Forms.Button BtnDelDestinatari;
        /// <summary>
        /// Attachment list; its checkboxes are bound to the DaFirmare property through
        /// CheckedAspectName.
        /// </summary>
        internal BrightIdeasSoftware.ObjectListView OlvAllegati;
        private System.Windows.Forms.Button BtnAddAllegato;
        private System.Windows.Forms.Button BtnDelAllegato;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Label LblFirmatario;
        private System.Windows.Forms.Label LblMittente;
        private BrightIdeasSoftware.OLVColumn ColDaFirmare;
        private System.Windows.Forms.Button BtnApriAllegato;
        /// <summary>
        /// Read-only box placed over CmbFirmatario and hidden by the designer; while visible, its
        /// text replaces the combo as the signer's tax code.
        /// </summary>
        private System.Windows.Forms.TextBox TxtFirmatario;
        /// <summary>
        /// Read-only box placed over CmbMittente and hidden by the designer.
        /// </summary>
        private System.Windows.Forms.TextBox TxtMittente;
        private System.Windows.Forms.Panel PnlDimensioneBusta;
        private System.Windows.Forms.Label LblDimensioneBusta;
        /// <summary>
        /// Shows the sender error icon set by ImpostaValiditaMittente.
        /// </summary>
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.TextBox TxtOggettoMail;
        private System.Windows.Forms.CheckBox ChkAllegaFileInChiaro;
        /// <summary>
        /// Recipient list; Delete removes the selected rows through BtnDelDestinatari.
        /// </summary>
        internal BrightIdeasSoftware.ObjectListView OlvDestinatari;
        private BrightIdeasSoftware.OLVColumn ColCognomeDest;
        private System.Windows.Forms.Panel PnlOlvDestinatari;
        private BrightIdeasSoftware.OLVColumn ColCF;
        private BrightIdeasSoftware.OLVColumn ColPIva;
        private System.Windows.Forms.Button BtnMostraCartellaAllegato;
        private BrightIdeasSoftware.OLVColumn ColNome;
        private BrightIdeasSoftware.OLVColumn ColEmail;
        private BrightIdeasSoftware.OLVColumn ColDataInserimento;
        private BrightIdeasSoftware.OLVColumn ColDimensioneFile;
        private BrightIdeasSoftware.OLVColumn ColNomeFile;
        private System.Windows.Forms.Panel PnlDimensione;
        private System.Windows.Forms.Label LblAvvisoDimensione;
        private System.Windows.Forms.Panel PnlTestoMail;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        /// <summary>
        /// HTML editor whose DocumentText is saved as the body and is replaced by the draft text in
        /// CaricaDatiBozza.
        /// </summary>
        private LiveSwitch.TextControl.Editor EditorHtml;
        private System.Windows.Forms.CheckBox ChkRichiediConfermaLettura;
        private System.Windows.Forms.Panel PnlLblDestinatari;
        private System.Windows.Forms.Panel PnlOlvAllegati;
        private System.Windows.Forms.Panel PnlLblAllegatiGenerici;
        /// <summary>
        /// Five rows: the split area, the options label (30), the checkbox panel (35), the size
        /// panel (45) and the bottom panel (65); the constructor sets rows 1 and 2 to zero height
        /// for telematic drafts.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel TlpMain;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Footer signature combo; selecting an item appends that footer to the body.
        /// </summary>
        internal System.Windows.Forms.ComboBox cmbFirmaInCalce;

        /// <summary>
        /// Disposes the designer components when the form is disposed, then runs the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler named in this class, including the Leave,
        /// CheckedChanged, SelectedIndexChanged and SelectionChangeCommitted events used for
        /// saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label LblOpzioniImbustamento;
            System.Windows.Forms.SplitContainer SplitContainerEsterno;
            System.Windows.Forms.TableLayoutPanel TlpDestinatari;
            System.Windows.Forms.Panel PnlOggettoMail;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label LblDestinatari;
            System.Windows.Forms.SplitContainer SplitContainerTestoAndAllegati;
            System.Windows.Forms.TableLayoutPanel TlpTesto;
            System.Windows.Forms.Panel PnlLblTesto;
            System.Windows.Forms.Label LblTestoMail;
            System.Windows.Forms.TableLayoutPanel TlpAllegati;
            System.Windows.Forms.Label LblAllegatiGenerici;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInvioEmailGenerica));
            this.TxtOggettoMail = new System.Windows.Forms.TextBox();
            this.PnlOlvDestinatari = new System.Windows.Forms.Panel();
            this.OlvDestinatari = new BrightIdeasSoftware.ObjectListView();
            this.ColEmail = new BrightIdeasSoftware.OLVColumn();
            this.ColCognomeDest = new BrightIdeasSoftware.OLVColumn();
            this.ColNome = new BrightIdeasSoftware.OLVColumn();
            this.ColCF = new BrightIdeasSoftware.OLVColumn();
            this.ColPIva = new BrightIdeasSoftware.OLVColumn();
            this.PnlLblDestinatari = new System.Windows.Forms.Panel();
            this.BtnAddDestinatari = new System.Windows.Forms.Button();
            this.BtnDelDestinatari = new System.Windows.Forms.Button();
            this.PnlTestoMail = new System.Windows.Forms.Panel();
            this.PnlLblAllegatiGenerici = new System.Windows.Forms.Panel();
            this.BtnMostraCartellaAllegato = new System.Windows.Forms.Button();
            this.BtnApriAllegato = new System.Windows.Forms.Button();
            this.BtnAddAllegato = new System.Windows.Forms.Button();
            this.BtnDelAllegato = new System.Windows.Forms.Button();
            this.PnlOlvAllegati = new System.Windows.Forms.Panel();
            this.OlvAllegati = new BrightIdeasSoftware.ObjectListView();
            this.ColDaFirmare = new BrightIdeasSoftware.OLVColumn();
            this.ColDataInserimento = new BrightIdeasSoftware.OLVColumn();
            this.ColDimensioneFile = new BrightIdeasSoftware.OLVColumn();
            this.ColNomeFile = new BrightIdeasSoftware.OLVColumn();
            this.TlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.PnlDimensione = new System.Windows.Forms.Panel();
            this.LblAvvisoDimensione = new System.Windows.Forms.Label();
            this.LblDimensioneBusta = new System.Windows.Forms.Label();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.CmbFirmatario = new System.Windows.Forms.ComboBox();
            this.LblFirmatario = new System.Windows.Forms.Label();
            this.CmbMittente = new System.Windows.Forms.ComboBox();
            this.LblMittente = new System.Windows.Forms.Label();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.BtnInviaEmail = new System.Windows.Forms.Button();
            this.TxtFirmatario = new System.Windows.Forms.TextBox();
            this.TxtMittente = new System.Windows.Forms.TextBox();
            this.PnlDimensioneBusta = new System.Windows.Forms.Panel();
            this.ChkRichiediConfermaLettura = new System.Windows.Forms.CheckBox();
            this.ChkAllegaFileInChiaro = new System.Windows.Forms.CheckBox();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.cmbFirmaInCalce = new System.Windows.Forms.ComboBox();
            this.EditorHtml = new LiveSwitch.TextControl.Editor();
            LblOpzioniImbustamento = new System.Windows.Forms.Label();
            SplitContainerEsterno = new System.Windows.Forms.SplitContainer();
            TlpDestinatari = new System.Windows.Forms.TableLayoutPanel();
            PnlOggettoMail = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            LblDestinatari = new System.Windows.Forms.Label();
            SplitContainerTestoAndAllegati = new System.Windows.Forms.SplitContainer();
            TlpTesto = new System.Windows.Forms.TableLayoutPanel();
            PnlLblTesto = new System.Windows.Forms.Panel();
            LblTestoMail = new System.Windows.Forms.Label();
            TlpAllegati = new System.Windows.Forms.TableLayoutPanel();
            LblAllegatiGenerici = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(SplitContainerEsterno)).BeginInit();
            SplitContainerEsterno.Panel1.SuspendLayout();
            SplitContainerEsterno.Panel2.SuspendLayout();
            SplitContainerEsterno.SuspendLayout();
            TlpDestinatari.SuspendLayout();
            PnlOggettoMail.SuspendLayout();
            this.PnlOlvDestinatari.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatari)).BeginInit();
            this.PnlLblDestinatari.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(SplitContainerTestoAndAllegati)).BeginInit();
            SplitContainerTestoAndAllegati.Panel1.SuspendLayout();
            SplitContainerTestoAndAllegati.Panel2.SuspendLayout();
            SplitContainerTestoAndAllegati.SuspendLayout();
            TlpTesto.SuspendLayout();
            PnlLblTesto.SuspendLayout();
            this.PnlTestoMail.SuspendLayout();
            TlpAllegati.SuspendLayout();
            this.PnlLblAllegatiGenerici.SuspendLayout();
            this.PnlOlvAllegati.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvAllegati)).BeginInit();
            this.TlpMain.SuspendLayout();
            this.PnlDimensione.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlDimensioneBusta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // LblOpzioniImbustamento
            // 
            LblOpzioniImbustamento.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            LblOpzioniImbustamento.Dock = System.Windows.Forms.DockStyle.Fill;
            LblOpzioniImbustamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblOpzioniImbustamento.ForeColor = System.Drawing.Color.Red;
            LblOpzioniImbustamento.Location = new System.Drawing.Point(0, 545);
            LblOpzioniImbustamento.Margin = new System.Windows.Forms.Padding(0);
            LblOpzioniImbustamento.Name = "LblOpzioniImbustamento";
            LblOpzioniImbustamento.Size = new System.Drawing.Size(844, 30);
            LblOpzioniImbustamento.TabIndex = 266;
            LblOpzioniImbustamento.Text = "Opzioni di imbustamento e di invio";
            LblOpzioniImbustamento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplitContainerEsterno
            // 
            SplitContainerEsterno.BackColor = System.Drawing.Color.Black;
            SplitContainerEsterno.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SplitContainerEsterno.Dock = System.Windows.Forms.DockStyle.Fill;
            SplitContainerEsterno.Location = new System.Drawing.Point(0, 0);
            SplitContainerEsterno.Margin = new System.Windows.Forms.Padding(0);
            SplitContainerEsterno.Name = "SplitContainerEsterno";
            SplitContainerEsterno.Orientation = System.Windows.Forms.Orientation.Horizontal;
            SplitContainerEsterno.Panel1.BackColor = System.Drawing.Color.Black;
            SplitContainerEsterno.Panel1.Controls.Add(TlpDestinatari);
            SplitContainerEsterno.Panel1MinSize = 80;
            SplitContainerEsterno.Panel2.BackColor = System.Drawing.Color.Black;
            SplitContainerEsterno.Panel2.Controls.Add(SplitContainerTestoAndAllegati);
            SplitContainerEsterno.Panel2MinSize = 100;
            SplitContainerEsterno.Size = new System.Drawing.Size(844, 545);
            SplitContainerEsterno.SplitterDistance = 139;
            SplitContainerEsterno.SplitterWidth = 2;
            SplitContainerEsterno.TabIndex = 252;
            SplitContainerEsterno.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainer_SplitterMoved);
            // 
            // TlpDestinatari
            // 
            TlpDestinatari.BackColor = System.Drawing.Color.Black;
            TlpDestinatari.ColumnCount = 1;
            TlpDestinatari.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpDestinatari.Controls.Add(PnlOggettoMail, 0, 0);
            TlpDestinatari.Controls.Add(this.PnlOlvDestinatari, 0, 2);
            TlpDestinatari.Controls.Add(this.PnlLblDestinatari, 0, 1);
            TlpDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpDestinatari.Location = new System.Drawing.Point(0, 0);
            TlpDestinatari.Name = "TlpDestinatari";
            TlpDestinatari.RowCount = 3;
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle());
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            TlpDestinatari.Size = new System.Drawing.Size(842, 137);
            TlpDestinatari.TabIndex = 246;
            // 
            // PnlOggettoMail
            // 
            PnlOggettoMail.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            PnlOggettoMail.Controls.Add(this.TxtOggettoMail);
            PnlOggettoMail.Controls.Add(label1);
            PnlOggettoMail.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlOggettoMail.Location = new System.Drawing.Point(0, 0);
            PnlOggettoMail.Margin = new System.Windows.Forms.Padding(0);
            PnlOggettoMail.Name = "PnlOggettoMail";
            PnlOggettoMail.Size = new System.Drawing.Size(842, 30);
            PnlOggettoMail.TabIndex = 258;
            // 
            // TxtOggettoMail
            // 
            this.TxtOggettoMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtOggettoMail.Location = new System.Drawing.Point(183, 5);
            this.TxtOggettoMail.MaxLength = 200;
            this.TxtOggettoMail.Name = "TxtOggettoMail";
            this.TxtOggettoMail.Size = new System.Drawing.Size(529, 20);
            this.TxtOggettoMail.TabIndex = 39;
            this.TxtOggettoMail.Leave += new System.EventHandler(this.TxtOggettoMail_Leave);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(104, 5);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 20);
            label1.TabIndex = 248;
            label1.Text = "Oggetto";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlOlvDestinatari
            // 
            this.PnlOlvDestinatari.BackColor = System.Drawing.Color.White;
            this.PnlOlvDestinatari.Controls.Add(this.OlvDestinatari);
            this.PnlOlvDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlOlvDestinatari.Location = new System.Drawing.Point(0, 60);
            this.PnlOlvDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.PnlOlvDestinatari.Name = "PnlOlvDestinatari";
            this.PnlOlvDestinatari.Size = new System.Drawing.Size(842, 77);
            this.PnlOlvDestinatari.TabIndex = 257;
            // 
            // OlvDestinatari
            // 
            this.OlvDestinatari.AllColumns.Add(this.ColEmail);
            this.OlvDestinatari.AllColumns.Add(this.ColCognomeDest);
            this.OlvDestinatari.AllColumns.Add(this.ColNome);
            this.OlvDestinatari.AllColumns.Add(this.ColCF);
            this.OlvDestinatari.AllColumns.Add(this.ColPIva);
            this.OlvDestinatari.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColEmail,
            this.ColCognomeDest,
            this.ColNome,
            this.ColCF,
            this.ColPIva});
            this.OlvDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvDestinatari.FullRowSelect = true;
            this.OlvDestinatari.GridLines = true;
            this.OlvDestinatari.HideSelection = false;
            this.OlvDestinatari.Location = new System.Drawing.Point(0, 0);
            this.OlvDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.OlvDestinatari.Name = "OlvDestinatari";
            this.OlvDestinatari.ShowCommandMenuOnRightClick = true;
            this.OlvDestinatari.ShowGroups = false;
            this.OlvDestinatari.ShowItemCountOnGroups = true;
            this.OlvDestinatari.ShowItemToolTips = true;
            this.OlvDestinatari.Size = new System.Drawing.Size(842, 77);
            this.OlvDestinatari.SortGroupItemsByPrimaryColumn = false;
            this.OlvDestinatari.TabIndex = 251;
            this.OlvDestinatari.UseCellFormatEvents = true;
            this.OlvDestinatari.UseCompatibleStateImageBehavior = false;
            this.OlvDestinatari.View = System.Windows.Forms.View.Details;
            this.OlvDestinatari.SelectionChanged += new System.EventHandler(this.OlvDestinatari_SelectionChanged);
            this.OlvDestinatari.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OlvDestinatari_KeyDown);
            // 
            // ColEmail
            // 
            this.ColEmail.AspectName = "Email";
            this.ColEmail.MinimumWidth = 40;
            this.ColEmail.Text = "Email";
            this.ColEmail.Width = 250;
            // 
            // ColCognomeDest
            // 
            this.ColCognomeDest.AspectName = "Cognome";
            this.ColCognomeDest.MinimumWidth = 40;
            this.ColCognomeDest.Text = "Cognome / Ragione sociale";
            this.ColCognomeDest.Width = 200;
            // 
            // ColNome
            // 
            this.ColNome.AspectName = "Nome";
            this.ColNome.MinimumWidth = 40;
            this.ColNome.Text = "Nome";
            this.ColNome.Width = 150;
            // 
            // ColCF
            // 
            this.ColCF.AspectName = "CodiceFiscale";
            this.ColCF.MinimumWidth = 40;
            this.ColCF.Text = "Codice Fiscale";
            this.ColCF.Width = 128;
            // 
            // ColPIva
            // 
            this.ColPIva.AspectName = "PIva";
            this.ColPIva.Text = "P. IVA";
            this.ColPIva.Width = 100;
            // 
            // PnlLblDestinatari
            // 
            this.PnlLblDestinatari.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.PnlLblDestinatari.Controls.Add(this.BtnAddDestinatari);
            this.PnlLblDestinatari.Controls.Add(this.BtnDelDestinatari);
            this.PnlLblDestinatari.Controls.Add(LblDestinatari);
            this.PnlLblDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlLblDestinatari.Location = new System.Drawing.Point(0, 30);
            this.PnlLblDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.PnlLblDestinatari.Name = "PnlLblDestinatari";
            this.PnlLblDestinatari.Size = new System.Drawing.Size(842, 30);
            this.PnlLblDestinatari.TabIndex = 249;
            // 
            // BtnAddDestinatari
            // 
            this.BtnAddDestinatari.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddDestinatari.BackColor = System.Drawing.Color.Transparent;
            this.BtnAddDestinatari.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAddDestinatari.ForeColor = System.Drawing.Color.FromArgb(0, 180, 0);
            this.BtnAddDestinatari.Location = new System.Drawing.Point(769, 1);
            this.BtnAddDestinatari.Name = "BtnAddDestinatari";
            this.BtnAddDestinatari.Size = new System.Drawing.Size(31, 28);
            this.BtnAddDestinatari.TabIndex = 117;
            this.BtnAddDestinatari.Text = "+";
            this.Tooltip.SetToolTip(this.BtnAddDestinatari, "Aggiungi un destinatario");
            this.BtnAddDestinatari.UseVisualStyleBackColor = true;
            this.BtnAddDestinatari.Click += new System.EventHandler(this.BtnAddDestinatari_Click);
            // 
            // BtnDelDestinatari
            // 
            this.BtnDelDestinatari.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelDestinatari.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelDestinatari.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelDestinatari.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelDestinatari.ForeColor = System.Drawing.Color.FromArgb(180, 0, 0);
            this.BtnDelDestinatari.Location = new System.Drawing.Point(803, 1);
            this.BtnDelDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelDestinatari.Name = "BtnDelDestinatari";
            this.BtnDelDestinatari.Size = new System.Drawing.Size(31, 28);
            this.BtnDelDestinatari.TabIndex = 118;
            this.BtnDelDestinatari.Text = "−";
            this.Tooltip.SetToolTip(this.BtnDelDestinatari, "Rimuovi i destinatari selezionati");
            this.BtnDelDestinatari.UseVisualStyleBackColor = true;
            this.BtnDelDestinatari.Click += new System.EventHandler(this.BtnDelDestinatari_Click);
            // 
            // LblDestinatari
            // 
            LblDestinatari.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            LblDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            LblDestinatari.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblDestinatari.ForeColor = System.Drawing.Color.Red;
            LblDestinatari.Location = new System.Drawing.Point(0, 0);
            LblDestinatari.Margin = new System.Windows.Forms.Padding(0);
            LblDestinatari.Name = "LblDestinatari";
            LblDestinatari.Size = new System.Drawing.Size(842, 30);
            LblDestinatari.TabIndex = 248;
            LblDestinatari.Text = "Destinatari";
            LblDestinatari.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplitContainerTestoAndAllegati
            // 
            SplitContainerTestoAndAllegati.BackColor = System.Drawing.Color.Black;
            SplitContainerTestoAndAllegati.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SplitContainerTestoAndAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            SplitContainerTestoAndAllegati.Location = new System.Drawing.Point(0, 0);
            SplitContainerTestoAndAllegati.Margin = new System.Windows.Forms.Padding(0);
            SplitContainerTestoAndAllegati.Name = "SplitContainerTestoAndAllegati";
            SplitContainerTestoAndAllegati.Orientation = System.Windows.Forms.Orientation.Horizontal;
            SplitContainerTestoAndAllegati.Panel1.Controls.Add(TlpTesto);
            SplitContainerTestoAndAllegati.Panel1MinSize = 30;
            SplitContainerTestoAndAllegati.Panel2.Controls.Add(TlpAllegati);
            SplitContainerTestoAndAllegati.Panel2MinSize = 30;
            SplitContainerTestoAndAllegati.Size = new System.Drawing.Size(844, 404);
            SplitContainerTestoAndAllegati.SplitterDistance = 272;
            SplitContainerTestoAndAllegati.SplitterWidth = 2;
            SplitContainerTestoAndAllegati.TabIndex = 266;
            // 
            // TlpTesto
            // 
            TlpTesto.BackColor = System.Drawing.Color.Moccasin;
            TlpTesto.ColumnCount = 1;
            TlpTesto.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpTesto.Controls.Add(PnlLblTesto, 0, 0);
            TlpTesto.Controls.Add(this.PnlTestoMail, 0, 1);
            TlpTesto.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpTesto.Location = new System.Drawing.Point(0, 0);
            TlpTesto.Margin = new System.Windows.Forms.Padding(0);
            TlpTesto.Name = "TlpTesto";
            TlpTesto.RowCount = 2;
            TlpTesto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpTesto.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpTesto.Size = new System.Drawing.Size(842, 270);
            TlpTesto.TabIndex = 0;
            // 
            // PnlLblTesto
            // 
            PnlLblTesto.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            PnlLblTesto.Controls.Add(LblTestoMail);
            PnlLblTesto.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlLblTesto.Location = new System.Drawing.Point(0, 0);
            PnlLblTesto.Margin = new System.Windows.Forms.Padding(0);
            PnlLblTesto.Name = "PnlLblTesto";
            PnlLblTesto.Size = new System.Drawing.Size(842, 30);
            PnlLblTesto.TabIndex = 264;
            // 
            // LblTestoMail
            // 
            LblTestoMail.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            LblTestoMail.Dock = System.Windows.Forms.DockStyle.Fill;
            LblTestoMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblTestoMail.ForeColor = System.Drawing.Color.Red;
            LblTestoMail.Location = new System.Drawing.Point(0, 0);
            LblTestoMail.Margin = new System.Windows.Forms.Padding(0);
            LblTestoMail.Name = "LblTestoMail";
            LblTestoMail.Size = new System.Drawing.Size(842, 30);
            LblTestoMail.TabIndex = 248;
            LblTestoMail.Text = "Testo";
            LblTestoMail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlTestoMail
            // 
            this.PnlTestoMail.BackColor = System.Drawing.Color.White;
            this.PnlTestoMail.Controls.Add(this.EditorHtml);
            this.PnlTestoMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTestoMail.Location = new System.Drawing.Point(0, 30);
            this.PnlTestoMail.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTestoMail.Name = "PnlTestoMail";
            this.PnlTestoMail.Size = new System.Drawing.Size(842, 240);
            this.PnlTestoMail.TabIndex = 265;
            // 
            // TlpAllegati
            // 
            TlpAllegati.BackColor = System.Drawing.Color.Moccasin;
            TlpAllegati.ColumnCount = 1;
            TlpAllegati.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpAllegati.Controls.Add(this.PnlLblAllegatiGenerici, 0, 0);
            TlpAllegati.Controls.Add(this.PnlOlvAllegati, 0, 1);
            TlpAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpAllegati.Location = new System.Drawing.Point(0, 0);
            TlpAllegati.Margin = new System.Windows.Forms.Padding(0);
            TlpAllegati.Name = "TlpAllegati";
            TlpAllegati.RowCount = 2;
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpAllegati.Size = new System.Drawing.Size(842, 128);
            TlpAllegati.TabIndex = 1;
            // 
            // PnlLblAllegatiGenerici
            // 
            this.PnlLblAllegatiGenerici.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.PnlLblAllegatiGenerici.Controls.Add(this.BtnMostraCartellaAllegato);
            this.PnlLblAllegatiGenerici.Controls.Add(this.BtnApriAllegato);
            this.PnlLblAllegatiGenerici.Controls.Add(this.BtnAddAllegato);
            this.PnlLblAllegatiGenerici.Controls.Add(this.BtnDelAllegato);
            this.PnlLblAllegatiGenerici.Controls.Add(LblAllegatiGenerici);
            this.PnlLblAllegatiGenerici.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlLblAllegatiGenerici.Location = new System.Drawing.Point(0, 0);
            this.PnlLblAllegatiGenerici.Margin = new System.Windows.Forms.Padding(0);
            this.PnlLblAllegatiGenerici.Name = "PnlLblAllegatiGenerici";
            this.PnlLblAllegatiGenerici.Size = new System.Drawing.Size(842, 30);
            this.PnlLblAllegatiGenerici.TabIndex = 252;
            // 
            // BtnMostraCartellaAllegato
            // 
            this.BtnMostraCartellaAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMostraCartellaAllegato.Image = ((System.Drawing.Image)(resources.GetObject("BtnMostraCartellaAllegato.Image")));
            this.BtnMostraCartellaAllegato.Location = new System.Drawing.Point(804, 1);
            this.BtnMostraCartellaAllegato.Name = "BtnMostraCartellaAllegato";
            this.BtnMostraCartellaAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnMostraCartellaAllegato.TabIndex = 253;
            this.BtnMostraCartellaAllegato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnMostraCartellaAllegato, "Mostra nella cartella");
            this.BtnMostraCartellaAllegato.UseVisualStyleBackColor = true;
            this.BtnMostraCartellaAllegato.Click += new System.EventHandler(this.BtnMostraCartellaAllegato_Click);
            // 
            // BtnApriAllegato
            // 
            this.BtnApriAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnApriAllegato.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriAllegato.Image")));
            this.BtnApriAllegato.Location = new System.Drawing.Point(770, 1);
            this.BtnApriAllegato.Name = "BtnApriAllegato";
            this.BtnApriAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnApriAllegato.TabIndex = 251;
            this.BtnApriAllegato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnApriAllegato, "Apri il file");
            this.BtnApriAllegato.UseVisualStyleBackColor = true;
            this.BtnApriAllegato.Click += new System.EventHandler(this.BtnApriAllegato_Click);
            // 
            // BtnAddAllegato
            // 
            this.BtnAddAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddAllegato.BackColor = System.Drawing.Color.Transparent;
            this.BtnAddAllegato.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAddAllegato.ForeColor = System.Drawing.Color.FromArgb(0, 180, 0);
            this.BtnAddAllegato.Location = new System.Drawing.Point(702, 1);
            this.BtnAddAllegato.Name = "BtnAddAllegato";
            this.BtnAddAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnAddAllegato.TabIndex = 249;
            this.BtnAddAllegato.Text = "+";
            this.Tooltip.SetToolTip(this.BtnAddAllegato, "Aggiungi un allegato");
            this.BtnAddAllegato.UseVisualStyleBackColor = false;
            this.BtnAddAllegato.Click += new System.EventHandler(this.BtnAddAllegato_Click);
            // 
            // BtnDelAllegato
            // 
            this.BtnDelAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelAllegato.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelAllegato.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelAllegato.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelAllegato.ForeColor = System.Drawing.Color.FromArgb(180, 0, 0);
            this.BtnDelAllegato.Location = new System.Drawing.Point(736, 1);
            this.BtnDelAllegato.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelAllegato.Name = "BtnDelAllegato";
            this.BtnDelAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnDelAllegato.TabIndex = 250;
            this.BtnDelAllegato.Text = "−";
            this.Tooltip.SetToolTip(this.BtnDelAllegato, "Elimina gli allegati selezionati");
            this.BtnDelAllegato.UseVisualStyleBackColor = true;
            this.BtnDelAllegato.Click += new System.EventHandler(this.BtnDelAllegato_Click);
            // 
            // LblAllegatiGenerici
            // 
            LblAllegatiGenerici.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            LblAllegatiGenerici.Dock = System.Windows.Forms.DockStyle.Fill;
            LblAllegatiGenerici.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblAllegatiGenerici.ForeColor = System.Drawing.Color.Red;
            LblAllegatiGenerici.Location = new System.Drawing.Point(0, 0);
            LblAllegatiGenerici.Margin = new System.Windows.Forms.Padding(0);
            LblAllegatiGenerici.Name = "LblAllegatiGenerici";
            LblAllegatiGenerici.Size = new System.Drawing.Size(842, 30);
            LblAllegatiGenerici.TabIndex = 248;
            LblAllegatiGenerici.Text = "Allegati";
            LblAllegatiGenerici.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlOlvAllegati
            // 
            this.PnlOlvAllegati.BackColor = System.Drawing.Color.White;
            this.PnlOlvAllegati.Controls.Add(this.OlvAllegati);
            this.PnlOlvAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlOlvAllegati.Location = new System.Drawing.Point(0, 30);
            this.PnlOlvAllegati.Margin = new System.Windows.Forms.Padding(0);
            this.PnlOlvAllegati.Name = "PnlOlvAllegati";
            this.PnlOlvAllegati.Size = new System.Drawing.Size(842, 98);
            this.PnlOlvAllegati.TabIndex = 263;
            // 
            // OlvAllegati
            // 
            this.OlvAllegati.AllColumns.Add(this.ColDaFirmare);
            this.OlvAllegati.AllColumns.Add(this.ColDataInserimento);
            this.OlvAllegati.AllColumns.Add(this.ColDimensioneFile);
            this.OlvAllegati.AllColumns.Add(this.ColNomeFile);
            this.OlvAllegati.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.OlvAllegati.CheckBoxes = true;
            this.OlvAllegati.CheckedAspectName = "DaFirmare";
            this.OlvAllegati.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDaFirmare,
            this.ColDataInserimento,
            this.ColDimensioneFile,
            this.ColNomeFile});
            this.OlvAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvAllegati.FullRowSelect = true;
            this.OlvAllegati.GridLines = true;
            this.OlvAllegati.HideSelection = false;
            this.OlvAllegati.Location = new System.Drawing.Point(0, 0);
            this.OlvAllegati.Margin = new System.Windows.Forms.Padding(0);
            this.OlvAllegati.Name = "OlvAllegati";
            this.OlvAllegati.ShowCommandMenuOnRightClick = true;
            this.OlvAllegati.ShowGroups = false;
            this.OlvAllegati.ShowImagesOnSubItems = true;
            this.OlvAllegati.ShowItemCountOnGroups = true;
            this.OlvAllegati.ShowItemToolTips = true;
            this.OlvAllegati.Size = new System.Drawing.Size(842, 98);
            this.OlvAllegati.SortGroupItemsByPrimaryColumn = false;
            this.OlvAllegati.TabIndex = 254;
            this.OlvAllegati.UseCellFormatEvents = true;
            this.OlvAllegati.UseCompatibleStateImageBehavior = false;
            this.OlvAllegati.View = System.Windows.Forms.View.Details;
            this.OlvAllegati.SelectionChanged += new System.EventHandler(this.OlvAllegati_SelectionChanged);
            this.OlvAllegati.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OlvAllegati_ItemChecked);
            this.OlvAllegati.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OlvAllegati_KeyDown);
            this.OlvAllegati.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OlvAllegati_MouseDoubleClick);
            // 
            // ColDaFirmare
            // 
            this.ColDaFirmare.AspectName = "DaFirmare";
            this.ColDaFirmare.CheckBoxes = true;
            this.ColDaFirmare.HeaderCheckBox = true;
            this.ColDaFirmare.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDaFirmare.Hideable = false;
            this.ColDaFirmare.IsEditable = false;
            this.ColDaFirmare.Text = "Va firmato";
            this.ColDaFirmare.Width = 81;
            // 
            // ColDataInserimento
            // 
            this.ColDataInserimento.AspectName = "DataInserimento";
            this.ColDataInserimento.AspectToStringFormat = "{0:dd/MM/yyyy   HH:mm:ss}";
            this.ColDataInserimento.IsEditable = false;
            this.ColDataInserimento.Text = "Data di inserimento";
            this.ColDataInserimento.Width = 125;
            // 
            // ColDimensioneFile
            // 
            this.ColDimensioneFile.AspectName = "Dimensione";
            this.ColDimensioneFile.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDimensioneFile.IsEditable = false;
            this.ColDimensioneFile.Text = "Dimensione";
            this.ColDimensioneFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColDimensioneFile.Width = 81;
            // 
            // ColNomeFile
            // 
            this.ColNomeFile.AspectName = "NomeFile";
            this.ColNomeFile.FillsFreeSpace = true;
            this.ColNomeFile.Hideable = false;
            this.ColNomeFile.IsEditable = false;
            this.ColNomeFile.MinimumWidth = 50;
            this.ColNomeFile.Text = "Nome file";
            this.ColNomeFile.Width = 500;
            // 
            // TlpMain
            // 
            this.TlpMain.ColumnCount = 1;
            this.TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpMain.Controls.Add(this.PnlDimensione, 0, 3);
            this.TlpMain.Controls.Add(LblOpzioniImbustamento, 0, 1);
            this.TlpMain.Controls.Add(SplitContainerEsterno, 0, 0);
            this.TlpMain.Controls.Add(this.PnlBottom, 0, 4);
            this.TlpMain.Controls.Add(this.PnlDimensioneBusta, 0, 2);
            this.TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpMain.Location = new System.Drawing.Point(0, 0);
            this.TlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.TlpMain.Name = "TlpMain";
            this.TlpMain.RowCount = 5;
            this.TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.TlpMain.Size = new System.Drawing.Size(844, 720);
            this.TlpMain.TabIndex = 0;
            // 
            // PnlDimensione
            // 
            this.PnlDimensione.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.PnlDimensione.Controls.Add(this.LblAvvisoDimensione);
            this.PnlDimensione.Controls.Add(this.LblDimensioneBusta);
            this.PnlDimensione.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDimensione.Location = new System.Drawing.Point(0, 610);
            this.PnlDimensione.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDimensione.Name = "PnlDimensione";
            this.PnlDimensione.Size = new System.Drawing.Size(844, 45);
            this.PnlDimensione.TabIndex = 269;
            // 
            // LblAvvisoDimensione
            // 
            this.LblAvvisoDimensione.BackColor = System.Drawing.Color.Transparent;
            this.LblAvvisoDimensione.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblAvvisoDimensione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblAvvisoDimensione.ForeColor = System.Drawing.Color.Black;
            this.LblAvvisoDimensione.Location = new System.Drawing.Point(0, 20);
            this.LblAvvisoDimensione.Margin = new System.Windows.Forms.Padding(0);
            this.LblAvvisoDimensione.Name = "LblAvvisoDimensione";
            this.LblAvvisoDimensione.Size = new System.Drawing.Size(844, 25);
            this.LblAvvisoDimensione.TabIndex = 269;
            this.LblAvvisoDimensione.Text = "Nota: la dimensione reale della busta è incrementata del 36,5% rispetto a quella totale dei file in essa contenuti.   Questo è dovuto alla struttura dei messaggi P.E.C.";
            this.LblAvvisoDimensione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblDimensioneBusta
            // 
            this.LblDimensioneBusta.BackColor = System.Drawing.Color.Transparent;
            this.LblDimensioneBusta.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblDimensioneBusta.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.LblDimensioneBusta.ForeColor = System.Drawing.Color.Red;
            this.LblDimensioneBusta.Location = new System.Drawing.Point(0, 0);
            this.LblDimensioneBusta.Margin = new System.Windows.Forms.Padding(0);
            this.LblDimensioneBusta.Name = "LblDimensioneBusta";
            this.LblDimensioneBusta.Size = new System.Drawing.Size(844, 20);
            this.LblDimensioneBusta.TabIndex = 38;
            this.LblDimensioneBusta.Text = "Dimensione totale allegati: 123,99 Mb";
            this.LblDimensioneBusta.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.White;
            this.PnlBottom.Controls.Add(this.cmbFirmaInCalce);
            this.PnlBottom.Controls.Add(this.label2);
            this.PnlBottom.Controls.Add(this.CmbFirmatario);
            this.PnlBottom.Controls.Add(this.LblFirmatario);
            this.PnlBottom.Controls.Add(this.CmbMittente);
            this.PnlBottom.Controls.Add(this.LblMittente);
            this.PnlBottom.Controls.Add(this.BtnChiudi);
            this.PnlBottom.Controls.Add(this.BtnInviaEmail);
            this.PnlBottom.Controls.Add(this.TxtFirmatario);
            this.PnlBottom.Controls.Add(this.TxtMittente);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 655);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(844, 65);
            this.PnlBottom.TabIndex = 251;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(415, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Firma in calce:";
            // 
            // CmbFirmatario
            // 
            this.CmbFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbFirmatario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbFirmatario.DropDownWidth = 450;
            this.CmbFirmatario.Location = new System.Drawing.Point(125, 9);
            this.CmbFirmatario.Name = "CmbFirmatario";
            this.CmbFirmatario.Size = new System.Drawing.Size(205, 21);
            this.CmbFirmatario.TabIndex = 22;
            this.CmbFirmatario.SelectedIndexChanged += new System.EventHandler(this.CmbFirmatario_SelectedIndexChanged);
            this.CmbFirmatario.SelectionChangeCommitted += new System.EventHandler(this.CmbFirmatario_SelectionChangeCommitted);
            // 
            // LblFirmatario
            // 
            this.LblFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblFirmatario.AutoSize = true;
            this.LblFirmatario.Location = new System.Drawing.Point(23, 12);
            this.LblFirmatario.Name = "LblFirmatario";
            this.LblFirmatario.Size = new System.Drawing.Size(55, 13);
            this.LblFirmatario.TabIndex = 21;
            this.LblFirmatario.Text = "Firmatario:";
            // 
            // CmbMittente
            // 
            this.CmbMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbMittente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbMittente.DropDownWidth = 450;
            this.CmbMittente.Location = new System.Drawing.Point(125, 36);
            this.CmbMittente.Name = "CmbMittente";
            this.CmbMittente.Size = new System.Drawing.Size(205, 21);
            this.CmbMittente.TabIndex = 20;
            this.CmbMittente.SelectedIndexChanged += new System.EventHandler(this.CmbMittente_SelectedIndexChanged);
            this.CmbMittente.SelectionChangeCommitted += new System.EventHandler(this.CmbMittente_SelectionChangeCommitted);
            // 
            // LblMittente
            // 
            this.LblMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblMittente.AutoSize = true;
            this.LblMittente.Location = new System.Drawing.Point(23, 36);
            this.LblMittente.Name = "LblMittente";
            this.LblMittente.Size = new System.Drawing.Size(92, 13);
            this.LblMittente.TabIndex = 9;
            this.LblMittente.Text = "Email del mittente:";
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnChiudi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.Location = new System.Drawing.Point(557, 12);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(111, 44);
            this.BtnChiudi.TabIndex = 8;
            this.BtnChiudi.Text = "CHIUDI";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // BtnInviaEmail
            // 
            this.BtnInviaEmail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnInviaEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnInviaEmail.Image = ((System.Drawing.Image)(resources.GetObject("BtnInviaEmail.Image")));
            this.BtnInviaEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnInviaEmail.Location = new System.Drawing.Point(672, 12);
            this.BtnInviaEmail.Name = "BtnInviaEmail";
            this.BtnInviaEmail.Size = new System.Drawing.Size(111, 44);
            this.BtnInviaEmail.TabIndex = 7;
            this.BtnInviaEmail.Text = "INVIA";
            this.BtnInviaEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnInviaEmail.UseVisualStyleBackColor = true;
            this.BtnInviaEmail.Click += new System.EventHandler(this.BtnInviaEmail_Click);
            // 
            // TxtFirmatario
            // 
            this.TxtFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFirmatario.Location = new System.Drawing.Point(125, 9);
            this.TxtFirmatario.Name = "TxtFirmatario";
            this.TxtFirmatario.ReadOnly = true;
            this.TxtFirmatario.Size = new System.Drawing.Size(205, 20);
            this.TxtFirmatario.TabIndex = 23;
            this.TxtFirmatario.Visible = false;
            // 
            // TxtMittente
            // 
            this.TxtMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtMittente.Location = new System.Drawing.Point(125, 36);
            this.TxtMittente.Name = "TxtMittente";
            this.TxtMittente.ReadOnly = true;
            this.TxtMittente.Size = new System.Drawing.Size(205, 20);
            this.TxtMittente.TabIndex = 24;
            this.TxtMittente.Visible = false;
            // 
            // PnlDimensioneBusta
            // 
            this.PnlDimensioneBusta.BackColor = System.Drawing.Color.White;
            this.PnlDimensioneBusta.Controls.Add(this.ChkRichiediConfermaLettura);
            this.PnlDimensioneBusta.Controls.Add(this.ChkAllegaFileInChiaro);
            this.PnlDimensioneBusta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDimensioneBusta.Location = new System.Drawing.Point(0, 575);
            this.PnlDimensioneBusta.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDimensioneBusta.Name = "PnlDimensioneBusta";
            this.PnlDimensioneBusta.Size = new System.Drawing.Size(844, 35);
            this.PnlDimensioneBusta.TabIndex = 265;
            // 
            // ChkRichiediConfermaLettura
            // 
            this.ChkRichiediConfermaLettura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ChkRichiediConfermaLettura.AutoSize = true;
            this.ChkRichiediConfermaLettura.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChkRichiediConfermaLettura.Location = new System.Drawing.Point(532, 10);
            this.ChkRichiediConfermaLettura.Name = "ChkRichiediConfermaLettura";
            this.ChkRichiediConfermaLettura.Size = new System.Drawing.Size(154, 17);
            this.ChkRichiediConfermaLettura.TabIndex = 26;
            this.ChkRichiediConfermaLettura.Text = "Richiedi conferma di lettura";
            this.ChkRichiediConfermaLettura.UseVisualStyleBackColor = true;
            this.ChkRichiediConfermaLettura.CheckedChanged += new System.EventHandler(this.ChkRichiediConfermaLettura_CheckedChanged);
            // 
            // ChkAllegaFileInChiaro
            // 
            this.ChkAllegaFileInChiaro.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ChkAllegaFileInChiaro.AutoSize = true;
            this.ChkAllegaFileInChiaro.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChkAllegaFileInChiaro.Location = new System.Drawing.Point(89, 10);
            this.ChkAllegaFileInChiaro.Name = "ChkAllegaFileInChiaro";
            this.ChkAllegaFileInChiaro.Size = new System.Drawing.Size(290, 17);
            this.ChkAllegaFileInChiaro.TabIndex = 25;
            this.ChkAllegaFileInChiaro.Text = "Se un allegato viene firmato, allega anche il file in chiaro";
            this.ChkAllegaFileInChiaro.UseVisualStyleBackColor = true;
            this.ChkAllegaFileInChiaro.CheckedChanged += new System.EventHandler(this.ChkAllegaFileInChiaro_CheckedChanged);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(286, 3);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(842, 25);
            this.miniToolStrip.TabIndex = 4;
            // 
            // cmbFirmaInCalce
            // 
            this.cmbFirmaInCalce.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbFirmaInCalce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFirmaInCalce.DropDownWidth = 450;
            this.cmbFirmaInCalce.Location = new System.Drawing.Point(346, 25);
            this.cmbFirmaInCalce.Name = "cmbFirmaInCalce";
            this.cmbFirmaInCalce.Size = new System.Drawing.Size(205, 21);
            this.cmbFirmaInCalce.TabIndex = 26;
            this.cmbFirmaInCalce.SelectedIndexChanged += new System.EventHandler(this.cmbFirmaInCalce_SelectedIndexChanged);
            // 
            // EditorHtml
            // 
            this.EditorHtml.BodyBackgroundColor = System.Drawing.Color.White;
            this.EditorHtml.BodyHtml = null;
            this.EditorHtml.BodyText = null;
            this.EditorHtml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditorHtml.DocumentText = resources.GetString("EditorHtml.DocumentText");
            this.EditorHtml.EditorBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.EditorHtml.EditorForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.EditorHtml.FontSize = LiveSwitch.TextControl.FontSize.Three;
            this.EditorHtml.Html = null;
            this.EditorHtml.Location = new System.Drawing.Point(0, 0);
            this.EditorHtml.Name = "EditorHtml";
            this.EditorHtml.Size = new System.Drawing.Size(842, 240);
            this.EditorHtml.TabIndex = 0;
            this.EditorHtml.Leave += new System.EventHandler(this.EditorHtml_Leave);
            // 
            // FormInvioEmailGenerica
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(844, 720);
            this.Controls.Add(this.TlpMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(860, 726);
            this.Name = "FormInvioEmailGenerica";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Email generica";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ForminvioPEC_FormClosing);
            this.SizeChanged += new System.EventHandler(this.FormNotificazionePEC_SizeChanged);
            SplitContainerEsterno.Panel1.ResumeLayout(false);
            SplitContainerEsterno.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(SplitContainerEsterno)).EndInit();
            SplitContainerEsterno.ResumeLayout(false);
            TlpDestinatari.ResumeLayout(false);
            PnlOggettoMail.ResumeLayout(false);
            PnlOggettoMail.PerformLayout();
            this.PnlOlvDestinatari.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatari)).EndInit();
            this.PnlLblDestinatari.ResumeLayout(false);
            SplitContainerTestoAndAllegati.Panel1.ResumeLayout(false);
            SplitContainerTestoAndAllegati.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(SplitContainerTestoAndAllegati)).EndInit();
            SplitContainerTestoAndAllegati.ResumeLayout(false);
            TlpTesto.ResumeLayout(false);
            PnlLblTesto.ResumeLayout(false);
            this.PnlTestoMail.ResumeLayout(false);
            TlpAllegati.ResumeLayout(false);
            this.PnlLblAllegatiGenerici.ResumeLayout(false);
            this.PnlOlvAllegati.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvAllegati)).EndInit();
            this.TlpMain.ResumeLayout(false);
            this.PnlDimensione.ResumeLayout(false);
            this.PnlBottom.ResumeLayout(false);
            this.PnlBottom.PerformLayout();
            this.PnlDimensioneBusta.ResumeLayout(false);
            this.PnlDimensioneBusta.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
