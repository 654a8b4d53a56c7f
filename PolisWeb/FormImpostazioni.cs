/*
 * A settings dialog for the Polisweb link. It lists the installed digital-signature certificates
 * that have a private key, and shows the saved options of a chosen lawyer together with that
 * lawyer's general rules for overwriting existing case data. The constructor fills the lawyer
 * combo, loads the certificates and only then shows the settings, because the saved certificate is
 * re-selected by looking up its serial number among the listed items. Choosing another lawyer
 * reloads everything from the database. Salva validates the input, writes the shared
 * formPolisWeb.SettingsUtente and then the overwrite rules, and closing the form stores the
 * certificate list's column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Utilities;
using Utilities.ConfigPolisweb;

namespace PolisWeb
{
	public partial class FormImpostazioni : Form
	{
		#region Variabili membro
        /// <summary>
        /// Required length of the lawyer's fiscal code in InputValido; only the length is checked,
        /// not the characters.
        /// </summary>
        private const int TAX_CODE_LENGTH = 16;

        /// <summary>
        /// Supplies the lawyer list and the combo loading, and is asked to refresh its own list
        /// after a save.
        /// </summary>
        private readonly formPolisWeb parentForm;
        /// <summary>
        /// Maps each certificate column to a numeric id for LayoutListView; it stays null until
        /// Load builds it.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColonneLv = null;
		#endregion

		#region Inizializzazione

        internal FormImpostazioni(formPolisWeb parentForm)
        {
            InitializeComponent();

            this.parentForm = parentForm;
            // The combo must be filled before showImpostazioni, which selects a lawyer in it by
            // code.
            parentForm.CaricaComboAvvocati(C_Avvocati);
            parentForm.AggiornaAvvocatoCorrente(C_Avvocati);
            // Certificates are listed before the settings are shown, so that the saved serial can
            // be found among the items.
            AggiornaCertificati();
            showImpostazioni(formPolisWeb.SettingsUtente);
        }

        /// <summary>
        /// Dato un codice e un valore ricava il relativo testo contenuto nella stringa, gestendo casi in cui si trovano valori mancanti
        /// </summary>
        /// <param name="certString">La stringa in cui cercare il codice indicato</param>
        /// <param name="field">Nome del campo</param>
        /// <returns>Restituisce il testo relativo al campo indicato.</returns>
        private static string extractFieldFromCertString(string certString, string field)
        {
            // The key is matched as plain text and the first occurrence of "field=" wins. For
            // "CN=A, SERIALNUMBER=IT:XYZ, O=B" and field SERIALNUMBER, the value starts after
            // "SERIALNUMBER=" and stops at the next ", ", giving "IT:XYZ"; a missing key gives "".
            if (!certString.Contains(field + '='))
            {
                return "";
            }

            string pre = field + '=';
            int startIndex = certString.IndexOf(pre) + pre.Length;

            if (startIndex < 0)
            {
                return "";
            }

            int stopIndex = certString.IndexOf(", ", startIndex);

            // The field is the last one in the string, so the value runs to the end.
            if (stopIndex < 0)
            {
                stopIndex = certString.Length;
            }

            return certString.Substring(startIndex, stopIndex - startIndex);
        }

        private string GetCodiceFiscale(string certSubject)
        {
            string codiceFiscale = "";
            // Any exception while parsing leaves the empty string, so the list still gets an item.
            try
            {
                codiceFiscale = extractFieldFromCertString(certSubject, "SERIALNUMBER");
            }
            catch { }

            // A country prefix is stripped case-insensitively, so "it:XYZ" and "IT:XYZ" both
            // become "XYZ".
            if (codiceFiscale.ToLower().StartsWith("it:"))
            {
                codiceFiscale = codiceFiscale.Substring(3);
            }
            return codiceFiscale;
        }

        private void FormImpostazioni_Load(object sender, EventArgs e)
        {
            // The column-id map has to exist before SetLayout applies the stored widths and order
            // to each column.
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Pol_FormImpostazioni, this.LV_Cert, IdColonneLv);
        }

		#endregion

		#region Ribind

        /// <summary>
        /// Ricerca dei certificati installati in grado di firmare digitalmente
        /// </summary>
        private void AggiornaCertificati()
        {
            // Certificates are searched by the digital-signature type, optionally narrowed by the
            // filter read from FirmaDigitale.
            bool filtroAttivo = FirmaDigitale.IsFiltroCertificatiAttivo();
            var certificates = CertificatiX509.GetCertificatiWindows(CertificatiX509.TipologiaCertificato.FirmaDigitale, filtroAttivo);
            // BeginUpdate/EndUpdate batch the clear and the adds into a single redraw.
            LV_Cert.BeginUpdate();
            LV_Cert.Items.Clear();

            foreach (X509Certificate2 cert in certificates)
            {
                // Deve obbligatoriamente avere la chiave privata
                if (cert.HasPrivateKey)
                {
                    // Values follow the column order: fiscal code, issuer CN, validity start,
                    // expiry, serial. Dates use the current culture's short date format.
                    ListViewItem lvi = new ListViewItem(new string[5] { GetCodiceFiscale(cert.Subject), extractFieldFromCertString(cert.Issuer, "CN"), cert.NotBefore.ToString("d"), cert.NotAfter.ToString("d"), cert.SerialNumber });
                    // The item key is the serial number; showImpostazioni finds items by it and
                    // SalvaConfigurazione and the certificate test read it back.
                    lvi.Name = cert.SerialNumber;
                    LV_Cert.Items.Add(lvi);
                }
            }
            // Columns are resized to their header text after the items are added.
            LV_Cert.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            LV_Cert.EndUpdate();
        }

        private void showImpostazioni(ImpostazioniUtente Impostazioni)
        {
            // selezione dell'elemento in lista dato il valore del campo relativo
            if (!String.IsNullOrEmpty(Impostazioni.SerialeCertificato))
            {
                // The lookup matches item keys only, not sub-items. The item is selected only when
                // exactly one matches; with none, or with duplicates, the selection is cleared. An
                // empty saved serial leaves the selection as it was.
                var candidatiFinali = LV_Cert.Items.Find(Impostazioni.SerialeCertificato, false);
                if (candidatiFinali.Count() == 1)
                { candidatiFinali[0].Selected = true; }
                else
                { LV_Cert.SelectedItems.Clear(); }
            }
            // A code of zero or less clears the combo. An unknown code makes SingleOrDefault
            // return null, which leaves nothing selected; a code shared by two lawyers makes it
            // throw.
            if (Impostazioni.CodUtenteImpersonato > 0)
            {
                C_Avvocati.SelectedItem = parentForm.Avvocati.SingleOrDefault(a => a.CodUtente == Impostazioni.CodUtenteImpersonato);
            }
            else
            {
                C_Avvocati.SelectedIndex = -1;
            }

            CK_BeniMobili.Checked = Impostazioni.ScaricaBeniMobili;
            CK_BeniImmobili.Checked = Impostazioni.ScaricaBeniImmobili;
            CK_Incarichi.Checked = Impostazioni.ScaricaIncarichi;
            CK_Insinuazioni.Checked = Impostazioni.ScaricaInsinuazioni;
            CK_Libretti.Checked = Impostazioni.ScaricaLibretti;
            CK_Lotti.Checked = Impostazioni.ScaricaLotti;
            CK_Pendenze.Checked = Impostazioni.ScaricaPendenze;
            CK_Spese.Checked = Impostazioni.ScaricaSpese;
            CK_StatoPassivo.Checked = Impostazioni.ScaricaStatoPassivo;
            CK_RichiediDatiClienti.Checked = Impostazioni.RichiediDatiClienti;
            CK_RichiediDatiControparti.Checked = Impostazioni.RichiediDatiControparti;
            // Exactly one of the two radio buttons is set, so the choice always maps back to the
            // boolean when saving.
            if (Impostazioni.DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw)
            {
                RbDecisioneManuale.Checked = true;
            }
            else
            {
                RbDecisioneAutomatica.Checked = true;
            }
            // The control allows 0 to 180; assigning a stored value outside that range throws
            // ArgumentOutOfRangeException.
            nudGiorniPreavviso.Value = Impostazioni.GiorniPreavvisoScadenze;

            // This runs last because it reads the lawyer that was just selected above.
            caricaEShowImpostazioniAggiornamentoPratiche();
        }

        /// <summary>
        /// The overwrite rules are read for the code of the lawyer selected in C_Avvocati. When no
        /// lawyer is selected, nothing is loaded.
        /// </summary>
        private void caricaEShowImpostazioniAggiornamentoPratiche()
        {
            VarUtilities.UtenteAgenda avvocato = C_Avvocati.SelectedItem as VarUtilities.UtenteAgenda;
            // With no lawyer selected the overwrite checkboxes keep whatever values they showed
            // before.
            if (avvocato == null)
            {
                return;
            }
            long codUtente = avvocato.CodUtente;

            // This reads the lawyer's general rules from the server database; the save writes them
            // back with CodPratica 0.
            ConfigPolisweb.ConfigPratica configPw = ConfigPolisweb.GetConfigPoliswebGeneriche(VarPolisWeb.PathDatabaseServer, codUtente);

            CK_PraticaTitolare.Checked = configPw.PraticaTitolareSovrascrivi;
            CK_PraticaOggetto.Checked = configPw.PraticaOggettoSovrascrivi;
            CK_PraticaStato.Checked = configPw.PraticaStatoSovrascrivi;
            CK_PraticaValore.Checked = configPw.PraticaValoreSovrascrivi;

            CK_PartiScollegaNonEsistenti.Checked = configPw.PartiScollegaNonEsistentiNelPw;
            CK_PartiAggiungiNuove.Checked = configPw.PartiAggiungiNuove;
            CK_PartiAggiornaEsistenti.Checked = configPw.PartiAggiornaEsistenti;

            CK_ForoGiudice.Checked = configPw.ForoGiudiceSovrascrivi;
            CK_ForoSezione.Checked = configPw.ForoSezioneSovrascrivi;
        }

        /// <summary>
        /// Controlla che il Codice fiscale dell'utente logato sia uguale a quello presente nel certificato che si vuole usare per il login
        /// </summary>
        /// <param name="codiceFiscale">codice fiscale da verificare come corretto per l'utente logato</param>
        private bool ControlloIdentitaOK(string codiceFiscale)
        {
            string cfAnagrafica = WebServicesUtils.GetCodiceFiscaleAnagrafica(formPolisWeb.CodUtenteLoggato);
            // Both codes are compared after upper-casing and trimming. A mismatch shows the
            // identity-failure authentication message and returns false.
            if (cfAnagrafica.ToUpper().Trim() == codiceFiscale.ToUpper().Trim())
            {
                return true;
            }
            MessageBox.Show(WebServicesUtils.GetMessaggioAutenticazione(VarPolisWeb.RisultatoAutenticazione.FallitaIdentitaUtente), "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
		#endregion
		
		#region Verifiche dell'input

        /// <summary>
        /// Salva and the certificate test both rely on this check before they read SelectedItems[0]
        /// and the selected lawyer's fields.
        /// </summary>
        private bool InputValido()
        {
            // controllo seriale del certificato
            if (LV_Cert.SelectedItems.Count != 1)
            {
                MessageBox.Show("Nessun certificato selezionato", "Parametri configurazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // codiceFiscale dell'avvocato
            VarUtilities.UtenteAgenda avvocato = C_Avvocati.SelectedItem as VarUtilities.UtenteAgenda;
            // A null item, a null fiscal code, or a code of any length other than 16 is rejected,
            // and focus moves to the combo.
            if (avvocato == null || avvocato.CodiceFiscale == null || avvocato.CodiceFiscale.Length != TAX_CODE_LENGTH)
            {
                MessageBox.Show("Il codice fiscale dell'avvocato non è valido. Controllare che sia composto da " + TAX_CODE_LENGTH + " caratteri alfanumerici", "Parametri configurazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                C_Avvocati.Focus();
                return false;
            }
            return true;
        }

		#endregion

		#region Salva / Annulla / Test Cert / Cambio utente

        private void B_Salva_Click(object sender, EventArgs e)
        {
            if (InputValido())
            {
                // The form closes only when both saves succeed; otherwise it stays open so the
                // user can correct the input.
                if (SalvaConfigurazione()) 
                {
                    MessageBox.Show("Configurazione salvata", "Configurazione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
            }
        }

        /// <summary>
        /// Salva la configurazione utente in base ai campi del form
        /// </summary>
        private bool SalvaConfigurazione()
        {
            // InputValido has already ensured that a lawyer is selected, so this direct cast does
            // not fail here.
            VarUtilities.UtenteAgenda utente = (VarUtilities.UtenteAgenda)C_Avvocati.SelectedItem;

            formPolisWeb.SettingsUtente.CodUtenteImpersonato = utente.CodUtente;
            // elimina trattini da nome e cognome
            formPolisWeb.SettingsUtente.Nome = WebServicesUtils.PulisciStringaNominativo(utente.Nome, true, true);
            formPolisWeb.SettingsUtente.Cognome = WebServicesUtils.PulisciStringaNominativo(utente.Cognome, true, true);
            formPolisWeb.SettingsUtente.SerialeCertificato = LV_Cert.SelectedItems[0].Name;
            formPolisWeb.SettingsUtente.ScaricaBeniMobili = CK_BeniMobili.Checked;
            formPolisWeb.SettingsUtente.ScaricaBeniImmobili = CK_BeniImmobili.Checked;
            formPolisWeb.SettingsUtente.ScaricaIncarichi = CK_Incarichi.Checked;
            formPolisWeb.SettingsUtente.ScaricaInsinuazioni = CK_Insinuazioni.Checked;
            formPolisWeb.SettingsUtente.ScaricaLibretti = CK_Libretti.Checked;
            formPolisWeb.SettingsUtente.ScaricaLotti = CK_Lotti.Checked;
            formPolisWeb.SettingsUtente.ScaricaPendenze = CK_Pendenze.Checked;
            formPolisWeb.SettingsUtente.ScaricaSpese = CK_Spese.Checked;
            formPolisWeb.SettingsUtente.ScaricaStatoPassivo = CK_StatoPassivo.Checked;
            formPolisWeb.SettingsUtente.RichiediDatiClienti = CK_RichiediDatiClienti.Checked;
            formPolisWeb.SettingsUtente.RichiediDatiControparti = CK_RichiediDatiControparti.Checked;
            // The control holds integers from 0 to 180, so narrowing to short keeps the value.
            formPolisWeb.SettingsUtente.GiorniPreavvisoScadenze = (short)nudGiorniPreavviso.Value;
            formPolisWeb.SettingsUtente.DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw = RbDecisioneManuale.Checked;

            // User settings are saved first; the overwrite rules are written only if that
            // succeeds.
            bool risultato = formPolisWeb.SettingsUtente.SalvaImpostazioniUtente(false);

            if (risultato)
            {
                risultato = SalvaImpostazioniAggiornamentoPratiche();
            }

            // The parent's list is refreshed whether or not the save succeeded.
            parentForm.AggiornaOlvInterrogazioni(false);

            return risultato;
        }

        private bool SalvaImpostazioniAggiornamentoPratiche()
        {
            ConfigPolisweb.ConfigPratica configPw = new ConfigPolisweb.ConfigPratica();
            // Code 0 stores these as the lawyer's general rules, the same ones read back by
            // GetConfigPoliswebGeneriche.
            configPw.CodPratica = 0;
            configPw.CodUtente = (C_Avvocati.SelectedItem as VarUtilities.UtenteAgenda).CodUtente;

            configPw.PraticaTitolareSovrascrivi = CK_PraticaTitolare.Checked;
            configPw.PraticaOggettoSovrascrivi = CK_PraticaOggetto.Checked;
            configPw.PraticaStatoSovrascrivi = CK_PraticaStato.Checked;
            configPw.PraticaValoreSovrascrivi = CK_PraticaValore.Checked;

            // Unlinking parties that are missing in Polisweb requires adding new ones. For
            // example, Scollega checked with Aggiungi unchecked is rejected with a warning and an
            // error icon, and nothing is written for these rules.
            if (CK_PartiScollegaNonEsistenti.Checked && !CK_PartiAggiungiNuove.Checked)
            {
                MessageBox.Show("Attenzione, la configurazione impostata per le parti legate alla pratica non è utilizzabile", "Parametri configurazione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EP_ErrorProvider.SetError(CK_PartiScollegaNonEsistenti, "Configurazione errata: non è possibile deselezionare 'Aggiungi nuove parti' se è selezionato 'Scollega parti non esistenti'");
                return false;
            }

            configPw.PartiScollegaNonEsistentiNelPw = CK_PartiScollegaNonEsistenti.Checked;
            configPw.PartiAggiungiNuove = CK_PartiAggiungiNuove.Checked;
            configPw.PartiAggiornaEsistenti = CK_PartiAggiornaEsistenti.Checked;

            configPw.ForoGiudiceSovrascrivi = CK_ForoGiudice.Checked;
            configPw.ForoSezioneSovrascrivi = CK_ForoSezione.Checked;

            return ConfigPolisweb.SetConfigPw(VarPolisWeb.PathDatabaseServer, configPw);
        }

        private void B_Annulla_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Test manuale dell'autenticazione con ritorno delle informazioni opportune
        /// </summary>
        private void B_TestCertificate_Click(object sender, EventArgs e)
        {
            if (InputValido())
            {
                // The authentication is tested with the selected certificate's serial and the
                // lawyer's fiscal code. The message box icon is chosen from the result.
                VarPolisWeb.RisultatoAutenticazione ris = WebServicesUtils.TestAutenticazione(LV_Cert.SelectedItems[0].Name, (C_Avvocati.SelectedItem as VarUtilities.UtenteAgenda).CodiceFiscale);
                MessageBox.Show(WebServicesUtils.GetMessaggioAutenticazione(ris), "Test certificato", MessageBoxButtons.OK, WebServicesUtils.GetIconaAutenticazione(ris));
            }
        }

        /// <summary>
        /// Evento raggiunto quando uno dei check delle parti legate alla pratica viene cliccato.
        /// </summary>
        private void ImpostazioniPoliswebCheckedChanged(object sender, EventArgs e)
        {
            // Wired to the three party checkboxes, so any change to them, including programmatic
            // loads, removes the error icon set by the save check.
            EP_ErrorProvider.Clear();
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user's choice, not when showImpostazioni sets
        /// SelectedItem, so reloading does not retrigger this handler. Unsaved edits on the form
        /// are replaced by the chosen lawyer's stored values.
        /// </summary>
        private void C_Avvocati_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Aggiorno le impostazioni da mostrare in base all'avvocato selezionato
            int idAvvocato = (C_Avvocati.SelectedItem as VarUtilities.UtenteAgenda).CodUtente;
            // Carico le impostazioni dal database
            ImpostazioniUtente userSet = ImpostazioniUtente.GetImpostazioniUtente(false, idAvvocato, parentForm.Avvocati);
            // Mostro le impostazioni
            showImpostazioni(userSet);
            this.Refresh();
        }
		#endregion

		#region Gestione layout

        private void InizializzaListViewLayout()
        {
            // The ids from VarPolisWeb.ColonneLv tie each column to its stored layout entry,
            // independent of the column's display position.
            IdColonneLv = new Dictionary<ColumnHeader, short>() 
                {
                    { ColCodiceFisc, (short)VarPolisWeb.ColonneLv.CodiceFiscaleSoggetto },
                    { ColSocietà, (short)VarPolisWeb.ColonneLv.SocietaEmittente },
                    { ColDataEmissione, (short)VarPolisWeb.ColonneLv.DataEmissione },
                    { ColDataScadenza, (short)VarPolisWeb.ColonneLv.DataScadenza },
                    { ColNumeroSerie, (short)VarPolisWeb.ColonneLv.NumeroDiSerie }
                };
        }

        private void FormImpostazioni_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The layout is saved on every close, including Annulla.
            LayoutListView.SaveLayout(LayoutListView.Liste.Pol_FormImpostazioni, this.LV_Cert, IdColonneLv);
        }

        private void BtnAggiornaCertificati_Click(object sender, EventArgs e)
        {
            // Rebuilding the list clears the current certificate selection.
            AggiornaCertificati();
        }


		#endregion
	}
}
