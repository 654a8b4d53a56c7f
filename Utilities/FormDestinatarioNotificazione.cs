/*
 * Lets the user pick or type in the recipient of a PEC notification, optionally with a lawyer at
 * whose address the recipient is domiciled, then writes the contact data and the recipient row to
 * the agenda database. The constructor loads the address book into two ObjectListViews, one with
 * every contact and one with only lawyer-type contacts, and fills the combos. When an existing
 * recipient is passed in, it also fills the controls from that recipient, which switches the form
 * into edit mode. A selection change in either list copies that contact's PEC address, register
 * and verification date into the shared bottom fields, and the domiciliatario's list takes
 * precedence when its box is checked. Saving runs InputValido, asks the user to confirm a changed
 * address, creates or updates AnagraficaUtente rows, links them to the practice in LinkParti, and
 * finally inserts or updates the notification recipient.
 */
using Utilities.Codifica;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Utilities;

namespace Utilities
{
    public partial class FormDestinatarioNotificazione : Form
    {
        /// <summary>
        /// Set only when the user confirms ANNULLA. It stays false when the form closes after a
        /// successful save, so the caller can tell the two outcomes apart.
        /// </summary>
        public bool TastoAnnullaPremuto;
        /// <summary>
        /// The initial heights are captured once, at the end of the constructor, and
        /// AggiornaLayoutPannelli restores or shrinks the panels relative to them.
        /// </summary>
        private int InitialHeightTabControlInvisibile;
        private int InitialHeightPnlTop;
        /// <summary>
        /// This is the vertical space on the rubrica page that the manual-entry fields do not need:
        /// the bottom of OlvDestinatario minus the bottom of CmbTipoUtente. With the designer sizes
        /// that is 0 + 135 − (66 + 21) = 48 pixels.
        /// </summary>
        private int SpazioEliminabile;
        private int InitialHeightTabPages;
        private string PathDbAgenda;
        private NotificazionePEC Notificazione;
        /// <summary>
        /// True when an existing recipient was passed in. From then on, saving updates that
        /// recipient instead of inserting one, and no new practice link is made for it.
        /// </summary>
        private bool aggiornaDestinatario;
        /// <summary>
        /// Null for a new recipient; otherwise it holds the recipient being edited, which
        /// PopolaControlli, InputValido and BtnSalva_Click all read.
        /// </summary>
        private DestinatarioNotificazione Destinatario;
        /// <summary>
        /// Each map gives every column a fixed id so that LayoutListView can save and restore
        /// widths and order independently of the order in which the columns are shown.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColDestDestinatari;
        private Dictionary<ColumnHeader, short> IdColDestDomiciliazione;

        /// <summary>
        /// Controls are filled in a fixed order: list layouts before data, the contact lists before
        /// PopolaControlli, and the panel heights last. The wait cursor stays on for the whole
        /// load.
        /// </summary>
        public FormDestinatarioNotificazione(string PathDbAgenda, NotificazionePEC Notificazione, DestinatarioNotificazione Destinatario)
        {
            InitializeComponent();
            // List layouts are saved on every close, whichever button or path closes the form.
            FormClosing += formDestinatari_FormClosing;
            // Mono's DateTimePicker raises DropDown but never CloseUp, and draws a new CustomFormat only when repainted: the calendar
            // opened marks a date as chosen and shows it, as its closing does on Windows (picking the day it holds changes no value).
            DTP_DataVerifica.DropDown += (s, e) => { ImpostaFormatCorrettoDataVerifica(); DTP_DataVerifica.Invalidate(); };

            // The id maps must exist before SetLayout reads them.
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormDestNotifDestinatario, OlvDestinatario, IdColDestDestinatari);
            LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormDestNotifDomiciliazione, OlvDomiciliazione, IdColDestDomiciliazione);

            this.Cursor = Cursors.WaitCursor;
            this.PathDbAgenda = PathDbAgenda;
            this.Notificazione = Notificazione;
            this.Destinatario = Destinatario;

            // Nasconde le linguette del tab control
            Utilita.RendiInvisibiliTabButtons(TabControlInvisibile);
            // Attaches to the tab control's window handle. Reading Handle creates that window if
            // it does not exist yet.
            var nativeTabControl = new NativeTabControl();
            nativeTabControl.AssignHandle(TabControlInvisibile.Handle);

            // Contacts are loaded before PopolaControlli runs, because it searches
            // OlvDomiciliazione.Objects for the edited recipient's domiciliatario.
            CaricaOlvRubrica(true, false);
            CaricaComboNaturaGiuridica();
            CaricaComboRegistriPEC();
            Utilita.CaricaComboTipiUtentePerCreazioneNuovoContatto(CmbTipoUtente);
            PopolaControlli();
            // Called explicitly because CaricaComboNaturaGiuridica sets its default with the
            // change handler detached.
            AggiornaLayoutByNaturaGiuridica();
            this.Refresh();

            // Heights are read only after every control is filled. The AggiornaLayoutPannelli call
            // just below is the first one that uses them.
            InitialHeightTabControlInvisibile = TabControlInvisibile.Height;
            InitialHeightPnlTop = PnlTop.Height;
            InitialHeightTabPages = TpRubrica.Height;
            SpazioEliminabile = OlvDestinatario.Location.Y + OlvDestinatario.Height - (CmbTipoUtente.Location.Y + CmbTipoUtente.Height);
            AggiornaLayoutPannelli();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The ids 0 to 5 do not follow the on-screen order: Tipologia is shown third but has id 4.
        /// Changing an id would make a saved layout apply to a different column.
        /// </summary>
        private void InizializzaListViewLayout()
        {
            IdColDestDestinatari = new Dictionary<ColumnHeader, short>()
            {
                { ColCognomeDestinatario, 0 },
                { ColNomeDestinatario, 1 },
                { ColCodiceFiscaleDestinatario, 2 },
                { ColPIvaDestinatario, 3 },
                { ColTipologiaDestinatario, 4 },
                { ColEmailPecDestinatario, 5 }
            };
            IdColDestDomiciliazione = new Dictionary<ColumnHeader, short>()
            {
                { ColCognomeDomiciliatario, 0 },
                { ColNomeDomiciliatario, 1 },
                { ColCodFiscDomiciliatario, 2 },
                { ColPIvaDomiciliatario, 3 },
                { ColTipoUtenteDomiciliatario, 4 },
                { ColEmailPECDomiciliatario, 5 }
            };
        }

        private void CaricaComboNaturaGiuridica()
        {
            // The handler is detached while the list is filled and the default chosen, so the
            // layout is not recomputed for each change. The constructor applies it once
            // afterwards.
            CmbNaturaGiuridica.SelectedIndexChanged -= CmbNaturaGiuridica_SelectedIndexChanged;
            Utilita.CaricaCombo(CmbNaturaGiuridica, VarUtilities.NatureGiuridiche, "Codice", "Descrizione", false, false);
            // Persona fisica is the default, so a new manual entry starts with Nome visible and
            // the codice fiscale limit of 16 characters.
            CmbNaturaGiuridica.SelectedValue = NaturaGiuridica.NatGiur_PFI.Codice;
            CmbNaturaGiuridica.SelectedIndexChanged += CmbNaturaGiuridica_SelectedIndexChanged;
        }

