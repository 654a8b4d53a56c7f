/*
 * A dialog that adds recipients to an email draft, either from comma-separated addresses typed in
 * a text box or from contacts checked in an address-book list. On load, two database queries build
 * the contact list, and each contact holds several addresses. Checking a row writes a "Name
 * <address>" entry into the text box, unchecking removes the entry, and a restartable timer
 * filters rows by name. On save, the text is parsed into addresses, and any address the draft
 * already has is dropped. Each remaining address is linked to a loaded contact when one matches,
 * and the new recipients are written to the database. The list layout is restored in the
 * constructor and saved whenever the form closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Utilities
{
   public class FormDestinatariEmail : Form
   {
      /// <summary>
      /// Left false by a successful save; Cancel and the "nothing new" save path set it true just
      /// before closing.
      /// </summary>
      public bool TastoAnnullaPremuto=false;
      /// <summary>
      /// Supplies the ID given to every new recipient and the Destinatari list used to skip
      /// addresses already on the draft.
      /// </summary>
      private EmailBozza BozzaCorrente;
      /// <summary>
      /// Built by InizializzaListViewLayout before SetLayout reads it in the constructor, and
      /// passed again to SaveLayout on closing.
      /// </summary>
      private Dictionary<ColumnHeader, short> IdColRubrica;

      private System.ComponentModel.IContainer components;
      private ToolTip Tooltip;
      private ErrorProvider ErrorProvider;
      private Panel PnlTop;
      private Panel PnlBottom;
      private Button BtnSalva;
      private Button BtnAnnulla;
      private System.Windows.Forms.Timer TimerFiltroRubrica;
      private Panel PnlRadioTop;
      private Panel PanelLabelDestinatario;
      private Label LblDestinatario;
      private Button BtnCreaContattoRubrica;
      internal BrightIdeasSoftware.ObjectListView OlvRubrica;
      private BrightIdeasSoftware.OLVColumn ColCognomeDestinatario;
      private BrightIdeasSoftware.OLVColumn ColNomeDestinatario;
      private BrightIdeasSoftware.OLVColumn ColEmailPecDestinatario;
      private BrightIdeasSoftware.OLVColumn ColTipologiaDestinatario;
      private Label label1;
      private TextBox TxtIndirizzi;
      private WaterMarkTextBox TxtFiltroRubrica;
      private BrightIdeasSoftware.OLVColumn ColEmailNonPecDestinatario;


      /// <summary>
      /// The order matters: the column map must exist before the saved layout is applied. Contacts
      /// are not loaded here but in the Load handler, after the form is built.
      /// </summary>
      public FormDestinatariEmail(EmailBozza BozzaEmail) {
         InitializeComponent();

         FormClosing	+= FormDestinatari_FormClosing;

         InizializzaListViewLayout();
         LayoutListView.SetLayout(LayoutListView.Liste.Uti_FormDestMailRubrica, OlvRubrica, IdColRubrica);

         BozzaCorrente = BozzaEmail;

         // Both address columns read the same IndirizziEmail list. These converters split it into
         // PEC and non-PEC addresses.
         ColEmailPecDestinatario.AspectToStringConverter	= delegate(object CellValue) {
            // The cast relies on both address columns having AspectName "IndirizziEmail", which
            // InitializeComponent sets, so the cell value is the contact's whole address list.
            List<IndirizzoEmail> Indirizzi = (List<IndirizzoEmail>)CellValue;
            return GetIndirizziEmailConcatenati(Indirizzi, true);
         };

         ColEmailNonPecDestinatario.AspectToStringConverter = delegate(object CellValue) {
            List<IndirizzoEmail> Indirizzi = (List<IndirizzoEmail>)CellValue;
            return GetIndirizziEmailConcatenati(Indirizzi, false);
         };
      }
      
      /// <summary>
      /// Example: [a (PEC), b, c] with PEC false gives "b, c". An empty list gives "".
      /// </summary>
      private static string GetIndirizziEmailConcatenati(List<IndirizzoEmail> Indirizzi, bool PEC) {
         // Where keeps the list's original order, so addresses appear in the order the contact
         // collected them: standard, office, PEC, then account addresses.
         List<IndirizzoEmail> IndirizziFiltrati = Indirizzi.Where(delegate(IndirizzoEmail indirizzo) {
            return indirizzo.IsPec == PEC;
         }).ToList();

         List<string> IndirizziReturn = IndirizziFiltrati.Select(ind => ind.Indirizzo).ToList();

         return string.Join(", ", IndirizziReturn);
      }


      /// <summary>
      /// The wait cursor is handled here, which is why the load call asks CaricaOlvRubrica not to
      /// handle it again.
      /// </summary>
      private void FormDestinatariEmail_Load(object sender, EventArgs e) {
         Cursor				= Cursors.WaitCursor;

         CaricaOlvRubrica(true, false);

         Cursor				= Cursors.Default;
      }

      /// <summary>
      /// The ids do not follow display order. ColEmailNonPecDestinatario is the fourth column shown
      /// but has id 4, while ColTipologiaDestinatario is the fifth column shown but has id 3.
      /// </summary>
      private void InizializzaListViewLayout(){
         IdColRubrica = new Dictionary<ColumnHeader, short>() {
            { ColCognomeDestinatario,			0 },
            { ColNomeDestinatario,			1 },
            { ColEmailPecDestinatario,			2 },
            { ColTipologiaDestinatario,			3 },
            { ColEmailNonPecDestinatario,		4 },
         };
      }

      /// <summary>
      /// Each call rebuilds the whole contact list from both queries and replaces the list
      /// contents. IsFirstLoad controls only the default sort, and UseWaitCursorDuringLoading
      /// controls only the cursor.
      /// </summary>
      private void CaricaOlvRubrica(bool IsFirstLoad, bool UseWaitCursorDuringLoading) {
         if(UseWaitCursorDuringLoading) {
            Cursor				= Cursors.WaitCursor;
         }
         List<ContattoRubrica> ListaContatti = new List<ContattoRubrica>();

         // Picks users with at least one non-empty address field. The constructor drops invalid
         // ones, so such a contact can still end up with no addresses.
         string SQL = "SELECT AU.CodUtente, AU.Nome, AU.Cognome, AU.CodiceFiscale, AU.PIva, AU.CodTipoUtente, TipoUtente.Descrizione as TipoUtente, AU.Email, AU.Email_Ufficio, AU.EmailPEC FROM AnagraficaUtente as AU LEFT JOIN TipoUtente ON (AU.CodTipoUtente = TipoUtente.CodTipoUtente)  WHERE LEN(AU.EmailPEC) > 0 OR LEN(AU.Email) > 0 OR LEN(AU.EMail_Ufficio) > 0 ";
         // The contacts from this first query are the ones the account rows are merged into below.
         System.Data.DataTable DTRubricaMail		= DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SQL);
         foreach(System.Data.DataRow Rcd in DTRubricaMail.Rows) {
            ContattoRubrica Contatto = new ContattoRubrica(Convert.ToInt32(Rcd["CodUtente"]), Rcd["Nome"].ToString(), Rcd["Cognome"].ToString(), Rcd["CodiceFiscale"].ToString(), Rcd["PIva"].ToString(), Rcd["TipoUtente"].ToString(), Rcd["Email"].ToString(), Rcd["Email_Ufficio"].ToString(), Rcd["EmailPEC"].ToString(), Convert.ToInt32(Rcd["CodTipoUtente"]));
            ListaContatti.Add(Contatto);
         }

         // Adds addresses from the accounts table to the contacts from the first query, matched by
         // CodUtente. A TipologiaAccount of 1 marks the address as PEC. These addresses are not
         // passed through VerificaIndirizzoMail. An address already held by the contact
         // (case-insensitive) is skipped.
         SQL						= "SELECT AU.CodUtente, AU.Nome, AU.Cognome, AU.CodiceFiscale, AU.PIva, AU.CodTipoUtente, TipoUtente.Descrizione as TipoUtente, AccountEmailUtenti.IndirizzoEmail, AccountEmailUtenti.TipologiaAccount FROM (AccountEmailUtenti LEFT JOIN AnagraficaUtente as AU ON (AccountEmailUtenti.CodUtente = AU.CodUtente)) LEFT JOIN TipoUtente ON (AU.CodTipoUtente = TipoUtente.CodTipoUtente) ORDER BY AU.CodUtente";
         System.Data.DataTable DTAccountEmailUtenti	= DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SQL);
         foreach(System.Data.DataRow Riga in DTAccountEmailUtenti.Rows) {
            // The code is read as Int32 and widened to long so it can be compared with
            // ContattoRubrica.CodUtente.
            long CodUtente			= Convert.ToInt32(Riga["CodUtente"]);
            // The PEC flag is set by comparing the stored account type with the
            // TipologiaAccount.Pec enum value.
            IndirizzoEmail AccountMail	= new IndirizzoEmail(Riga["IndirizzoEmail"].ToString(), Convert.ToInt16(Riga["TipologiaAccount"]) == (short)TipologiaAccount.Pec);
            // This is a linear search over all contacts built so far, for each account row.
            ContattoRubrica A		= ListaContatti.FirstOrDefault(cont => cont.CodUtente == CodUtente);
            if(A != null) {
               if(!A.IndirizziEmail.Any(item => item.Indirizzo.EqualsIgnoreCase(AccountMail.Indirizzo))){
                  A.IndirizziEmail.Add(AccountMail);
               }
            } else {
               // A user with accounts but no address fields gets a new contact holding that one
               // address. Later rows with the same CodUtente find it through FirstOrDefault,
               // because it is added to the list.
               ContattoRubrica B		= new ContattoRubrica(CodUtente, Riga["Nome"].ToString(), Riga["Cognome"].ToString(), Riga["CodiceFiscale"].ToString(), Riga["PIva"].ToString(), Riga["TipoUtente"].ToString(), AccountMail, Convert.ToInt32(Riga["CodTipoUtente"]));
               ListaContatti.Add(B);
            }
         }

         // The list is shown in the order the rows were built, until a sort is applied.
         Utilita.CaricaOlv(OlvRubrica, ListaContatti);
         // The default surname sort applies only on the first load and only when no saved sort
         // exists. Reloads keep the user's current order.
         if(IsFirstLoad && !LayoutListView.HasSortingLayout(LayoutListView.Liste.Uti_FormDestMailRubrica)) {
            OlvRubrica.Sort(ColCognomeDestinatario, SortOrder.Ascending);
         }
         if(UseWaitCursorDuringLoading) {
            Cursor				= Cursors.Default;
         }
      }


      #region EVENTI
      /// <summary>
      /// Also triggered by the ANNULLA button. Because ControlBox is false, the form has no
      /// title-bar close button to use instead.
      /// </summary>
      private void BtnAnnulla_Click(object sender, EventArgs e) {
         // Confirmation is asked only when something has been typed.
         if(TxtIndirizzi.Text.Trim().Length > 0 && MessageBox.Show("Eventuali modifiche non salvate verranno annullate. Si è sicuri di voler annullare?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
            return;
         }
         // Set before Close. It is also set when no new recipient remains, while a successful save
         // leaves it false.
         TastoAnnullaPremuto	= true;
         Close();
      }

      /// <summary>
      /// Matches either name order case-insensitively, so "mario ros" finds Rossi Mario.
      /// </summary>
      private bool NominativoPersonaContains(object x, string Filtro) {
         // The ModelFilter passes each row object, and every row here is a ContattoRubrica.
         ContattoRubrica u	= (ContattoRubrica)x;
         string Data1		= u.Cognome + " " + u.Nome;
         if(Data1.ContainsIgnoreCase(Filtro)) {
            return true;
         }
         string Data2		= u.Nome + " " + u.Cognome;
         return Data2.ContainsIgnoreCase(Filtro);
      }

      /// <summary>
      /// The list layout is saved on every close, whether by Save or Cancel.
      /// </summary>
      private void FormDestinatari_FormClosing(object sender, FormClosingEventArgs e) {
         // Writes under the same list key and column map that the constructor used to restore the
         // layout.
         LayoutListView.SaveLayout(LayoutListView.Liste.Uti_FormDestMailRubrica, OlvRubrica, IdColRubrica);
      }

      /// <summary>
      /// Restarting the timer on every keystroke delays filtering until typing pauses for the timer
      /// interval of 350 ms.
      /// </summary>
      private void TxtFiltroRubrica_TextChanged(object sender, EventArgs e) {
         // Stopping first makes Start begin a fresh countdown, so each keystroke pushes the tick
         // back by the full interval.
         if(TimerFiltroRubrica.Enabled) {
            TimerFiltroRubrica.Stop();
         }
         TimerFiltroRubrica.Start();
      }
      private void TimerFiltroRubrica_Tick(object sender, EventArgs e) {
         // Stopped at once so the filter runs a single time per pause instead of on every
         // interval.
         TimerFiltroRubrica.Stop();
         // An empty filter clears the filter rather than matching everything.
         if(TxtFiltroRubrica.Text.Length == 0) {
            OlvRubrica.ModelFilter	= null;
            return;
         }
         // The delegate reads TxtFiltroRubrica.Text each time a row is tested, not the text as it
         // was at this tick.
         OlvRubrica.ModelFilter		= new BrightIdeasSoftware.ModelFilter(delegate(object x) {
            return NominativoPersonaContains(x, TxtFiltroRubrica.Text);
         });
      }


      /// <summary>
      /// With exactly one address there is no prompt. Otherwise the result is whatever the choice
      /// dialog leaves in IndirizzoScelto.
      /// </summary>
      private IndirizzoEmail FaiScegliereIndirizzo(ContattoRubrica Contatto) {
         // A contact with no addresses is not handled here and also goes to the choice dialog.
         if(Contatto.IndirizziEmail.Count == 1) {
            return Contatto.IndirizziEmail.First();
         }
         FormSceltaEmail FormScelta	= new FormSceltaEmail(Contatto.IndirizziEmail);
         FormScelta.ShowDialog();
         return FormScelta.IndirizzoScelto;
      }

      private void OlvRubrica_ItemChecked(object sender, ItemCheckedEventArgs e) {
         // Every row object is a ContattoRubrica because only such a list is given to CaricaOlv.
         ContattoRubrica itemSelezionatoCheckbox = (ContattoRubrica)((BrightIdeasSoftware.OLVListItem)e.Item).RowObject;
         if(e.Item.Checked) {
            // The choice dialog can open while the checkbox change is being handled.
            IndirizzoEmail IndirizzoMailScelto = FaiScegliereIndirizzo(itemSelezionatoCheckbox);
            // With no address chosen, the row stays checked and the text box is left unchanged.
            if(IndirizzoMailScelto == null) {
               return;
            }
            string IndirizzoNominativo = ContattoRubrica.CreaStringaNominativoConPec(itemSelezionatoCheckbox, IndirizzoMailScelto);

            // This is a case-insensitive substring test on the whole text. If the address was
            // already typed, its entry is rewritten in "Name  <address>" form instead of being
            // added twice.
            if(TxtIndirizzi.Text.ContainsIgnoreCase(IndirizzoMailScelto.Indirizzo)) {
               ReplaceIntoTxtEmails(itemSelezionatoCheckbox, IndirizzoMailScelto, IndirizzoNominativo);
            } else {

               // The trim removes the trailing space left by the previous append, so the
               // EndsWith(",") test sees the comma.
               TxtIndirizzi.Text	= TxtIndirizzi.Text.Trim();
               bool AppendiVirgola	= !string.IsNullOrWhiteSpace(TxtIndirizzi.Text) && !TxtIndirizzi.Text.EndsWith(",");
               TxtIndirizzi.Text	+= (AppendiVirgola ? ", " : TxtIndirizzi.Text.Length == 0 ? "" : " ") + IndirizzoNominativo + ", ";
            }
         } else {
            // Unchecking removes each of the contact's addresses from the text.
            // ReplaceIntoTxtEmails removes only the first matching entry per call.
            foreach(IndirizzoEmail Indirizzo in itemSelezionatoCheckbox.IndirizziEmail) { 
               // All of the contact's addresses are removed, not only the one picked when the row
               // was checked, because the chosen address is not stored anywhere.
               ReplaceIntoTxtEmails(itemSelezionatoCheckbox, Indirizzo, "");
            }
         }

         // Puts the caret after the last entry so that typing continues at the end.
         TxtIndirizzi.SelectionStart	= TxtIndirizzi.Text.Length;
      }


      /// <summary>
      /// Only the first comma-separated entry containing the address (case-insensitive) is
      /// affected. An empty replacement removes the entry. The text is rewritten only when a match
      /// was found. Entries are rejoined with "," alone, so a replacement after the first entry
      /// gets a leading space.
      /// </summary>
      private void ReplaceIntoTxtEmails(ContattoRubrica DaCercare, IndirizzoEmail IndirizzoEmailPersonaScelta, string DaInserireAlPosto){
         List<string> IndirizziEmail	= TxtIndirizzi.Text.Split(',').ToList();
         bool VeraSostituzione		= false;
         for(int i = 0; i < IndirizziEmail.Count; i++) {
            // Matching is by substring, so an address that is part of a longer address in an
            // earlier entry matches that entry.
            if(IndirizziEmail[i].ContainsIgnoreCase(IndirizzoEmailPersonaScelta.Indirizzo)) {
               if(string.IsNullOrEmpty(DaInserireAlPosto)) {
                  IndirizziEmail.RemoveAt(i);
               } else {
                  if(i != 0) {
                     // Entries after the first originally followed ", ", so the space keeps the
                     // text readable after the join on ",".
                     DaInserireAlPosto	= " " + DaInserireAlPosto;
                  }
                  IndirizziEmail[i]	= DaInserireAlPosto;
               }
               VeraSostituzione		= true;
               break;
            }
         }
         // The trim drops the blank tail entry's spaces and leaves the final comma, so the text
         // keeps its trailing ", " form once the space is added.
         string TxtNew			= string.Join(",", IndirizziEmail).Trim();
         if(VeraSostituzione) {
            TxtIndirizzi.Text		= TxtNew + (TxtNew.Length > 0 ? " ": "");
         }
      }


      /// <summary>
      /// Fills the caller's list with one parsed address per non-blank entry. It stops at the first
      /// entry with no valid address, so the list may already be partly filled when it returns
      /// false. Blank entries, such as the one after a trailing ", ", are skipped.
      /// </summary>
      private bool IndirizziPecValidi(List<string> ListaIndirizziPecValidi){
         // The outer trim only affects the ends of the text. Each entry is trimmed again before it
         // is split into words.
         List<string> IndirizziEmailDaInviare	= TxtIndirizzi.Text.Trim().Split(',').ToList();
         foreach(string Indirizzo in IndirizziEmailDaInviare) {
            if(!string.IsNullOrWhiteSpace(Indirizzo)) {
               // Può essere del tipo "<indirizzo>" oppure "Nominativo <indirizzo>" oppure "indirizzo"
               string IndirizzoPecRitornato		= "";
               // Faccio lo split e prendo l'email all'interno della stringa circondata dalle parentesi <> (oppure prendo la stringa intera)
               string[] Strings				= Indirizzo.Trim().Split(' ');
               if(Strings.Length > 0) {
                  for(int i = 0; i < Strings.Length; i++) {
                     // Tokens of five characters or fewer are skipped. The length is measured
                     // before the angle brackets are stripped.
                     if(Strings[i].Length > 5) {
                        while(Strings[i].StartsWith("<")) {
                           Strings[i]			= Strings[i].Substring(1);
                        }
                        while(Strings[i].EndsWith(">")) {
                           Strings[i]			= Strings[i].Substring(0, Strings[i].Length - 1);
                        }
                        // The first token that VerificaIndirizzoMail accepts is taken, so name
                        // words are passed over and a later address in the same entry is ignored.
                        if(Utilita.VerificaIndirizzoMail(Strings[i])) {
                           IndirizzoPecRitornato	= Strings[i];
                           break;
                        }
                     }
                  }
               }

               if(string.IsNullOrWhiteSpace(IndirizzoPecRitornato)) {
                  // Stops at the first bad entry and shows it trimmed, so only one problem is
                  // reported per click.
                  MessageBox.Show("La sequenza di caratteri '" + Indirizzo.Trim() + "' non contiene un indirizzo email valido.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  TxtIndirizzi.Focus();
                  return false;
               }
               ListaIndirizziPecValidi.Add(IndirizzoPecRitornato);
            }
         }
         // Reached when the text was empty or held only commas and spaces.
         if(ListaIndirizziPecValidi.Count <= 0) {
            MessageBox.Show("Non sono stati specificati indirizzi email validi.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            TxtIndirizzi.Focus();
            return false;
         }
         return true;
      }
      /// <summary>
      /// Flow: parse the text, remove exact duplicates, drop addresses already on the draft, map
      /// the rest to recipients, then save them together.
      /// </summary>
      private void BtnSalva_Click(object sender, EventArgs e) {
         List<string> IndirizziEmailDaInviare	= new List<string>();
         if(!IndirizziPecValidi(IndirizziEmailDaInviare)) {
            return;
         }
         // Distinct uses default string equality, so only exact-case duplicates are removed here.
         IndirizziEmailDaInviare			= IndirizziEmailDaInviare.Distinct().ToList();

         // Drops addresses the draft already has, compared case-insensitively. The i-- keeps the
         // index on the element that slid into the removed slot.
         foreach(DestinatarioEmail Destinatario in BozzaCorrente.Destinatari) {
            for(int i = 0; i < IndirizziEmailDaInviare.Count; i++) {
               if(IndirizziEmailDaInviare[i].EqualsIgnoreCase(Destinatario.Email)) {
                  IndirizziEmailDaInviare.RemoveAt(i);
                  i--;
               }
            }
         }
         // Nothing new to add, so the form closes with the cancel flag set and nothing is saved.
         if(IndirizziEmailDaInviare.Count == 0) {
            MessageBox.Show("Tutti i destinatari specificati erano già presenti nell'elenco.\n\nNessuna operazione effettuata", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            TastoAnnullaPremuto		= true;
            Close();
            return;
         }

         // NuoviDestinatari keeps the order of IndirizziEmailDaInviare, which is the order the
         // entries were typed after duplicates are removed.
         List<DestinatarioEmail> NuoviDestinatari	= new List<DestinatarioEmail>(IndirizziEmailDaInviare.Count);
         // The list is the one built by the latest CaricaOlvRubrica call, so a contact created
         // through the button is included.
         List<ContattoRubrica> ListaContatti		= OlvRubrica.Objects as List<ContattoRubrica>;
         // An address found among the loaded contacts (first match, case-insensitive) is linked to
         // that contact. Any other address becomes a bare-address recipient.
         foreach(string IndirizzoEmailNuovoDestinatario in IndirizziEmailDaInviare) {
            bool TrovatoDestinatarioInDb		= false;
            for(int i = 0; i < ListaContatti.Count; i++) {
               // The contact's stored casing of the address is used, because AltroIndirizzo is the
               // contact's own entry rather than the typed text.
               IndirizzoEmail AltroIndirizzo	= ListaContatti[i].IndirizziEmail.FirstOrDefault(Email => Email.Indirizzo.EqualsIgnoreCase(IndirizzoEmailNuovoDestinatario));
               if(AltroIndirizzo != null) {
                  TrovatoDestinatarioInDb	= true;
                  // A recipient built here carries the contact and the matched address, including
                  // its PEC flag.
                  NuoviDestinatari.Add(new DestinatarioEmail(BozzaCorrente.ID, ListaContatti[i], AltroIndirizzo));
                  break;
               }
            }
            if(!TrovatoDestinatarioInDb) {
               NuoviDestinatari.Add(new DestinatarioEmail(BozzaCorrente.ID, IndirizzoEmailNuovoDestinatario));
            }
         }

         // On failure the form stays open with the text unchanged, so Save can be pressed again or
         // the dialog cancelled.
         if(DestinatarioEmail.SalvaNelDb(NuoviDestinatari)) {
            MessageBox.Show("I destinatari sono stati aggiunti all'elenco.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
         } else {
            MessageBox.Show("Si è verificato un problema durante il salvataggio nel database.\n\nSe il problema persiste, contattare l'assistenza.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }

      }

      /// <summary>
      /// A non-null CodUtenteCreato from the creation dialog is taken as the signal that a contact
      /// was created.
      /// </summary>
      private void BtnCreaContattoRubrica_Click(object sender, EventArgs e) {
         FormCreaContattoRubrica FormCreaContattoInRubrica	= new FormCreaContattoRubrica();
         FormCreaContattoInRubrica.ShowDialog();

         if(FormCreaContattoInRubrica.CodUtenteCreato != null) {
            // Reloads without the first-load sort so the user's current ordering is kept.
            CaricaOlvRubrica(false, true);
            // First assumes the reloaded list contains the new code, which requires the new
            // contact to have an address that either query returns.
            ContattoRubrica ContattoDaSelezionare		= (OlvRubrica.Objects as List<ContattoRubrica>).Where(Contatto => Contatto.CodUtente == FormCreaContattoInRubrica.CodUtenteCreato.Value).First();
            // IndexOf gives the row's position among the displayed rows, which the name filter can
            // reduce.
            int IndiceDaSelezionare				= OlvRubrica.IndexOf(ContattoDaSelezionare);
            // A negative index means the new contact is not among the displayed rows, so nothing
            // is selected.
            if(IndiceDaSelezionare >= 0) {
               // MultiSelect is false, so adding this index leaves a single selected row.
               OlvRubrica.SelectedIndices.Add(IndiceDaSelezionare);
               OlvRubrica.EnsureVisible(IndiceDaSelezionare);
            }
            OlvRubrica.Focus();
         }
      }

      /// <summary>
      /// KeyPress only sees typed characters, so a ";" can still arrive through pasted text.
      /// </summary>
      private void TxtIndirizziPec_KeyPress(Object sender, KeyPressEventArgs e) {
         // Commas are the only separator the parser understands, so ";" is not accepted from the
         // keyboard.
         if(e.KeyChar == ';') {
            e.Handled			= true;
         }
      }
      #endregion


      #region DESIGNER
      /// <summary>
      /// components owns the tooltip, the error provider and the filter timer, so disposing it
      /// releases all three.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if(disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Besides layout, this attaches the Load, Click, ItemChecked, TextChanged, Tick and KeyPress
      /// handlers; only FormClosing is attached in the constructor. It also sets the timer interval
      /// to 350 and turns on the list's checkboxes and UseFiltering, which the ModelFilter set in
      /// the tick handler needs.
      /// </summary>
      private void InitializeComponent() {
         components					= new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDestinatariEmail));
         Tooltip					= new ToolTip(components);
         BtnCreaContattoRubrica			= new Button();
         BtnAnnulla					= new Button();
         ErrorProvider				= new ErrorProvider(components);
         PnlTop					= new Panel();
         OlvRubrica					= new BrightIdeasSoftware.ObjectListView();
         ColCognomeDestinatario			= new BrightIdeasSoftware.OLVColumn();
         ColNomeDestinatario			= new BrightIdeasSoftware.OLVColumn();
         ColEmailPecDestinatario			= new BrightIdeasSoftware.OLVColumn();
         ColTipologiaDestinatario			= new BrightIdeasSoftware.OLVColumn();
         PanelLabelDestinatario			= new Panel();
         LblDestinatario				= new Label();
         PnlRadioTop					= new Panel();
         TxtIndirizzi					= new TextBox();
         label1					= new Label();
         PnlBottom					= new Panel();
         BtnSalva					= new Button();
         TimerFiltroRubrica				= new System.Windows.Forms.Timer(components);
         TxtFiltroRubrica				= new WaterMarkTextBox();
         ColEmailNonPecDestinatario			= new BrightIdeasSoftware.OLVColumn();
         ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
         PnlTop.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)OlvRubrica).BeginInit();
         PanelLabelDestinatario.SuspendLayout();
         PnlRadioTop.SuspendLayout();
         PnlBottom.SuspendLayout();
         SuspendLayout();
         //
         // BtnCreaContattoRubrica
         //
         BtnCreaContattoRubrica.Anchor			= AnchorStyles.Top | AnchorStyles.Right;
         BtnCreaContattoRubrica.Font			= new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         BtnCreaContattoRubrica.Image			= (Image)resources.GetObject("BtnCreaContattoRubrica.Image");
         BtnCreaContattoRubrica.ImageAlign		= ContentAlignment.TopRight;
         BtnCreaContattoRubrica.Location		= new Point(831, 0);
         BtnCreaContattoRubrica.Margin			= new Padding(2);
         BtnCreaContattoRubrica.Name			= "BtnCreaContattoRubrica";
         BtnCreaContattoRubrica.Size			= new Size(151, 38);
         BtnCreaContattoRubrica.TabIndex		= 276;
         BtnCreaContattoRubrica.Text			= "Crea un nuovo contatto in rubrica\r\n";
         BtnCreaContattoRubrica.TextAlign		= ContentAlignment.MiddleLeft;
         BtnCreaContattoRubrica.TextImageRelation	= TextImageRelation.TextBeforeImage;
         Tooltip.SetToolTip(BtnCreaContattoRubrica, "Crea un nuovo contatto in rubrica");
         BtnCreaContattoRubrica.UseVisualStyleBackColor	= true;
         BtnCreaContattoRubrica.Click			+= BtnCreaContattoRubrica_Click;
         //
         // BtnAnnulla
         //
         BtnAnnulla.Anchor				= AnchorStyles.Bottom;
         BtnAnnulla.Font				= new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
         BtnAnnulla.Image				= (Image)resources.GetObject("BtnAnnulla.Image");
         BtnAnnulla.ImageAlign				= ContentAlignment.MiddleRight;
         BtnAnnulla.Location				= new Point(367, 4);
         BtnAnnulla.Margin				= new Padding(2);
         BtnAnnulla.Name				= "BtnAnnulla";
         BtnAnnulla.Size				= new Size(122, 43);
         BtnAnnulla.TabIndex				= 40;
         BtnAnnulla.Text				= "ANNULLA";
         BtnAnnulla.TextAlign				= ContentAlignment.MiddleLeft;
         Tooltip.SetToolTip(BtnAnnulla, "Elimina messaggi selezionati");
         BtnAnnulla.UseVisualStyleBackColor		= true;
         BtnAnnulla.Click				+= BtnAnnulla_Click;
         //
         // ErrorProvider
         //
         ErrorProvider.ContainerControl			= this;
         //
         // PnlTop
         //
         PnlTop.BackColor				= Color.FromArgb(255, 255, 128);
         PnlTop.Controls.Add(OlvRubrica);
         PnlTop.Controls.Add(PanelLabelDestinatario);
         PnlTop.Controls.Add(PnlRadioTop);
         PnlTop.Dock					= DockStyle.Fill;
         PnlTop.Location				= new Point(0, 0);
         PnlTop.Margin					= new Padding(0);
         PnlTop.Name					= "PnlTop";
         PnlTop.Size					= new Size(984, 374);
         PnlTop.TabIndex				= 262;
         //
         // OlvRubrica
         //
         OlvRubrica.AllColumns.Add(ColCognomeDestinatario);
         OlvRubrica.AllColumns.Add(ColNomeDestinatario);
         OlvRubrica.AllColumns.Add(ColEmailPecDestinatario);
         OlvRubrica.AllColumns.Add(ColEmailNonPecDestinatario);
         OlvRubrica.AllColumns.Add(ColTipologiaDestinatario);
         OlvRubrica.CheckBoxes				= true;
         OlvRubrica.CheckedAspectName			= "";
         OlvRubrica.Columns.AddRange(new ColumnHeader[] { ColCognomeDestinatario, ColNomeDestinatario, ColEmailPecDestinatario, ColEmailNonPecDestinatario, ColTipologiaDestinatario });
         OlvRubrica.Dock				= DockStyle.Fill;
         OlvRubrica.FullRowSelect			= true;
         OlvRubrica.GridLines				= true;
         OlvRubrica.HideSelection			= false;
         OlvRubrica.Location				= new Point(0, 150);
         OlvRubrica.Margin				= new Padding(0);
         OlvRubrica.MultiSelect				= false;
         OlvRubrica.Name				= "OlvRubrica";
         OlvRubrica.ShowCommandMenuOnRightClick		= true;
         OlvRubrica.ShowGroups				= false;
         OlvRubrica.ShowItemCountOnGroups		= true;
         OlvRubrica.Size				= new Size(984, 224);
         OlvRubrica.SortGroupItemsByPrimaryColumn	= false;
         OlvRubrica.TabIndex				= 267;
         OlvRubrica.TabStop				= false;
         OlvRubrica.UseCompatibleStateImageBehavior	= false;
         OlvRubrica.UseFiltering			= true;
         OlvRubrica.View				= View.Details;
         OlvRubrica.ItemChecked				+= OlvRubrica_ItemChecked;
         //
         // ColCognomeDestinatario
         //
         ColCognomeDestinatario.AspectName		= "Cognome";
         ColCognomeDestinatario.Text			= "Cognome / Ragione sociale";
         ColCognomeDestinatario.Width			= 193;
         //
         // ColNomeDestinatario
         //
         ColNomeDestinatario.AspectName			= "Nome";
         ColNomeDestinatario.Text			= "Nome";
         ColNomeDestinatario.Width			= 141;
         //
         // ColEmailPecDestinatario
         //
         ColEmailPecDestinatario.AspectName		= "IndirizziEmail";
         ColEmailPecDestinatario.Text			= "Indirizzi P.E.C.";
         ColEmailPecDestinatario.Width			= 250;
         //
         // ColTipologiaDestinatario
         //
         ColTipologiaDestinatario.AspectName		= "TipoUtente";
         ColTipologiaDestinatario.Text			= "Tipo contatto";
         ColTipologiaDestinatario.Width			= 127;
         //
         // PanelLabelDestinatario
         //
         PanelLabelDestinatario.Controls.Add(TxtFiltroRubrica);
         PanelLabelDestinatario.Controls.Add(BtnCreaContattoRubrica);
         PanelLabelDestinatario.Controls.Add(LblDestinatario);
         PanelLabelDestinatario.Dock			= DockStyle.Top;
         PanelLabelDestinatario.Location		= new Point(0, 112);
         PanelLabelDestinatario.Margin			= new Padding(0);
         PanelLabelDestinatario.Name			= "PanelLabelDestinatario";
         PanelLabelDestinatario.Size			= new Size(984, 38);
         PanelLabelDestinatario.TabIndex		= 266;
         //
         // LblDestinatario
         //
         LblDestinatario.AutoSize			= true;
         LblDestinatario.Font				= new Font("Microsoft Sans Serif", 8.25F);
         LblDestinatario.ForeColor			= Color.Black;
         LblDestinatario.Location			= new Point(9, 17);
         LblDestinatario.Margin				= new Padding(0);
         LblDestinatario.Name				= "LblDestinatario";
         LblDestinatario.Size				= new Size(195, 13);
         LblDestinatario.TabIndex			= 264;
         LblDestinatario.Text				= "E' anche possibile sceglierli dalla rubrica";
         LblDestinatario.TextAlign			= ContentAlignment.MiddleLeft;
         //
         // PnlRadioTop
         //
         PnlRadioTop.Controls.Add(TxtIndirizzi);
         PnlRadioTop.Controls.Add(label1);
         PnlRadioTop.Dock				= DockStyle.Top;
         PnlRadioTop.Location				= new Point(0, 0);
         PnlRadioTop.Margin				= new Padding(0);
         PnlRadioTop.Name				= "PnlRadioTop";
         PnlRadioTop.Size				= new Size(984, 112);
         PnlRadioTop.TabIndex				= 265;
         //
         // TxtIndirizzi
         //
         TxtIndirizzi.Anchor				= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         TxtIndirizzi.Font				= new Font("Candara", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         TxtIndirizzi.Location				= new Point(192, 8);
         TxtIndirizzi.Margin				= new Padding(0);
         TxtIndirizzi.MaxLength				= 32000;
         TxtIndirizzi.Multiline				= true;
         TxtIndirizzi.Name				= "TxtIndirizzi";
         TxtIndirizzi.Size				= new Size(789, 102);
         TxtIndirizzi.TabIndex				= 265;
         TxtIndirizzi.KeyPress				+= TxtIndirizziPec_KeyPress;
         //
         // label1
         //
         label1.AutoSize				= true;
         label1.Font					= new Font("Microsoft Sans Serif", 8.25F);
         label1.ForeColor				= Color.Black;
         label1.Location				= new Point(9, 11);
         label1.Margin					= new Padding(0);
         label1.Name					= "label1";
         label1.Size					= new Size(165, 13);
         label1.TabIndex				= 265;
         label1.Text					= "Indirizzi email (Separati da virgole)";
         label1.TextAlign				= ContentAlignment.MiddleLeft;
         //
         // PnlBottom
         //
         PnlBottom.Controls.Add(BtnAnnulla);
         PnlBottom.Controls.Add(BtnSalva);
         PnlBottom.Dock					= DockStyle.Bottom;
         PnlBottom.Location				= new Point(0, 374);
         PnlBottom.Margin				= new Padding(0);
         PnlBottom.Name					= "PnlBottom";
         PnlBottom.Size					= new Size(984, 50);
         PnlBottom.TabIndex				= 269;
         //
         // BtnSalva
         //
         BtnSalva.Anchor				= AnchorStyles.Bottom;
         BtnSalva.Font					= new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         BtnSalva.Image					= (Image)resources.GetObject("BtnSalva.Image");
         BtnSalva.ImageAlign				= ContentAlignment.MiddleRight;
         BtnSalva.Location				= new Point(495, 4);
         BtnSalva.Name					= "BtnSalva";
         BtnSalva.Size					= new Size(122, 43);
         BtnSalva.TabIndex				= 41;
         BtnSalva.Text					= "SALVA";
         BtnSalva.TextAlign				= ContentAlignment.MiddleLeft;
         BtnSalva.UseVisualStyleBackColor		= true;
         BtnSalva.Click					+= BtnSalva_Click;
         //
         // TimerFiltroRubrica
         //
         TimerFiltroRubrica.Interval			= 350;
         TimerFiltroRubrica.Tick			+= TimerFiltroRubrica_Tick;
         //
         // TxtFiltroRubrica
         //
         TxtFiltroRubrica.Anchor			= AnchorStyles.Top;
         TxtFiltroRubrica.Font				= new Font("Microsoft Sans Serif", 9F);
         TxtFiltroRubrica.Location			= new Point(408, 12);
         TxtFiltroRubrica.Name				= "TxtFiltroRubrica";
         TxtFiltroRubrica.Size				= new Size(217, 21);
         TxtFiltroRubrica.TabIndex			= 277;
         TxtFiltroRubrica.WaterMarkColor		= Color.Gray;
         TxtFiltroRubrica.WaterMarkText			= "Filtra per nome/cognome";
         TxtFiltroRubrica.TextChanged			+= TxtFiltroRubrica_TextChanged;
         //
         // ColEmailNonPecDestinatario
         //
         ColEmailNonPecDestinatario.AspectName		= "IndirizziEmail";
         ColEmailNonPecDestinatario.Text		= "Indirizzi Email (non - P.E.C.)";
         ColEmailNonPecDestinatario.Width		= 250;
         //
         // FormDestinatariEmail
         //
         AutoScaleDimensions				= new SizeF(6F, 13F);
         AutoScaleMode					= AutoScaleMode.Font;
         BackColor					= Color.FromArgb(255, 255, 128);
         ClientSize					= new Size(984, 424);
         ControlBox					= false;
         Controls.Add(PnlTop);
         Controls.Add(PnlBottom);
         Icon						= (Icon)resources.GetObject("$this.Icon");
         MinimumSize					= new Size(830, 440);
         Name						= "FormDestinatariEmail";
         ShowInTaskbar					= false;
         StartPosition					= FormStartPosition.CenterScreen;
         Text						= "Aggiungi nuovi destinatari";
         Load						+= FormDestinatariEmail_Load;
         ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
         PnlTop.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)OlvRubrica).EndInit();
         PanelLabelDestinatario.ResumeLayout(false);
         PanelLabelDestinatario.PerformLayout();
         PnlRadioTop.ResumeLayout(false);
         PnlRadioTop.PerformLayout();
         PnlBottom.ResumeLayout(false);
         ResumeLayout(false);
      }
      #endregion


      #region CLASSE ContattoRubrica
      /// <summary>
      /// Pairs an address with its PEC flag. The flag decides which of the two address columns
      /// shows the address.
      /// </summary>
      public class IndirizzoEmail
      {
         public string Indirizzo;
         public bool IsPec;
         public IndirizzoEmail(string Indirizzo, bool IsPec) {
            this.Indirizzo	= Indirizzo;
            this.IsPec		= IsPec;
         }
      }
      /// <summary>
      /// One row of the address-book list. The AspectName values Cognome, Nome, IndirizziEmail and
      /// TipoUtente in the column setup refer to its members.
      /// </summary>
      public class ContattoRubrica
      {
         /// <summary>
         /// Long, but both queries fill it through Convert.ToInt32.
         /// </summary>
         public long CodUtente;
         public string Nome;
         public string Cognome;
         public string CodiceFiscale;
         public string PIva;
         public string TipoUtente;
         /// <summary>
         /// This list is extended after construction when account addresses are merged in
         /// CaricaOlvRubrica.
         /// </summary>
         public List<IndirizzoEmail> IndirizziEmail;
         public int CodTipoUtente;

         /// <summary>
         /// Used for rows from the user table. Its three address fields are filtered by
         /// GetIndirizziSoloSeValidi, so the resulting list can be empty.
         /// </summary>
         public ContattoRubrica(long CodUtente, string Nome, string Cognome, string CodiceFiscale, string PIva, string TipoUtente, string IndirizzoEmail, string IndirizzoEmailUfficio, string IndirizzoPEC, int CodTipoUtente)
            : this(CodUtente, Nome, Cognome, CodiceFiscale, PIva, TipoUtente, GetIndirizziSoloSeValidi(IndirizzoEmail, IndirizzoEmailUfficio, IndirizzoPEC), CodTipoUtente) {
         }

         /// <summary>
         /// Used for account-only users. The single address is wrapped in a new list so that later
         /// account rows can be added to it.
         /// </summary>
         public ContattoRubrica(long CodUtente, string Nome, string Cognome, string CodiceFiscale, string PIva, string TipoUtente, IndirizzoEmail IndirizzoMail, int CodTipoUtente)
            : this(CodUtente, Nome, Cognome, CodiceFiscale, PIva, TipoUtente, new List<IndirizzoEmail>() { IndirizzoMail }, CodTipoUtente) {
         }

         /// <summary>
         /// The list reference is stored as given, so the caller's list and IndirizziEmail are the
         /// same object.
         /// </summary>
         public ContattoRubrica(long CodUtente, string Nome, string Cognome, string CodiceFiscale, string PIva, string TipoUtente, List<IndirizzoEmail> IndirizziEmail,  int CodTipoUtente) {
            this.CodUtente		= CodUtente;
            this.Nome			= Nome;
            this.Cognome		= Cognome;
            this.CodiceFiscale		= CodiceFiscale;
            this.PIva			= PIva;
            this.TipoUtente		= TipoUtente;
            this.IndirizziEmail		= IndirizziEmail;
            this.CodTipoUtente		= CodTipoUtente;
         }

         /// <summary>
         /// Duplicates are checked in order: standard, office, PEC. If the PEC field repeats the
         /// standard address, only the non-PEC entry is kept.
         /// </summary>
         private static List<IndirizzoEmail> GetIndirizziSoloSeValidi(string IndirizzoEmailStandard, string IndirizzoEmailUfficio, string IndirizzoPEC) {
            List<IndirizzoEmail> CleanIndirizzi	= new List<IndirizzoEmail>();

            // The first duplicate check runs on an empty list and so always passes. Only the blank
            // and validity tests can reject the standard address.
            if(!CleanIndirizzi.Any(item => item.Indirizzo.EqualsIgnoreCase(IndirizzoEmailStandard)) && !string.IsNullOrWhiteSpace(IndirizzoEmailStandard) && Utilita.VerificaIndirizzoMail(IndirizzoEmailStandard)) {
               CleanIndirizzi.Add(new IndirizzoEmail(IndirizzoEmailStandard, false));
            }
            if(!CleanIndirizzi.Any(item => item.Indirizzo.EqualsIgnoreCase(IndirizzoEmailUfficio)) && !string.IsNullOrWhiteSpace(IndirizzoEmailUfficio) && Utilita.VerificaIndirizzoMail(IndirizzoEmailUfficio)) {
               CleanIndirizzi.Add(new IndirizzoEmail(IndirizzoEmailUfficio, false));
            }
            if(!CleanIndirizzi.Any(item => item.Indirizzo.EqualsIgnoreCase(IndirizzoPEC)) && !string.IsNullOrWhiteSpace(IndirizzoPEC) && Utilita.VerificaIndirizzoMail(IndirizzoPEC)){
               CleanIndirizzi.Add(new IndirizzoEmail(IndirizzoPEC, true));
            }
            return CleanIndirizzi;
         }

         /// <summary>
         /// Produces "Cognome Nome  &lt;address&gt;", or "Cognome  &lt;address&gt;" when Nome is
         /// blank. The two spaces before "&lt;" are tolerated by the parser in IndirizziPecValidi.
         /// </summary>
         public static string CreaStringaNominativoConPec(ContattoRubrica Contatto, IndirizzoEmail IndirizzoScelto) {
            System.Text.StringBuilder NominativoConPec	= new System.Text.StringBuilder();
            NominativoConPec.Append(Contatto.Cognome);
            // Skipping a blank Nome avoids an extra space before the "  <" separator.
            if(!string.IsNullOrWhiteSpace(Contatto.Nome)) {
               NominativoConPec.Append(" " + Contatto.Nome);
            }
            NominativoConPec.Append("  <" + IndirizzoScelto.Indirizzo + ">");
            return NominativoConPec.ToString();
         }
      }
      #endregion

   }
}
