/*
 * A form for resolving case court entries that were named by hand. It lists the ForoPratica rows
 * still marked Trovato = 0 and lets the user pick, for the selected row, either a listed court
 * office or a free-text name. That choice is then written to the selected row and to every checked
 * row. Each DataRowForo keeps its unsaved choice in memory only until the next call to
 * caricaListView, because that call rebuilds every row object. The SelectionChanged handler reads
 * the row from the database again, and reloads the list if the row was removed or was resolved
 * meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Utilities.Codifica;

namespace Utilities {
	public partial class FormCorrezioneForoCustom : Form {

		private readonly string pathDatabases;
		/// <summary>
		/// Candidate offices for each ID_Foro; caricaListView expects a key for every unresolved
		/// row it reads.
		/// </summary>
		private readonly Dictionary<int, IEnumerable<UfficioGiudiziario>> fori;
		private const byte TRUE = 1;
		private const byte SCELTA_CENSITO = 1;
		private const byte SCELTA_CUSTOM = 2;

		/// <summary>
		/// Row count after the first load, read by the caller; it is not updated by later reloads.
		/// </summary>
		public int NumeroForiDaIndovinareInizialmente;

		private static readonly Color BG_VISTE = Color.FromArgb(255, 50, 240, 120);

		public FormCorrezioneForoCustom(Dictionary<int, IEnumerable<UfficioGiudiziario>> fori, string pathDatabases) {
			InitializeComponent();
			
			if (fori == null) {
				throw new ArgumentNullException("fori");
			}
			if (pathDatabases == null) {
				throw new ArgumentNullException("pathDatabases");
			}
			if (!Directory.Exists(pathDatabases)) {
				throw new DirectoryNotFoundException("pathDatabases");
			}
			this.fori = fori;
			this.pathDatabases = pathDatabases;
			caricaListView();
			NumeroForiDaIndovinareInizialmente = olvFori.Items.Count;

			// Subscribed only after the first load, so building the list does not run the database
			// check in the handler.
			olvFori.SelectionChanged += dgvFori_SelectionChanged;

			if (olvFori.Items.Count > 0) {
				olvFori.Items[0].Selected = true;
			}

			// Replaces the designer's string tags with byte values: radioButton_CheckedChanged
			// unboxes Tag as byte, and sceltaRadio.Equals(Tag) is true only for a boxed byte.
			rbForoCensito.Tag = SCELTA_CENSITO;
			rbForoCustom.Tag = SCELTA_CUSTOM;

			colAttivo.AspectToStringConverter = boolToString;

			olvFori.Focus();
		}

		/// <summary>
		/// In-memory state of one unresolved row. filtrato true means the combo shows only
		/// ufficiSimili, and sceltaRadio records which radio button was last chosen.
		/// </summary>
		private class DataRowForo {
			internal UfficioGiudiziario foroScelto;
			internal IList<UfficioGiudiziario> ufficiSimili;
			public int codPratica { get; private set; }
			public int id { get; private set; }
			public string rifInterno { get; private set; }
			public string nRuolo { get; private set; }
			public string subProc { get; private set; }
			public string sezione { get; private set; }
			public string autorità { get; internal set; }
			public string foroCustom { get; internal set; }
			public bool attivo { get; internal set; }
			internal bool filtrato = true;
			internal byte sceltaRadio = SCELTA_CENSITO;

			public DataRowForo(int codPratica, int idForo, string rifInterno, string nRuolo, string subProc, string sezione, string autorità, string foroCustom, bool attivo) {
				this.codPratica = codPratica;
				id = idForo;
				this.rifInterno = rifInterno;
				this.nRuolo = nRuolo;
				this.subProc = subProc;
				this.sezione = sezione;
				this.foroCustom = foroCustom;
				this.attivo = attivo;
				this.autorità = autorità;
			}
		}

		private void caricaListView() {
			// Rows come from the database, not from fori; the dictionary only supplies the
			// candidates for each row.
			var objs = new List<DataRowForo>(fori.Count);
			try {
				DataTable dt = DbUtils.RiempiDataTable(pathDatabases,
@"SELECT Pratica.CodPratica, ForoPratica.ID_Foro, Pratica.RifInterno, ForoPratica.NumeroRuolo, " +
@"ForoPratica.SubProcedimento, ForoPratica.Sezione, ForoPratica.Foro, Autorita.Descrizione AS Autorità, "+
@"ForoPratica.Attivo FROM ((Pratica " +
@"INNER JOIN ForoPratica ON Pratica.CodPratica = ForoPratica.CodPratica) " +
@"INNER JOIN PraticaDati ON Pratica.CodPratica = PraticaDati.CodPratica) " +
@"LEFT JOIN Autorita ON PraticaDati.CodAutorita = Autorita.CodAutorita " + 
@" WHERE Trovato = 0 ORDER BY ForoPratica.Attivo DESC, Pratica.CodPratica DESC ",
null, false);

				foreach (DataRow dr in dt.Select()) {
					DataRowForo e;
					var idForo = (int)dr["ID_Foro"];

					e = new DataRowForo(
						(int)dr["CodPratica"],
						idForo,
						ReadStr(dr["RifInterno"]),
						ReadStr(dr["NumeroRuolo"]),
						ReadStr(dr["SubProcedimento"]),
						ReadStr(dr["Sezione"]),
						ReadStr(dr["Autorità"]),
						ReadStr(dr["Foro"]),
						dr["Attivo"].Equals(TRUE)
					);

					// Indexing raises KeyNotFoundException when fori has no entry for this
					// ID_Foro; the catch below handles it.
					e.ufficiSimili = new List<UfficioGiudiziario>(fori[(int)dr["ID_Foro"]]);

					objs.Add(e);
				}
			} catch (Exception exc) {
				// While the constructor runs the form is not yet visible, so a failure propagates
				// to the caller. Later reloads show a message and close the form instead.
				if (Visible) {
					MessageBox.Show("Errore durante il caricamento dei fori da verificare.");
					Close();
				} else {
					throw exc;
				}
			}

			// Also runs after a handled failure, so the rows read before the error are still
			// shown.
			olvFori.Objects = objs;
		}

		private void dgvFori_SelectionChanged(object sender, EventArgs e) {
			if (olvFori.SelectedObjects.Count > 0) {
				btnSalva.Visible = true;
				gbSceltaForo.Visible = true;
				LblSpiegazioneChecked.Visible = true;
				var obj = (DataRowForo)olvFori.SelectedObjects[0];
				DataTable dt = DbUtils.RiempiDataTable(pathDatabases, "SELECT Trovato, Foro, CodForo " +
					"FROM ForoPratica WHERE ID_Foro = " + obj.id.ToString(CultureInfo.InvariantCulture),
				null, false);
				// The row was deleted since the last load. Reload and keep the same position, or
				// the last one if the list shrank: with 5 rows and index 4, the reload leaves 4
				// rows, so index 3 is selected.
				if (dt.Rows.Count == 0) {
					var index = olvFori.SelectedIndex;
					caricaListView();
					if (olvFori.Items.Count > index) {
						olvFori.SelectedIndex = index;
					} else {
						olvFori.SelectedIndex = olvFori.Items.Count - 1;
					}
					return;
				}
				// The row was resolved since the last load, so the list is refreshed the same way.
				if ((byte)dt.Rows[0]["Trovato"] != 0) {
					var index = olvFori.SelectedIndex;
					caricaListView();
					if (olvFori.Items.Count > index) {
						olvFori.SelectedIndex = index;
					} else {
						olvFori.SelectedIndex = olvFori.Items.Count - 1;
					}
					return;
				}

				cboFori.DataSource = !obj.filtrato ? UfficioGiudiziario.Tutti : obj.ufficiSimili;
				cboFori.SelectedItem = obj.foroScelto;
				// Setting Text fires txtForoCustom_TextChanged, which writes the same value back
				// to this row.
				txtForoCustom.Text = obj.foroCustom;

				if (obj.filtrato) {
					btnMostraTutti.Text = "&Mostra tutti";
					cboFori.DataSource = obj.ufficiSimili;
				} else {
					btnMostraTutti.Text = "&Mostra probabili";
					cboFori.DataSource = UfficioGiudiziario.Tutti;
				}
				// Setting Checked fires radioButton_CheckedChanged for the button that becomes
				// checked.
				rbForoCensito.Checked = obj.sceltaRadio.Equals(rbForoCensito.Tag);
				rbForoCustom.Checked = obj.sceltaRadio.Equals(rbForoCustom.Tag);
			} else {
				gbSceltaForo.Visible = false;
				btnSalva.Visible = false;
				LblSpiegazioneChecked.Visible = false;
			}
		}
		/// <summary>
		/// Returns null for DBNull, otherwise unboxes; the unbox throws unless the stored value is
		/// exactly T.
		/// </summary>
		private static T? Read<T>(object obj) where T : struct {
			if (DBNull.Value.Equals(obj)) {
				return null;
			}
			return (T)obj;
		}
		private static string ReadStr(object obj) {
			if (DBNull.Value.Equals(obj)) {
				return null;
			}
			return (string)obj;
		}

		/// <summary>
		/// Fires only on a user pick, not when DataSource or SelectedItem is set in code, so those
		/// changes do not overwrite foroScelto.
		/// </summary>
		private void cboFori_SelectionChangeCommitted(object sender, EventArgs e) {
			if (cboFori.SelectedItem == null) {
				return;
			}
			((DataRowForo)olvFori.SelectedObjects[0]).foroScelto = (UfficioGiudiziario)cboFori.SelectedItem;
			((DataRowForo)olvFori.SelectedObjects[0]).sceltaRadio = SCELTA_CENSITO;
		}

		private void btnMostraTutti_Click(object sender, EventArgs e) {
			var objSel = (DataRowForo)olvFori.SelectedObject;
			if (objSel == null) { return; }
			if (objSel.ufficiSimili == UfficioGiudiziario.Tutti) { return; }
			if (objSel.filtrato) {
				btnMostraTutti.Text = "&Mostra probabili";
				cboFori.DataSource = UfficioGiudiziario.Tutti;
			} else {
				btnMostraTutti.Text = "&Mostra tutti";
				cboFori.DataSource = objSel.ufficiSimili;
			}
			objSel.filtrato = !objSel.filtrato;
			// Changing DataSource resets the selection, so the row's stored choice is selected
			// again in the new list.
			cboFori.SelectedItem = objSel.foroScelto;
		}

		/// <summary>
		/// Applies the selected row's choice (dRF) to every checked row, plus the selected row
		/// itself when it is not checked. Only item.id changes between updates.
		/// </summary>
		private void btnSalva_Click(object sender, EventArgs eArgs) {
			Cursor = Cursors.WaitCursor;
			var index = olvFori.SelectedIndex;
			// One open connection is shared by all the updates.
			using (var cn = new OleDbConnection(DbUtils.GetConnectionString(pathDatabases))) {
				try {
					string query = "";
					cn.Open();
					var dRF = (DataRowForo)olvFori.SelectedObject;
					foreach (DataRowForo item in olvFori.CheckedObjects) {
						var parameters = new List<OleDbParameter>();
						if (dRF.foroScelto != null && dRF.sceltaRadio == SCELTA_CENSITO) {
							// OleDb parameters are bound by position, not by name. They are
							// therefore added in placeholder order: ForoCustom, CodForo, Trovato,
							// ID.
							query = "UPDATE ForoPratica " +
									  "  SET Foro = @ForoCustom, CodForo = @CodForo, Trovato = @Trovato" +
									  " WHERE ID_Foro = @ID ";
							parameters.Add(new OleDbParameter("@ForoCustom", Utilita.AbbreviaForo(dRF.foroScelto.Nome)));
							parameters.Add(new OleDbParameter("@CodForo", dRF.foroScelto.ID));
						} else if (dRF.sceltaRadio == SCELTA_CUSTOM) {
							// CodForo is set to a NULL literal here, so this query takes only
							// three parameters.
							query = "UPDATE ForoPratica " +
									  "  SET Foro = @ForoCustom, CodForo = NULL, Trovato = @Trovato" +
									  " WHERE ID_Foro = @ID ";
							parameters.Add(new OleDbParameter("@ForoCustom", dRF.foroCustom));
						}
						parameters.Add(new OleDbParameter("@Trovato", VarUtilities.ForoTrovato.TrovatoDalComputer));
						parameters.Add(new OleDbParameter("@ID", item.id));
						DbUtils.EseguiQuery(pathDatabases,
							query,
							parameters,
							cn, false);
					}
					if (!olvFori.CheckedObjects.Contains(dRF)) {
						var parameters = new List<OleDbParameter>();
						if (dRF.foroScelto != null && dRF.sceltaRadio == SCELTA_CENSITO) {
							query = "UPDATE ForoPratica " +
									  "  SET Foro = @ForoCustom, CodForo = @CodForo, Trovato = @Trovato" +
									  " WHERE ID_Foro = @ID ";
							parameters.Add(new OleDbParameter("@ForoCustom", Utilita.AbbreviaForo(dRF.foroScelto.Nome)));
							parameters.Add(new OleDbParameter("@CodForo", dRF.foroScelto.ID));
						} else if (dRF.sceltaRadio == SCELTA_CUSTOM) {
							query = "UPDATE ForoPratica " +
									  "  SET Foro = @ForoCustom, CodForo = NULL, Trovato = @Trovato" +
									  " WHERE ID_Foro = @ID ";
							parameters.Add(new OleDbParameter("@ForoCustom", dRF.foroCustom));
						}
						parameters.Add(new OleDbParameter("@Trovato", VarUtilities.ForoTrovato.TrovatoDalComputer));
						parameters.Add(new OleDbParameter("@ID", dRF.id));
						DbUtils.EseguiQuery(pathDatabases,
							query,
							parameters,
							cn, false);
					}
				} catch (Exception exc) {
					Cursor = Cursors.Default;
					MessageBox.Show("Errore durante l'applicazione delle modifiche. Non tutti i fori sono stati aggiornati." +
									"\n\nDettaglio errore:\n" + exc.Message,
									"Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// Resolved rows now have a Trovato value set, so the reload drops them. The selection
			// goes back to the same index, or to the last row if the list shrank.
			caricaListView();
			olvFori.Focus();
			if (olvFori.Items.Count > index) {
				olvFori.SelectedIndex = index;
			} else {
				olvFori.SelectedIndex = olvFori.Items.Count - 1;
			}
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Handles both radio buttons; only the newly checked one acts. Choosing the listed-office
		/// option clears the text box, and through txtForoCustom_TextChanged that also clears the
		/// row's foroCustom.
		/// </summary>
		private void radioButton_CheckedChanged(object ssender, EventArgs e) {
			var rb = (RadioButton)ssender;
			if (rb.Checked) {
				var obj = (DataRowForo)olvFori.SelectedObjects[0];
				obj.sceltaRadio = (byte)rb.Tag;
				txtForoCustom.Enabled = rbForoCustom.Checked;
				cboFori.Enabled = rbForoCensito.Checked;
				if (rbForoCustom.Checked) {
					txtForoCustom.Focus();
				} else {
					txtForoCustom.Clear();
					cboFori.Focus();
				}
				SetEnableTastoSalva();
			}
		}

		private void cboFori_SelectedIndexChanged(object sender, EventArgs e) {
			SetEnableTastoSalva();
		}

		private void txtForoCustom_TextChanged(object sender, EventArgs e) {
			((DataRowForo)olvFori.SelectedObjects[0]).foroCustom = txtForoCustom.Text;
			SetEnableTastoSalva();
		}

		/// <summary>
		/// A listed office needs a combo selection (index above -1); a custom name needs text that
		/// is not blank after trimming.
		/// </summary>
		private void SetEnableTastoSalva() {
			if (rbForoCensito.Checked) {
				btnSalva.Enabled = cboFori.SelectedIndex > -1;
			} else {
				btnSalva.Enabled = !string.IsNullOrEmpty(txtForoCustom.Text.Trim());
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e) {
			caricaListView();
		}

		/// <summary>
		/// Cell formatter for the Attivo column: "Sì" or "No" for a bool, "?" for anything else,
		/// such as null.
		/// </summary>
		private static string boolToString(object cellValue) {
			if (!(cellValue is bool)) { return "?"; }
			return (bool)cellValue ? "Sì" : "No";
		}

		/// <summary>
		/// Clears the shared form reference and records whether rows were still unresolved at the
		/// last load.
		/// </summary>
		private void FormCorrezioneForoCustom_FormClosed(object sender, FormClosedEventArgs e) {
			VarUtilities.frmCorrezioneForo = null;
			VarUtilities.CiSonoForiDaCompletare = olvFori.Items.Count > 0;
		}
	}
}