        private void CaricaComboRegistriPEC()
        {
            Utilita.CaricaCombo(CmbRegistriPEC, VarUtilities.RegistriPEC, "IdRegistro", "TestoCombo", true, true);
        }

        /// <summary>
        /// Carica i contatti della rubrica nella lista dei destinatari e gli avvocati in quella dei domiciliatari
        /// </summary>
        private void CaricaOlvRubrica(bool IsFirstLoad, bool UseWaitCursorDuringLoading)
        {
            // The flag exists because the constructor already shows the wait cursor itself.
            if (UseWaitCursorDuringLoading)
            {
                this.Cursor = Cursors.WaitCursor;
            }

            // These are the type codes that count as lawyers. Only contacts with one of these
            // codes are offered as domiciliatario.
            List<int> tipologieAvvocato = Utilita.GetTipologieAvvocatoInt(false, false);
            var contatti = new List<VarUtilities.PersonaRubrica>();
            var domiciliatari = new List<VarUtilities.PersonaRubrica>();

            // The second LEFT JOIN keeps contacts that have no default PEC account, in which case
            // IndirizzoEmail is null. When the contact has an account flagged IsPecPredefinita, it
            // attaches that account's address.
            string sqlSel = "SELECT AU.CodUtente, AU.Nome, AU.Cognome, AU.CodiceFiscale, AU.PIva, AU.EmailPEC, AU.NaturaGiuridica, AU.IdRegistroPEC, AU.DataVerificaPEC, AU.CodTipoUtente,  TipoUtente.Descrizione as TipoUtente, AccountEmailUtenti.IndirizzoEmail  FROM (AnagraficaUtente as AU LEFT JOIN TipoUtente ON (AU.CodTipoUtente = TipoUtente.CodTipoUtente))  LEFT JOIN AccountEmailUtenti ON (AU.CodUtente = AccountEmailUtenti.CodUtente AND AccountEmailUtenti.IsPecPredefinita = TRUE) ";
            DataTable tabella = DbUtils.RiempiDataTable(PathDbAgenda, sqlSel, null, false);

            // CodUtente and CodTipoUtente go through Convert.ToInt32, so every row needs both to
            // be non-null. The PEC register and the date may be null, and then they become null
            // properties.
            foreach (DataRow riga in tabella.Rows)
            {
                // Se presente uso l'indirizzo PEC predefinito dell'account, altrimenti quello dell'anagrafica
                string emailPec = riga["IndirizzoEmail"].ToString();
                // DBNull.ToString() gives an empty string, so a contact without an account address
                // falls back to the EmailPEC stored in AnagraficaUtente.
                if (string.IsNullOrWhiteSpace(emailPec))
                {
                    emailPec = riga["EmailPEC"].ToString();
                }

                var persona = new VarUtilities.PersonaRubrica
                {
                    CodUtente = Convert.ToInt32(riga["CodUtente"]),
                    Nome = riga["Nome"].ToString(),
                    Cognome = riga["Cognome"].ToString(),
                    CodiceFiscale = riga["CodiceFiscale"].ToString(),
                    PIva = riga["PIva"].ToString(),
                    EmailPEC = emailPec,
                    CodNaturaGiuridica = riga["NaturaGiuridica"].ToString(),
                    TipoUtente = riga["TipoUtente"].ToString(),
                    CodTipoUtente = Convert.ToInt32(riga["CodTipoUtente"]),
                    IdRegistroPEC = riga["IdRegistroPEC"].Equals(DBNull.Value) ? (long?)null : Convert.ToInt32(riga["IdRegistroPEC"]),
                    DataVerificaPEC = riga["DataVerificaPEC"].Equals(DBNull.Value) ? (DateTime?)null : Convert.ToDateTime(riga["DataVerificaPEC"])
                };

                // Every contact goes into the recipient list. A lawyer also goes into the
                // domiciliatario list, as the same object.
                contatti.Add(persona);
                if (tipologieAvvocato.Contains(persona.CodTipoUtente))
                {
                    domiciliatari.Add(persona);
                }
            }

            Utilita.CaricaOlv(OlvDestinatario, contatti, false);
            Utilita.CaricaOlv(OlvDomiciliazione, domiciliatari, false);

            // The default sort by surname is applied only on the first load and only when no saved
            // sort exists. A saved user sort therefore wins, and a reload keeps the current order.
            if (IsFirstLoad)
            {
                if (!LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormDestNotifDestinatario))
                {
                    OlvDestinatario.Sort(ColCognomeDestinatario, SortOrder.Ascending);
                }
                if (!LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormDestNotifDomiciliazione))
                {
                    OlvDomiciliazione.Sort(ColCognomeDomiciliatario, SortOrder.Ascending);
                }
            }

            if (UseWaitCursorDuringLoading)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Imposta i controlli in base al destinatario passato (nuovo inserimento o modifica)
        /// </summary>
        private void PopolaControlli()
        {
            // Today is the latest date that can be picked. SetDataVerifica clamps any later date
            // to it.
            DTP_DataVerifica.MaxDate = DateTime.Today;

            // For a new recipient the form starts in rubrica mode with no date shown. Checking
            // RbDestinatarioEsistente raises its CheckedChanged, which runs GestisciVisibilitaTab.
            if (Destinatario == null)
            {
                RbDestinatarioEsistente.Checked = true;
                SetDataVerifica(null);
                TabControlInvisibile.SelectedTab = TpRubrica;
                return;
            }

            // In edit mode the rubrica option is locked off, the contact type cannot be changed
            // and the contact list is disabled, so the data come only from the manual fields.
            RbDestinatarioNew.Text = "Modifica i dati del destinatario corrente";
            RbDestinatarioNew.Checked = true;
            RbDestinatarioEsistente.Enabled = false;
            aggiornaDestinatario = true;
            CmbTipoUtente.Visible = false;
            LblTipoUtente.Visible = false;
            OlvDestinatario.Enabled = false;

            // With a contact code, the natura giuridica is taken from the recipient, and its
            // change handler redraws the manual fields. The tab chosen here is replaced by
            // TpDatiManuali when the constructor's AggiornaLayoutPannelli sees RbDestinatarioNew
            // checked.
            if (Destinatario.CodUtente.HasValue)
            {
                TabControlInvisibile.SelectedTab = TpRubrica;
                CmbNaturaGiuridica.SelectedValue = Destinatario.NaturaGiuridicaDestinatario.Codice;
            }
            else
            {
                TabControlInvisibile.SelectedTab = TpDatiManuali;
            }

            TxtNome.Text = Destinatario.Nome;
            TxtCognome.Text = Destinatario.Cognome;
            TxtEmailPEC.Text = Destinatario.Email;
            // The single CF/P.IVA box holds the codice fiscale for a persona fisica and the
            // partita IVA for any other natura giuridica.
            if (NaturaGiuridica.IsPersonaFisica(Destinatario.NaturaGiuridicaDestinatario.Codice))
            {
                TxtCFPIva.Text = Destinatario.CodiceFiscale;
            }
            else
            {
                TxtCFPIva.Text = Destinatario.PIva;
            }

            // Checking the box raises Chk_Domiciliazione_CheckedChanged, which shows the
            // domiciliatario list. The loop selects the row whose CodUtente matches and then
            // returns, which skips the register and date branches below.
            if (Destinatario.CodUtenteAvvDomiciliatario.HasValue)
            {
                Chk_Domiciliazione.Checked = true;
                foreach (VarUtilities.PersonaRubrica persona in OlvDomiciliazione.Objects)
                {
                    if (Destinatario.CodUtenteAvvDomiciliatario == persona.CodUtente)
                    {
                        OlvDomiciliazione.SelectObject(persona, true);
                        return;
                    }
                }
            }
            else if (Destinatario.RegistroPec == null)
            {
                CmbRegistriPEC.SelectedIndex = -1;
                SetDataVerifica(null);
            }
            else
            {
                // FindStringExact returns −1 when no item has that text, which leaves no register
                // selected. DataVerificaPEC must hold a value whenever RegistroPec is set, because
                // .Value is read without a check.
                CmbRegistriPEC.SelectedIndex = CmbRegistriPEC.FindStringExact(Destinatario.RegistroPec.TestoCombo);
                SetDataVerifica(Destinatario.DataVerificaPEC.Value);
            }
        }

        private void CmbNaturaGiuridica_SelectedIndexChanged(object sender, EventArgs e)
        {
            AggiornaLayoutByNaturaGiuridica();
        }

        private void AggiornaLayoutByNaturaGiuridica()
        {
            // SelectedItem must be a NaturaGiuridica. The default set in
            // CaricaComboNaturaGiuridica keeps it non-null.
            bool natGiurPF = NaturaGiuridica.IsPersonaFisica((CmbNaturaGiuridica.SelectedItem as NaturaGiuridica).Codice);
            LblNome.Visible = natGiurPF;
            TxtNome.Visible = natGiurPF;
            if (natGiurPF)
            {
                LblCognome.Text = "Cognome*";
                LblCodFiscPiva.Text = "Codice fiscale";
                TxtCFPIva.MaxLength = 16;
            }
            else
            {
                // Other natures have no first name, so Nome is hidden and cleared. Lowering
                // MaxLength to 11 does not shorten text that is already in the box; InputValido
                // checks that text with VerificaCFPIva.
                LblCognome.Text = "Ragione sociale*";
                LblCodFiscPiva.Text = "Partita iva";
                TxtNome.Clear();
                TxtCFPIva.MaxLength = 11;
            }
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            // Closing through this path sets TastoAnnullaPremuto. FormClosing still saves the list
            // layouts.
            if (MessageBox.Show("Eventuali modifiche non salvate verranno annullate. Si è sicuri di voler annullare?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                TastoAnnullaPremuto = true;
                this.Close();
            }
        }

        #region "NUOVE PROCEDURE 08-11-2016"

        /// <summary>
        /// Effettua tutti i controlli sui valori inseriti dalla UI
        /// </summary>
        /// <returns></returns>
        private bool InputValido()
        {
            // The checks run in a fixed order and stop at the first failure. Each failure shows a
            // message or an ErrorProvider mark and usually focuses the control at fault. Rubrica
            // mode needs a selected contact, and that contact cannot be its own domiciliatario.
            if (RbDestinatarioEsistente.Checked)
            {
                // controlli se ho selezionato dalla rubrica
                if (OlvDestinatario.SelectedObjects.Count == 0)
                {
                    MessageBox.Show("E' necessario selezionare un destinatario dalla rubrica", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                else if (Chk_Domiciliazione.Checked && OlvDestinatario.SelectedObjects.Count > 0 && OlvDomiciliazione.SelectedObjects.Count > 0 && ((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).CodUtente == ((VarUtilities.PersonaRubrica)OlvDomiciliazione.SelectedObject).CodUtente)
                {
                    MessageBox.Show("L'avvocato domiciliatario non può domiciliare se stesso!", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else
            {
                // controlli se ho fatto inserimento manuale
                bool natGiurPF = NaturaGiuridica.IsPersonaFisica(((NaturaGiuridica)CmbNaturaGiuridica.SelectedItem).Codice);
                // In manual mode the surname or ragione sociale is always required, and Nome only
                // for a persona fisica. CF/P.IVA is optional but is validated when present. A
                // contact type is required only when creating a new contact, since edit mode hides
                // that combo.
                if (string.IsNullOrEmpty(TxtCognome.Text))
                {
                    if (natGiurPF)
                        MessageBox.Show("E' necessario inserire il Cognome", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        MessageBox.Show("E' necessario inserire la Ragione Sociale", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtCognome.Focus();
                    return false;
                }
                else if (natGiurPF && string.IsNullOrEmpty(TxtNome.Text))
                {
                    MessageBox.Show("E' necessario inserire il Nome", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    TxtNome.Focus();
                    return false;
                }
                else if (!string.IsNullOrEmpty(TxtCFPIva.Text) && !CodiceFiscale.VerificaCFPIva(TxtCFPIva.Text, natGiurPF))
                {
                    ErrorProvider.SetError(TxtCFPIva, natGiurPF ? "Il codice fiscale inserito non è valido" : "La Partita IVA inserita non è valida");
                    TxtCFPIva.Focus();
                    return false;
                }
                else if (CmbTipoUtente.SelectedIndex == -1 && !aggiornaDestinatario)
                {
                    MessageBox.Show("E' necessario selezionare la Tipologia Utente", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    CmbTipoUtente.Focus();
                    return false;
                }
            }

            // This applies in both modes: with the box checked, a lawyer must be selected.
            if (Chk_Domiciliazione.Checked && OlvDomiciliazione.SelectedObjects.Count == 0)
            {
                MessageBox.Show("E' necessario selezionare un avvocato domiciliatario o deselezionare la casella relativa alla domiciliazione", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // SelectedObject is non-null here, because rubrica mode has already returned false
            // when nothing is selected. EmailPEC is built with DataRow.ToString, so it is never
            // null.
            if (RbDestinatarioEsistente.Checked && string.IsNullOrEmpty(((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).EmailPEC.Trim()) && string.IsNullOrEmpty(TxtEmailPEC.Text))
            {
                MessageBox.Show("Il contatto selezionato in rubrica non ha l'indirizzo P.E.C. impostato. E' necessario inserirlo (Verrà salvato nei dettagli del contatto)", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TxtEmailPEC.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(TxtEmailPEC.Text))
            {
                MessageBox.Show("E' necessario inserire l'indirizzo P.E.C.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                TxtEmailPEC.Focus();
                return false;
            }

            if (!string.IsNullOrEmpty(TxtEmailPEC.Text))
            {
                // The address format is checked first, and the lookup for duplicates in the
                // address book runs only for a well-formed address.
                if (!Utilita.VerificaIndirizzoMail(TxtEmailPEC.Text))
                {
                    ErrorProvider.SetError(TxtEmailPEC, "L'indirizzo PEC inserito non è valido");
                    TxtEmailPEC.Focus();
                    return false;
                }
                else
                {
                    // Verifico se esiste già la mail in rubrica (E se si è inserita voglia avvertirne l'utente)
                    try
                    {
                        // This picks the contact code passed to IsMailUnivoca together with the
                        // address. It is the domiciliatario's code when domiciliation is on,
                        // otherwise the selected rubrica contact's code, otherwise the edited
                        // recipient's code. A new manual contact passes null.
                        long? CodUtente = default;
                        if (RbDestinatarioEsistente.Checked)
                        {
                            if (Chk_Domiciliazione.Checked)
                            {
                                CodUtente = ((VarUtilities.PersonaRubrica)OlvDomiciliazione.SelectedObject).CodUtente;
                            }
                            else
                            {
                                CodUtente = ((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).CodUtente;
                            }
                        }
                        else if (Destinatario is not null)
                        {
                            {
                                var withBlock = Destinatario;
                                CodUtente = withBlock.CodUtente;
                            }
                        }

                        // A non-empty result is the name shown to the user. OK continues the
                        // checks; Cancel marks the box and fails validation.
                        string MailIdenticaA = DbUtils.IsMailUnivoca(TxtEmailPEC.Text.Trim(), CodUtente);
                        if (!string.IsNullOrEmpty(MailIdenticaA))
                        {
                            if (MessageBox.Show("L'indirizzo PEC inserito è identico a quello di '" + MailIdenticaA + "'.\n\nSi desidera salvare ugualmente?", "Avviso indirizzo PEC non univoco", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                            {
                                ErrorProvider.SetError(TxtEmailPEC, "L'indirizzo PEC inserito è identico a quello di '" + MailIdenticaA + "'");
                                TxtEmailPEC.Focus();
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is logged and validation continues as if the address
                        // were unique. The message box appears only in debug runs.
                        GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex);
                        if (Utilita.sonoInDebug())
                        {
                            MessageBox.Show("Messaggio per programmatori: eccezione non gestita (Ma loggata) in FormDestinatarioNotificazione.InputValido", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            if (CmbRegistriPEC.SelectedIndex == -1)
            {
                MessageBox.Show("E' necessario selezionare il Registro di provenienza dell'indirizzo P.E.C.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                CmbRegistriPEC.Focus();
                return false;
            }

            // Se non ci sono registri o se la data non corrisponde alle date filtrate
            if (DTP_DataVerifica.CustomFormat != "dddd dd MMMM yyyy")
            {
                // The custom format doubles as the flag that a date was chosen.
                // SetDataVerifica(null) sets the format to a blank, and only
                // ImpostaFormatCorrettoDataVerifica restores the full format, so a blank picker
                // fails here even though Value always holds some date.
                MessageBox.Show("E' necessario selezionare la data di verifica del registro P.E.C.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DTP_DataVerifica.Focus();
                return false;
            }

            // Verifico che non già stato inserito in precedenza un contatto con lo stesso nick (eccetto in caso di modifica del destinatario corrente)
            foreach (var CurDestinatario in Notificazione.Destinatari)
            {
                // Addresses are compared trimmed and ignoring case, so stray spaces or a different
                // letter case still count as the same address. A match is allowed only in edit
                // mode, and only when the existing entry has the same CodUtente as the edited
                // recipient.
                if (StringExtensions.EqualsIgnoreCase(CurDestinatario.Email.Trim(), TxtEmailPEC.Text.Trim()))
                {
                    if (Destinatario is not null && Destinatario.CodUtente == CurDestinatario.CodUtente)
                    {
                        // In questo caso è ok, in quanto non è un nuovo destinatario
                    }
                    else
                    {
                        // E' stato trovato un destinatario uguale al corrente
                        MessageBox.Show("In questa notificazione è già presente un destinatario con questo indirizzo di P.E.C.\n\nIl nuovo destinatario non verrà inserito.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        TxtEmailPEC.Focus();
                        return false;
                    }
                }
            }

            // CONTROLLO CHE NON SIA GIà PRESENTE UN DESTINATARIO TEMPORANEO -----
            if (Destinatario is null)
            {
                // This applies only to a new recipient picked from the rubrica without
                // domiciliation. The same contact code may not appear twice in this notification,
                // even with a different address.
                foreach (var CurDestinatario in Notificazione.Destinatari)
                {
                    if (RbDestinatarioEsistente.Checked && ! Chk_Domiciliazione.Checked && OlvDestinatario.SelectedObjects.Count > 0 && CurDestinatario.CodUtente == ((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).CodUtente)
                    {
                        MessageBox.Show("Tra i destinatari inseriti in precedenza è già presente questo contatto", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Crea una riga in AnagraficaUtente inserendo i dati passati
        /// </summary>
        /// <returns></returns>
        public long CreaNewAnagraficaUtente(string Nome, string Cognome, string CodFiscale, string PIva, string EmailPEC, long IdRegistroPEC, DateTime DataVerificaPEC)
        {
            // Both overloads read the contact type and the natura giuridica from the combos, so
            // both combos must have a selection. BtnSalva_Click uses the returned value as the new
            // CodUtente and stops when it is below 1.
            return DbUtils.CreaNewAnagraficaUtente(Nome, Cognome, CodFiscale, PIva, (TipoUtente)CmbTipoUtente.SelectedItem, (NaturaGiuridica)CmbNaturaGiuridica.SelectedItem, EmailPEC, IdRegistroPEC, DataVerificaPEC);
        }

        public long CreaNewAnagraficaUtente(string Nome, string Cognome, string CodFiscale, string PIva)
        {
            // Creates the contact with an empty PEC address and no register or date.
            // BtnSalva_Click uses this overload when the PEC belongs to the domiciliatario.
            return DbUtils.CreaNewAnagraficaUtente(Nome, Cognome, CodFiscale, PIva, (TipoUtente)CmbTipoUtente.SelectedItem, (NaturaGiuridica)CmbNaturaGiuridica.SelectedItem, "", null, null);
        }

        private bool AggiornaAnagraficaUtente(long CodUtente, string Nome, string Cognome, string CodFiscale, string PIva, string EmailPEC = "", DateTime? DataVerificaPEC = null, long IdRegistroPEC = -1L)
        {
            string sqlUPD;
            // The PEC columns are written only when a date is supplied. The call with four
            // arguments leaves the stored address, register and date untouched.
            sqlUPD = "UPDATE AnagraficaUtente Set Cognome = @Cognome, Nome = @Nome, CodiceFiscale = @CodiceFiscale, PIva = @PIva ";
            if (DataVerificaPEC is not null)
            {
                sqlUPD += " , EmailPEC = @EmailPEC, IdRegistroPEC = @IdRegistroPEC, DataVerificaPEC = @DataVerificaPEC ";
            }

            sqlUPD += " WHERE CodUtente = @CodUtente ";
            // OleDb binds parameters by position, not by name, so they are added in the order
            // their placeholders appear in the SQL: identity fields, then the optional PEC fields,
            // then CodUtente.
            var sqlCmdUPD = new List<OleDbParameter>(10);
            sqlCmdUPD.Add(new OleDbParameter("Cognome", Cognome));
            sqlCmdUPD.Add(new OleDbParameter("Nome", Nome));
            sqlCmdUPD.Add(new OleDbParameter("CodiceFiscale", CodFiscale));
            sqlCmdUPD.Add(new OleDbParameter("PIva", PIva));
            if (DataVerificaPEC is not null)
            {
                sqlCmdUPD.Add(new OleDbParameter("EmailPEC", EmailPEC));
                // −1, the default, means no register: the address is written, and both the
                // register and the date are set to NULL.
                if (IdRegistroPEC == -1L)
                {
                    sqlCmdUPD.Add(new OleDbParameter("IdRegistroPec", DBNull.Value));
                    sqlCmdUPD.Add(new OleDbParameter("DataVerificaPEC", DBNull.Value));
                }
                else
                {
                    sqlCmdUPD.Add(new OleDbParameter("IdRegistroPec", IdRegistroPEC));
                    sqlCmdUPD.Add(new OleDbParameter("DataVerificaPEC", DbUtils.GetDateWithoutMilliseconds((DateTime)DataVerificaPEC)));
                }
            }

            sqlCmdUPD.Add(new OleDbParameter("CodUtente", CodUtente));
            try
            {
                // Returns true when at least one row was updated. Any exception is shown to the
                // user and reported as false.
                return DbUtils.EseguiQuery(PathDbAgenda, sqlUPD, sqlCmdUPD) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'aggiornamento di un contatto della rubrica. Dettaglio errore:" + '\n' + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Links a contact to the notification's practice in LinkParti. It returns true when the
        /// link already exists or a row was inserted.
        /// </summary>
        private bool CollegaAnagraficaToPratica(long CodUtente, bool IsAvvocatoDomiciliatario)
        {
            {
                // Only contacts that may already be linked are looked up first, meaning the
                // domiciliatario or a contact picked from the rubrica; a contact just created by
                // hand cannot have a link yet. An existing link counts as success, and nothing is
                // inserted.
                if (IsAvvocatoDomiciliatario || RbDestinatarioEsistente.Checked)
                {
                    // Se ho selezionato dalla rubrica effettuo controllo su sua (presunta) assenza.
                    // Se non esiste, lo collego sotto.

                    // === controllo se è presente ===
                    string sqlSelLinkParti = "SELECT TOP 1 [ID-Progressivo] FROM LinkParti WHERE CodPratica = @CodPratica AND CodUtente = @CodUtente";
                    var SqlCmdSelLinkParti = new List<OleDbParameter>();
                    SqlCmdSelLinkParti.Add(new OleDbParameter("CodPratica", Notificazione.CodPratica));
                    SqlCmdSelLinkParti.Add(new OleDbParameter("CodUtente", CodUtente));
                    var LinkParti = DbUtils.RiempiDataTable(PathDbAgenda, sqlSelLinkParti, SqlCmdSelLinkParti);
                    if (LinkParti.Rows.Count > 0)
                        return true; // Esiste
                }

                // Se non ho selezionato dalla rubrica, inserisco con tipo utente, altrimenti no perché non ho il tipo utente.
                string sqlINSERT = "INSERT INTO LinkParti (CodPratica,CodUtente,CodTipoUtente,IntestatarioPratica) VALUES (@CodPratica, @CodUtente, @CodTipoUtente, 0) ";
                var sqlCmdInsert = new List<OleDbParameter>();
                sqlCmdInsert.Add(new OleDbParameter("CodPratica", Notificazione.CodPratica));
                sqlCmdInsert.Add(new OleDbParameter("CodUtente", CodUtente));
                // CodTipoUtente comes from the rubrica row for a picked recipient, from
                // CmbTipoUtente for a new manual contact, and from the lawyer's row for the
                // domiciliatario. IntestatarioPratica is always 0.
                if (!IsAvvocatoDomiciliatario && RbDestinatarioEsistente.Checked)
                {
                    sqlCmdInsert.Add(new OleDbParameter("CodTipoUtente", ((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).CodTipoUtente));
                }
                else if (!IsAvvocatoDomiciliatario && RbDestinatarioNew.Checked && !aggiornaDestinatario)
                {
                    sqlCmdInsert.Add(new OleDbParameter("CodTipoUtente", ((TipoUtente)CmbTipoUtente.SelectedItem).CodTipoUtente));
                }
                else if (IsAvvocatoDomiciliatario)
                {
                    sqlCmdInsert.Add(new OleDbParameter("CodTipoUtente", ((VarUtilities.PersonaRubrica)OlvDomiciliazione.SelectedObject).CodTipoUtente));
                }

                try
                {
                    // Returns true when the insert affected a row. Errors are shown to the user
                    // and reported as false.
                    return DbUtils.EseguiQuery(PathDbAgenda, sqlINSERT, sqlCmdInsert) > 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore durante l'inserimento di un contatto nella pratica corrente. Dettaglio errore:" + '\n' + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        #endregion

        #region "NUOVE PROCEDURE 26-05-2017"

        /// <summary>
        /// Validates the input, then takes the recipient's identity from the manual fields or the
        /// rubrica row and confirms any PEC change. It writes the contact rows, links them to the
        /// practice, and finally saves the notification recipient. The form closes only when that
        /// last save succeeds; otherwise it stays open and shows a warning.
        /// </summary>
        private void BtnSalva_Click(object sender, EventArgs e)
        {
            if (InputValido())
            {
                long CodUtente = 0L;
                long? IdRappresentanteDomiciliatario = null;
                string EmailPec = "", NomeDestinatario = "", CognomeDestinatario = "", CfDestinatario = "", PIvaDestinatario = "", NomeRapp = "", CognomeRapp = "", CfRapp = "", PIvaRapp = "";
                // True for a persona fisica. It only decides whether TxtCFPIva fills the codice
                // fiscale or the partita IVA; for example, a company's 11-digit entry goes to
                // PIvaDestinatario.
                bool InserisciNuovoOppureAggiornaDestinatario = NaturaGiuridica.IsPersonaFisica((CmbNaturaGiuridica.SelectedItem as NaturaGiuridica).Codice);

                // Se ho scelto di inserire un nuovo destinatario, assegno i valori a mano come desiderati
                if (RbDestinatarioNew.Checked)
                {
                    NomeDestinatario = TxtNome.Text.Trim();
                    CognomeDestinatario = TxtCognome.Text.Trim();
                    if (InserisciNuovoOppureAggiornaDestinatario)
                    {
                        CfDestinatario = TxtCFPIva.Text.Trim();
                    }
                    else
                    {
                        PIvaDestinatario = TxtCFPIva.Text.Trim();
                    }
                }
                // Altrimenti assegno i valori dalla rubrica
                else
                {
                    // Inside this block the local variable hides the Destinatario field. The field
                    // is used again in the aggiornaDestinatario branch below.
                    VarUtilities.PersonaRubrica Destinatario = (VarUtilities.PersonaRubrica) OlvDestinatario.SelectedObject;
                    CodUtente = Destinatario.CodUtente;
                    NomeDestinatario = Destinatario.Nome;
                    CognomeDestinatario = Destinatario.Cognome;
                    CfDestinatario = Destinatario.CodiceFiscale;
                    PIvaDestinatario = Destinatario.PIva;
                }

                if (aggiornaDestinatario)
                {
                    // A recipient without a contact code gives 0, which stops the save below.
                    CodUtente = Destinatario.CodUtente ?? 0L;
                }

                // The user is asked before anything is written, so cancelling here leaves the
                // database unchanged.
                if (!ConfermaUtenteDatiModificati()) return;

                // EMAIL, REGISTRO e DATA in comune ai due casi (destinatario applicativo o domiciliatario)
                EmailPec = TxtEmailPEC.Text.Trim();
                // InputValido has already ensured that a register is selected.
                long IdRegistro = ((RegistroPEC)CmbRegistriPEC.SelectedItem).IdRegistro;
                var dataVerifica1 = DTP_DataVerifica.Value;
                // With domiciliation, the PEC address, register and date belong to the lawyer. The
                // recipient is created or updated without them, and the lawyer's record receives
                // them.
                if (Chk_Domiciliazione.Checked)
                {
                    VarUtilities.PersonaRubrica Domiciliazione = (VarUtilities.PersonaRubrica) OlvDomiciliazione.SelectedObject;
                    IdRappresentanteDomiciliatario = Domiciliazione.CodUtente;
                    CognomeRapp = Domiciliazione.Cognome;
                    NomeRapp = Domiciliazione.Nome;
                    CfRapp = Domiciliazione.CodiceFiscale;
                    PIvaRapp = Domiciliazione.PIva;
                    // Verifico se devo fare l'insert o l'update del domiciliatario
                    if (RbDestinatarioNew.Checked && !aggiornaDestinatario)
                    {
                        CodUtente = CreaNewAnagraficaUtente(NomeDestinatario, CognomeDestinatario, CfDestinatario, PIvaDestinatario);
                    }
                    else if (Chk_Domiciliazione.Checked)
                    {
                        // Note 20/12/2018: Essendoci il domiciliatario, di questa persona non viene salvata la PEC. Si presuppone infatti che il domiciliato abbia la PEC di un altro
                        AggiornaAnagraficaUtente(CodUtente, NomeDestinatario, CognomeDestinatario, CfDestinatario, PIvaDestinatario);
                    }
                    else
                    {
                        AggiornaAnagraficaUtente(CodUtente, NomeDestinatario, CognomeDestinatario, CfDestinatario, PIvaDestinatario, EmailPec, dataVerifica1, IdRegistro);
                    }

                    // Effettuo in ogni caso l'update del domiciliatario
                    AggiornaAnagraficaUtente(IdRappresentanteDomiciliatario.Value, NomeRapp, CognomeRapp, CfRapp, PIvaRapp, EmailPec, dataVerifica1, IdRegistro);
                }
                else if (RbDestinatarioNew.Checked && !aggiornaDestinatario)
                {
                    CodUtente = CreaNewAnagraficaUtente(NomeDestinatario, CognomeDestinatario, CfDestinatario, PIvaDestinatario, EmailPec, IdRegistro, dataVerifica1);
                }
                else
                {
                    AggiornaAnagraficaUtente(CodUtente, NomeDestinatario, CognomeDestinatario, CfDestinatario, PIvaDestinatario, EmailPec, dataVerifica1, IdRegistro);
                }

                // The recipient is linked only when newly added. The domiciliatario is linked on
                // every save with domiciliation, and an existing link is left as it is.
                if (!aggiornaDestinatario)
                    CollegaAnagraficaToPratica(CodUtente, false);
                if (Chk_Domiciliazione.Checked)
                    CollegaAnagraficaToPratica((long)IdRappresentanteDomiciliatario, true);
                // Stops before the notification is touched when there is no valid contact code,
                // for example a creation that returned less than 1.
                if (CodUtente < 1L)
                    return;

                // When all needed info is catched, update the DB:
                if (!aggiornaDestinatario)
                {
                    // INSERISCI NEL DB LA NUOVA NOTIFICA
                    bool InsertRiuscito = DestinatarioNotificazione.SalvaNelDb(PathDbAgenda,
                                                                                Notificazione.ID,
                                                                                EmailPec,
                                                                                NomeDestinatario,
                                                                                CognomeDestinatario,
                                                                                CfDestinatario,
                                                                                PIvaDestinatario,
                                                                                IdRegistro,
                                                                                DTP_DataVerifica.Value,
                                                                                CodUtente,
                                                                                IdRappresentanteDomiciliatario,
                                                                                NomeRapp,
                                                                                CognomeRapp);
                    // On success the form closes with TastoAnnullaPremuto still false. On failure
                    // it stays open so the user can try again.
                    if (InsertRiuscito == true)
                    {
                        MessageBox.Show("Salvataggio avvenuto con successo", "Salvataggio completato", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Non è stato possibile salvare a causa di uno o più errori", "Salvataggio fallito", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // AGGIORNA IL DB CON I DATI DA MODIFICARE PER LA NOTIFICA
                    bool UpdateRiuscito = DestinatarioNotificazione.AggiornaDB(PathDbAgenda,
                                                                                Notificazione.ID,
                                                                                EmailPec,
                                                                                NomeDestinatario,
                                                                                CognomeDestinatario,
                                                                                CfDestinatario,
                                                                                PIvaDestinatario,
                                                                                IdRegistro,
                                                                                DTP_DataVerifica.Value,
                                                                                CodUtente,
                                                                                IdRappresentanteDomiciliatario,
                                                                                NomeRapp,
                                                                                CognomeRapp);
                    if (UpdateRiuscito == true)
                    {
                        MessageBox.Show("Aggiornamento dati avvenuto con successo", "Aggiornamento completato", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Non è stato possibile aggiornare i dati a causa di uno o più errori", "Aggiornamento fallito", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            } // INPUTVALIDO
        }

        /// <summary>
        /// Mostra un messaggio di conferma se sono stati modificati i dati dell'indirzzo email del contatto 
        /// o del domiciliatario presenti in rubrica.
        /// </summary>
        /// <returns>Restituisce True in caso di conferma oppure se non sono presenti mofifiche.</returns>
        private bool ConfermaUtenteDatiModificati()
        {
            // A new manual recipient without domiciliation has no stored address to compare with,
            // so the user is not asked.
            if (RbDestinatarioNew.Checked && ! Chk_Domiciliazione.Checked)
                return true;

            // nominativo receives the stored PEC address: the domiciliatario's when that box is
            // checked, otherwise the selected rubrica contact's. It stays empty in manual edit
            // mode without domiciliation.
            string nominativo = string.Empty;
            if (Chk_Domiciliazione.Checked)
                nominativo = ((VarUtilities.PersonaRubrica)OlvDomiciliazione.SelectedObject).EmailPEC;
            else if (RbDestinatarioEsistente.Checked)
                nominativo = ((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject).EmailPEC;

            // The user is asked only when a stored address exists and differs from the trimmed
            // box. The comparison is case-sensitive, so a change in letter case alone also
            // triggers the question. OK returns true and Cancel returns false.
            if (!string.IsNullOrEmpty(nominativo) && nominativo != TxtEmailPEC.Text.Trim())
            {
                string parametroMittente = (Chk_Domiciliazione.Checked ? " dell'avvocato domiciliatario " : " del destinatario ") + "(" + TxtEmailPEC.Text.Trim() + ")";
                return MessageBox.Show(string.Format("L'indirizzo email{0} è stato modificato rispetto a quello presente in rubrica ({1}), che quindi verrà aggiornato. " + "\nConfermare il nuovo indirizzo email?", parametroMittente, nominativo), "CONFERMA RICHIESTA", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            }
            return true;
        }

        private void BtnApriUrlRegistroPEC_Click(object sender, EventArgs e)
        {
            // Without a selected register there is no URL to open, so the user is warned instead.
            if (CmbRegistriPEC.SelectedIndex == -1)
            {
                MessageBox.Show("Nessun registro P.E.C. selezionato", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            (CmbRegistriPEC.SelectedItem as RegistroPEC).ApriUrl();
        }

        /// <summary>
        /// This event fires for changes made in code too, so when SvuotaDati or LeggiDatiDaUtente
        /// set the index to −1 the verification date is blanked as well.
        /// </summary>
        private void CmbRegistriPEC_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmbRegistriPEC.SelectedIndex == -1)
            {
                // se non è stato selezionato un registro
                SetDataVerifica(null);
            }
        }

        #region "TEXTBOX"

        /// <summary>
        /// Wired to the Leave event of the surname, name and PEC boxes, so their text loses outer
        /// spaces as soon as focus moves away.
        /// </summary>
        private void TrimmaTextBoxOnLeave(object sender, EventArgs e)
        {
            if (sender is TextBox)
                (sender as TextBox).Text = (sender as TextBox).Text.Trim();
        }

        /// <summary>
        /// In base a "ContattoDaCuiLeggere" popola i campi TestoPecUtente, Registro e DataVerifica
        /// </summary>
        /// <param name="ContattoDaCuiLeggere">Il contatto da rubrica</param>
        /// <remarks></remarks>
        private void LeggiDatiDaUtente(VarUtilities.PersonaRubrica ContattoDaCuiLeggere)
        {
            // EmailPEC is never null here, because CaricaOlvRubrica builds it with ToString.
            TxtEmailPEC.Text = ContattoDaCuiLeggere.EmailPEC.Trim();
            if (ContattoDaCuiLeggere.IdRegistroPEC == null)
            {
                CmbRegistriPEC.SelectedIndex = -1;
            }
            else
            {
                // The register is matched by IdRegistro rather than by display text. If no item
                // matches, the previous selection stays.
                for (int i = 0, loopTo = CmbRegistriPEC.Items.Count - 1; i <= loopTo; i++)
                {
                    if ((CmbRegistriPEC.Items[i] as RegistroPEC).IdRegistro == (long)ContattoDaCuiLeggere.IdRegistroPEC)
                    {
                        CmbRegistriPEC.SelectedItem = CmbRegistriPEC.Items[i];
                        break;
                    }
                }
            }
            // A null date blanks the picker. A date outside MinDate to MaxDate is clamped to the
            // nearest limit.
            SetDataVerifica(ContattoDaCuiLeggere.DataVerificaPEC);
        }

        /// <summary>
        /// Svuota i campi relativi alla P.E.C.
        /// </summary>
        /// <remarks></remarks>
        private void SvuotaDati()
        {
            // Setting the register index to −1 raises CmbRegistriPEC_SelectedIndexChanged, which
            // also blanks the date.
            TxtEmailPEC.Clear();
            CmbRegistriPEC.SelectedIndex = -1;
        }

        #endregion

        #region "EVENT HANDLERS"

        private void AggiornaCampiByContattoRubrica()
        {
            // The domiciliatario takes precedence: with the box checked, the bottom fields follow
            // OlvDomiciliazione whatever is selected in the rubrica list.
            if (Chk_Domiciliazione.Checked)
            {
                if (OlvDomiciliazione.SelectedItems.Count == 0)
                {
                    SvuotaDati();
                }
                else
                {
                    LeggiDatiDaUtente((VarUtilities.PersonaRubrica)OlvDomiciliazione.SelectedObject);
                }
            }
            else if (RbDestinatarioNew.Checked || OlvDestinatario.SelectedItems.Count == 0)
            {
                // Manual mode, or rubrica mode with nothing selected, empties the PEC fields.
                SvuotaDati();
            }
            else
            {
                LeggiDatiDaUtente((VarUtilities.PersonaRubrica)OlvDestinatario.SelectedObject);
            }
        }

        private void OlvRubrica_SelectionChanged(object sender, EventArgs e)
        {
            AggiornaCampiByContattoRubrica();
        }

        private void OlvDomiciliazione_SelectionChanged(object sender, EventArgs e)
        {
            AggiornaCampiByContattoRubrica();
        }

        #endregion

        #region "FILTRI EVENTUALE FUTURO"

        /// <summary>
        /// Reloads both lists with the wait cursor but without the first-load sorting, so the
        /// current sort stays.
        /// </summary>
        private void CkSoloContattiConPEC_CheckedChanged(object sender, EventArgs e)
        {
            this.CaricaOlvRubrica(false, true);
        }

        private void TxtFiltroDestinatari_TextChanged(object sender, EventArgs e)
        {
            // riavviando parte il timer
            if (TimerFiltroDestinatari.Enabled)
            {
                TimerFiltroDestinatari.Stop();
            }

            // Each keystroke restarts the 350 ms timer, so the filter is applied once typing
            // pauses. For example, typing four letters quickly triggers one filtering, not four.
            TimerFiltroDestinatari.Start();
        }

        private void TimerFiltroDestinatari_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it fires only once per pause. An empty box removes the
            // filter and shows every contact.
            TimerFiltroDestinatari.Stop();
            if (TxtFiltroDestinatario.Text.Length == 0)
            {
                OlvDestinatario.ModelFilter = null;
            }
            else
            {
                // The lambda reads TxtFiltroDestinatario.Text each time it runs, not the text it
                // held when the filter was created.
                OlvDestinatario.ModelFilter = new ModelFilter(x => NominativoPersonaContains(x, TxtFiltroDestinatario.Text));
            }
        }

        private bool NominativoPersonaContains(object x, string Filtro)
        {
            VarUtilities.PersonaRubrica Persona = (VarUtilities.PersonaRubrica)x;
            var CognomeNome = Persona.Cognome + " " + Persona.Nome;
            // The filter is looked for inside "Cognome Nome" and then inside "Nome Cognome",
            // ignoring case. For Rossi Mario, "ssi ma" matches the first form and "mario ro"
            // matches the second.
            if (CognomeNome.IndexOf(Filtro, StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }
            else
            {
                var NomeCognome = Persona.Nome + " " + Persona.Cognome;
                return NomeCognome.IndexOf(Filtro, StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        #endregion

        private void SetDataVerifica(DateTime? Data)
        {
            // A single space as the custom format makes the picker show nothing, and InputValido
            // reads that format as no date chosen.
            if (Data == null)
            {
                // se non ho data visualizzazione vuota
                DTP_DataVerifica.CustomFormat = " ";
                DTP_DataVerifica.Format = DateTimePickerFormat.Custom;
            }
            else
            {
                // The value is clamped because assigning a date outside MinDate to MaxDate throws
                // ArgumentOutOfRangeException. For example, with MaxDate set to today, a stored
                // future date becomes today.
                ImpostaFormatCorrettoDataVerifica();
                if (Data < DTP_DataVerifica.MinDate)
                {
                    // se è minore del minimo (a causa del registro) setto al minimo visibile
                    DTP_DataVerifica.Value = DTP_DataVerifica.MinDate;
                }
                else if (Data > DTP_DataVerifica.MaxDate)
                {
                    // se è maggiore del massimo (causa registro) setto a massimo visibile
                    DTP_DataVerifica.Value = DTP_DataVerifica.MaxDate;
                }
                else
                {
                    // altrimenti assegno
                    DTP_DataVerifica.Value = (DateTime)Data;
                }
            }
        }

        private void ImpostaFormatCorrettoDataVerifica()
        {
            // InputValido compares against this exact string, so the two must always change
            // together.
            DTP_DataVerifica.CustomFormat = "dddd dd MMMM yyyy";
        }

        private void DTP_DataVerifica_ValueChanged(object sender, EventArgs e)
        {
        }

        private void DTP_DataVerifica_CloseUp(object sender, EventArgs e)
        {
            // Closing the calendar counts as choosing a date, even when the same day is kept.
            ImpostaFormatCorrettoDataVerifica();
        }

        #region "ERROR PROVIDER HANDLING"

        /// <summary>
        /// Resetta l'errore per il provider passato
        /// </summary>
        /// <param name="sender">sulla Combo viene raisato  il SelectedIndexChanged. Argomento utile per resettare pochi errori</param>
        private void ResetErrorProvider(object sender, EventArgs e)
        {
            // Clears every error mark on the form, not only the mark on the sender's control.
            ErrorProvider.Clear();
        }

        #endregion

        #region NUOVISSIMA FUNZIONE

        private void Chk_Domiciliazione_CheckedChanged(object sender, EventArgs e)
        {
            // The layout is updated first, then the bottom fields are read again from whichever
            // list now applies.
            AggiornaLayoutPannelli();
            AggiornaCampiByContattoRubrica();
        }

        private void GestisciVisibilitaTab(object sender, EventArgs e)
        {
            // Wired only to RbDestinatarioEsistente. It fires whenever that button gains or loses
            // its check, which also covers switching to RbDestinatarioNew.
            AggiornaLayoutPannelli();
            AggiornaCampiByContattoRubrica();
        }

        private void AggiornaLayoutPannelli()
        {
            // Gestisce in base al fatto che voglia selezionare un domiciliatario o meno
            LblFiltroDestinatario.Visible = RbDestinatarioEsistente.Checked;
            // The recipient filter is shown only in rubrica mode.
            TxtFiltroDestinatario.Visible = RbDestinatarioEsistente.Checked;
            if (RbDestinatarioEsistente.Checked)
            {
                TabControlInvisibile.SelectedTab = TpRubrica;
                PnlTop.Height = InitialHeightPnlTop;
                TabControlInvisibile.Height = InitialHeightTabControlInvisibile;
            }
            else if (RbDestinatarioNew.Checked)
            {
                // Manual entry shrinks the tab control by SpazioEliminabile; with the designer
                // sizes that gives 157 − 48 = 109 pixels.
                TabControlInvisibile.SelectedTab = TpDatiManuali;
                PnlTop.Height = InitialHeightPnlTop - SpazioEliminabile;
                TabControlInvisibile.Height = InitialHeightTabControlInvisibile - SpazioEliminabile;
            }

            // Gestisce gli elementi relativi all'inserimento del domiciliatario
            OlvDomiciliazione.Enabled = Chk_Domiciliazione.Checked;
            // The domiciliatario list, its filter box and the filter label are shown and enabled
            // only while the box is checked.
            PnlOlvDomiciliazione.Visible = Chk_Domiciliazione.Checked;
            TxtFiltroDomiciliazione.Enabled = Chk_Domiciliazione.Checked;
            TxtFiltroDomiciliazione.Visible = Chk_Domiciliazione.Checked;
            LblFiltroDomiciliazione.Visible = Chk_Domiciliazione.Checked;
            // A green background marks the bottom area as the domiciliatario's data. Otherwise the
            // background matches the top panel.
            var ColoreSfondo = Chk_Domiciliazione.Checked ? Color.FromArgb(128, 255, 128) : PnlTop.BackColor;
            LblDatiRelativiA.Text = Chk_Domiciliazione.Checked ? "Dati relativi al domiciliatario" : "Dati relativi al destinatario della notificazione";
            PnlCheckDomiciliazione.BackColor = ColoreSfondo;
            PnlBottom.BackColor = ColoreSfondo;
            // PnlTop's final height depends only on the checkbox and replaces the height set in
            // the branches above: 192 when checked, 301 otherwise.
            PnlTop.Height = Chk_Domiciliazione.Checked ? 192 : 301;
        }

        private void TimerFiltroDomiciliatari_Tick(object sender, EventArgs e)
        {
            // Uses the same one-shot pause as the recipient filter: an empty box removes the
            // filter.
            TimerFiltroDomiciliatari.Stop();
            if (TxtFiltroDomiciliazione.Text.Length == 0)
            {
                OlvDomiciliazione.ModelFilter = null;
            }
            else
            {
                OlvDomiciliazione.ModelFilter = new ModelFilter(x => NominativoPersonaContains(x, TxtFiltroDomiciliazione.Text));
            }
        }

        private void TxtFiltroDomiciliazione_TextChanged(object sender, EventArgs e)
        {
            // riavviando parte il timer
            if (TimerFiltroDomiciliatari.Enabled)
            {
                TimerFiltroDomiciliatari.Stop();
            }

            TimerFiltroDomiciliatari.Start();
        }

        private void TxtCFPIva_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A persona fisica allows letters and digits, any other natura giuridica digits only.
            // Control characters such as Backspace always pass, and setting Handled to true drops
            // the key.
            bool natGiurPF = NaturaGiuridica.IsPersonaFisica(((NaturaGiuridica)CmbNaturaGiuridica.SelectedItem).Codice);
            if (natGiurPF)
            {
                if (!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void formDestinatari_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Effettivamente qua il salvataggio del pannello è un po' "sfigato" notificazione dopo notificazione, però fa il suo lavoro
            // tenendo principalmente in considerazione le modifiche impostate dall'utente
            LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormDestNotifDestinatario, OlvDestinatario, IdColDestDestinatari);
            LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormDestNotifDomiciliazione, OlvDomiciliazione, IdColDestDomiciliazione);
        }

        private void CmbRegistriPEC_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted is raised only by a user's choice, so the register's notice
            // is not shown when code sets the selection.
            if (CmbRegistriPEC.SelectedIndex > -1)
            {
                (CmbRegistriPEC.SelectedItem as RegistroPEC).LanciaAvviso();
            }
        }

        #endregion

        #endregion
    }
}
