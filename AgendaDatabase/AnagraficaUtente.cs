/*
 * Maps the AnagraficaUtente table to an object that loads query results into a DataSet and exposes
 * one row at a time through typed field objects. Each select method builds a SELECT string and
 * hands it to FillDataTable. FillDataTable refills the DataSet, moves the cursor to row 1 and
 * copies that row into the public fields; setting Row later copies a different row. Update and
 * Insert work the other way, building UPDATE or INSERT text from the current field values and
 * running it over Database.Connection, and Insert then reads the new key back into CodUtente. The
 * cursor, the DataSet and the field objects are shared state, so each new select replaces whatever
 * the fields held before.
 */
using static AgendaDatabase.DataTypes;
using System.Data.OleDb;
using System.Data;
using System;
using System.Windows.Forms;
using System.Text;

namespace AgendaDatabase
{
 /// <summary>
 /// One instance holds one result set at a time and is not bound to a single record: Update and
 /// Delete take the key as an argument instead of reading CodUtente.
 /// </summary>
 public class AnagraficaUtente
 {
  /// <summary>
  /// Used both in the SQL text and as the name of the DataTable inside _dataset, so RowCount and
  /// ValorizzaCampi find the table that the fill created under that name.
  /// </summary>
  private static String _tabellaDB = "AnagraficaUtente";
  /// <summary>
  /// Every query reads Database.Connection, so this must be set, through the constructor or
  /// directly, before any select, update, delete or insert.
  /// </summary>
  public Database Database;
  /// <summary>
  /// When greater than zero, the select methods add "TOP n" after SELECT; zero or a negative value
  /// means no limit. Insert, Update and Delete ignore it.
  /// </summary>
  public long Top;
  # region "variabili locali"
  /// <summary>
  /// 1-based cursor into the loaded rows; valid positions run from 1 to RowCount, and FillDataTable
  /// resets it to 1.
  /// </summary>
  private int _row;
  private DataSet _dataset = new DataSet("ds"+_tabellaDB);
  private FieldLong _codUtente = new FieldLong() { Field = "CodUtente", Value = 0 };
  /// <summary>
  /// Each Field string is written straight into the SQL and used to read the DataTable, so it must
  /// match the column name exactly, e.g. IndirizzoUfficio maps to Indirizzo_Ufficio.
  /// </summary>
  public FieldString Cognome = new FieldString() { Field = "Cognome", maxLength = 255 };
  public FieldString Nome = new FieldString() { Field = "Nome", maxLength = 100 };
  public FieldString Titolo = new FieldString() { Field = "Titolo", maxLength = 100 };
  public FieldDateTime DataNascita = new FieldDateTime() { Field = "DataNascita" };
  public FieldString LuogoNascita = new FieldString() { Field = "LuogoNascita", maxLength = 100 };
  public FieldString ProvinciaNascita = new FieldString() { Field = "ProvinciaNascita", maxLength = 50 };
  public FieldBit FlagPostale = new FieldBit() { Field = "FlagPostale" };
  public FieldString Indirizzo = new FieldString() { Field = "Indirizzo", maxLength = 100 };
  public FieldString Citta = new FieldString() { Field = "Citta", maxLength = 50 };
  public FieldString Provincia = new FieldString() { Field = "Provincia", maxLength = 50 };
  public FieldString Cap = new FieldString() { Field = "Cap", maxLength = 10 };
  public FieldString Sesso = new FieldString() { Field = "Sesso", maxLength = 1 };
  public FieldString Telefono = new FieldString() { Field = "Telefono", maxLength = 30 };
  public FieldString Fax = new FieldString() { Field = "Fax", maxLength = 30 };
  public FieldString Cellulare = new FieldString() { Field = "Cellulare", maxLength = 30 };
  public FieldString Email = new FieldString() { Field = "Email", maxLength = 100 };
  public FieldBit FlagPostaleUfficio = new FieldBit() { Field = "FlagPostale_Ufficio" };
  public FieldString IndirizzoUfficio = new FieldString() { Field = "Indirizzo_Ufficio", maxLength = 100 };
  public FieldString CittaUfficio = new FieldString() { Field = "Citta_Ufficio", maxLength = 50 };
  public FieldString CapUfficio = new FieldString() { Field = "Cap_Ufficio", maxLength = 10 };
  public FieldString ProvinciaUfficio = new FieldString() { Field = "Provincia_Ufficio", maxLength = 50 };
  public FieldString CodiceFiscale = new FieldString() { Field = "CodiceFiscale", maxLength = 20 };
  public FieldString PIva = new FieldString() { Field = "PIva", maxLength = 20 };
  public FieldLong CodStudio = new FieldLong() { Field = "CodStudio", };
  public FieldLong CodTipoUtente = new FieldLong() { Field = "CodTipoUtente", };
  public FieldString NaturaGiuridica = new FieldString() { Field = "NaturaGiuridica", maxLength = 3 };
  public FieldString CodImportPolisweb = new FieldString() { Field = "CodImportPolisweb", maxLength = 255 };
  public FieldDateTime DataImportPW = new FieldDateTime(){Field="DataImportPW"};
  public FieldDateTime OraImportPW = new FieldDateTime() { Field = "OraImportPW" };
  public FieldString NominativoPW = new FieldString() { Field = "NominativoPW", maxLength = 255 };
  /// <summary>
  /// From here on the column names differ from the member names (fattel prefix, different casing),
  /// e.g. FattElCodiceIdentificativo maps to fattelCodIdentificativo; the SQL uses the Field
  /// string, not the member name.
  /// </summary>
  public FieldString FattElCodiceIdentificativo = new FieldString() { Field = "fattelCodIdentificativo", maxLength = 7 };
  public FieldString FattElEmailPecFattura = new FieldString() { Field = "fattelEmailPECFattura", maxLength = 255 };
  public FieldString FattElCodiceUnivocoPA = new FieldString() { Field = "fattelCodiceUnivocoPA", maxLength = 18 };
  public FieldString FattElProvinciaUfficioRea = new FieldString() { Field = "fattelProvinciaUfficioRea", maxLength = 2 };
  public FieldString FattElNumeroIscrizioneRea = new FieldString() { Field = "fattelNumeroIscrizioneRea", maxLength = 20 };
  public FieldDouble FattElCapitaleSocialeRea = new FieldDouble() { Field = "fattelCapitaleSocialeRea" };
  public FieldString FattElTipoSocioRea = new FieldString() { Field = "fattelTipoSocioRea", maxLength = 2 };
  public FieldString FattElStatoLiquidazioneRea = new FieldString() { Field = "fattelStatoLiquidazioneRea", maxLength = 2 };
  public FieldBit FlagPubblicaAmministrazione = new FieldBit() { Field = "flagPubblicaAmministrazione" };
  #endregion "Fine variabili locali"

  /// <summary>
  /// Database may be left null and assigned later through the public field; nothing is queried
  /// here.
  /// </summary>
  public AnagraficaUtente(Database database = null)
  {
   this.Database = database;
  }

  /// <summary>
  /// posiziona o restituisce la posizione del puntatore dati sulla riga specificata
  /// </summary>
  public int Row
  {
   get
   {
    return _row;
   }
   set
   {
    // Only the lower bound is clamped: Row = 0 or Row = -5 both become 1. A value past RowCount is
    // not rejected here; EOF reports it. ValorizzaCampi then reloads all fields from the new
    // position.
    _row = value;
    _row = _row < 1 ? 1 : _row;
    ValorizzaCampi();
   }
  }
  /// <summary>
  /// restituisce il numero delle righe
  /// </summary>
  public int RowCount
  {
   get
   {
    // Needs a prior select, because the table named _tabellaDB exists in the DataSet only after
    // the first Fill.
    return _dataset.Tables[_tabellaDB].Rows.Count;
   }
  }

  # region "proprietà"
  /// <summary>
  /// campo CodUtente
  /// </summary>
  public FieldLong CodUtente
  {
   get { return _codUtente; }
   set { _codUtente = value; }
  }
  # endregion "fine proprietà"

  /// <summary>
  /// Fixed three-letter codes for NaturaGiuridica, whose maxLength of 3 fits them; compare with or
  /// assign these rather than literal strings.
  /// </summary>
  public string NaturaGiuridica_PersonaFisica
  {
   get { return "PFI"; }
  }

  public string NaturaGiuridica_Societa
  {
   get { return "SOC"; }
  }



  public void ClearFields()
  {
   // Resets each field to its type's empty value: 0 for numbers, "" for strings, false for flags,
   // and the parameterless Clear for dates.
   _codUtente.Clear(0);
   Cognome.Clear("");
   Nome.Clear("");
   Titolo.Clear("");
   DataNascita.Clear();
   LuogoNascita.Clear("");
   ProvinciaNascita.Clear("");
   FlagPostale.Clear(false);
   Indirizzo.Clear("");
   Citta.Clear("");
   Provincia.Clear("");
   Cap.Clear("");
   Sesso.Clear("");
   Telefono.Clear("");
   Fax.Clear("");
   Cellulare.Clear("");
   Email.Clear("");
   FlagPostaleUfficio.Clear(false);
   IndirizzoUfficio.Clear("");
   CittaUfficio.Clear("");
   CapUfficio.Clear("");
   ProvinciaUfficio.Clear("");
   CodiceFiscale.Clear("");
   PIva.Clear("");
   CodStudio.Clear(0);
   CodTipoUtente.Clear(0);
   NaturaGiuridica.Clear("");
   CodImportPolisweb.Clear("");
   DataImportPW.Clear();
   OraImportPW.Clear();
   NominativoPW.Clear("");
   FattElCodiceIdentificativo.Clear("");
   FattElEmailPecFattura.Clear("");
   FattElCodiceUnivocoPA.Clear("");
   FattElProvinciaUfficioRea.Clear("");
   FattElNumeroIscrizioneRea.Clear("");
   FattElCapitaleSocialeRea.Clear(0);
   FattElTipoSocioRea.Clear("");
   FattElStatoLiquidazioneRea.Clear("");
   FlagPubblicaAmministrazione.Clear(false);
  }

  /// <summary>
  /// restituisce true se row oltre il nr records
  /// </summary>
  public bool EOF()
  {
   // Rows run from 1 to RowCount, so EOF turns true once the cursor passes the last row. For an
   // empty result RowCount is 0 and the cursor is 1, so EOF is true straight after the select. A
   // typical loop sets Row = 1, then reads and increments Row while !EOF.
   if (_row > RowCount)
    return true;
   return false;
  }

  /// <summary>
  /// assegna i campi alla posizione row
  /// </summary>
  private void ValorizzaCampi()
  {
   // Gives every field a known starting value before the row at _row is read into it.
   ClearFields();
   // Each read passes the field in and assigns back the field returned, so the public members hold
   // whatever object ReadDataTableValue returns. After moving the cursor, reread the member rather
   // than keeping an older reference.
   _codUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, _codUtente);
   Cognome = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cognome);
   Nome = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Nome);
   Titolo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Titolo);
   DataNascita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataNascita);
   LuogoNascita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, LuogoNascita);
   ProvinciaNascita = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ProvinciaNascita);
   FlagPostale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagPostale);
   Indirizzo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Indirizzo);
   Citta = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Citta);
   Provincia = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Provincia);
   Cap = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cap);
   Sesso = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Sesso);
   Telefono = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Telefono);
   Fax = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Fax);
   Cellulare = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Cellulare);
   Email = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, Email);
   FlagPostaleUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagPostaleUfficio);
   IndirizzoUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, IndirizzoUfficio);
   CittaUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CittaUfficio);
   CapUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CapUfficio);
   ProvinciaUfficio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, ProvinciaUfficio);
   CodiceFiscale = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodiceFiscale);
   PIva = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, PIva);
   CodStudio = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodStudio);
   CodTipoUtente = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodTipoUtente);
   NaturaGiuridica = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NaturaGiuridica);
   CodImportPolisweb = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, CodImportPolisweb);
   DataImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, DataImportPW);
   OraImportPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, OraImportPW);
   NominativoPW = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, NominativoPW);
   FattElCodiceIdentificativo = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCodiceIdentificativo);
   FattElCodiceUnivocoPA = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCodiceUnivocoPA);
   FattElEmailPecFattura = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElEmailPecFattura);
   FattElProvinciaUfficioRea = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElProvinciaUfficioRea);
   FattElNumeroIscrizioneRea = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElNumeroIscrizioneRea);
   FattElCapitaleSocialeRea = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElCapitaleSocialeRea);
   FattElTipoSocioRea = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElTipoSocioRea);
   FattElStatoLiquidazioneRea = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FattElStatoLiquidazioneRea);
   FlagPubblicaAmministrazione = Libreria.ReadDataTableValue(_dataset.Tables[_tabellaDB], _row, FlagPubblicaAmministrazione);
  }

  private void FillDataTable(string sql)
  {
   // When the connection is closed, Fill opens and closes it by itself; ExecuteNonQuery in Update,
   // Delete and Insert does not do this.
   OleDbDataAdapter da = new OleDbDataAdapter(sql, Database.Connection);
   _row = 1;
   // Clear empties the rows of every table in the DataSet but keeps the tables, so the new Fill
   // does not append to the previous result.
   _dataset.Clear();
   da.Fill(_dataset, _tabellaDB);
   // Needed for an empty result: ValorizzaCampi is skipped then, and without this the fields would
   // still hold the previous select's row.
   ClearFields();
   if (_dataset.Tables[_tabellaDB].Rows.Count > 0)
   {
    // With rows present this loads row 1, matching the _row set above.
    ValorizzaCampi();
   }
  }

  public void SelectWhere(string fields, string where, string orderby)
  {
   // fields, where and orderby go into the SQL as given; only emptiness is checked, and a null
   // argument throws at Trim. Example: fields "", where "Cognome = 'X'", orderby "Nome", Top 10
   // gives SELECT TOP 10, *, FROM AnagraficaUtente, WHERE Cognome = 'X', ORDER BY Nome, one part
   // per line.
   if (fields.Trim().Length == 0) fields = "*";
   if (where.Trim().Length > 0) where = " WHERE " + where;
   if (orderby.Trim().Length > 0) orderby = " ORDER BY " + orderby;
   StringBuilder s = new StringBuilder("SELECT ");
   // The line breaks from AppendLine separate the clauses, so each piece ends up on its own line.
   if (Top > 0)
    s.AppendLine("TOP " + Top);
   s.AppendLine(fields);
   s.AppendLine(" FROM " + _tabellaDB);
   // An empty where or orderby still appends a blank line, which does not change the query.
   s.AppendLine(where);
   s.AppendLine(orderby);
   FillDataTable(s.ToString());
  }

  public void Select(string fields, long codUtente)
  {
   if (fields.Trim().Length == 0) fields = "*";
   StringBuilder s = new StringBuilder("SELECT ");
   if (Top > 0)
    s.AppendLine("TOP " + Top);
   s.AppendLine(fields);
   s.AppendLine(" FROM " + _tabellaDB);
   s.AppendLine(" WHERE ");
   s.AppendLine(" ( ");
   // Matches the key passed in, not the current CodUtente value; a long is written as a bare
   // number, so it needs no quoting.
   s.AppendLine(_codUtente.Field + " = " + codUtente);
   s.AppendLine(" ) ");
   FillDataTable(s.ToString());
  }
  public void SelectAvvocatiStudio(string fields)
  {
   if (fields.Trim().Length == 0) fields = "*";
   string sql = "SELECT ";
   // This uses plain concatenation instead of AppendLine, so the trailing space after TOP n and
   // the spaces around each keyword are what keep the tokens apart.
   if (Top > 0)
    sql = sql + "TOP " + Top + " ";
   sql = sql + fields;
   sql = sql + " FROM " + _tabellaDB;
   sql = sql + " WHERE ";
   sql = sql + " ( ";
   // The filter is fixed to CodTipoUtente equal to 3; the fields argument only chooses the
   // columns.
   sql = sql + CodTipoUtente.Field + " = " + 3; //tipo utente avvocati di studio
   sql = sql + " ) ";
   FillDataTable(sql.ToString());
  }
  public void SelectByNominativoPolisweb(string fields, string nominativoPolisweb)
  {
   if (fields.Trim().Length == 0) fields = "*";
   string sql = "SELECT ";
   if (Top > 0)
    sql = sql + "TOP " + Top + " ";
   sql = sql + fields;
   sql = sql + " FROM " + _tabellaDB;
   sql = sql + " WHERE ";
   sql = sql + " ( ";
   // GetSqlString(true) turns the name into the literal compared with NominativoPW; it enters the
   // query as text, not as a parameter.
   sql = sql + NominativoPW.Field + " = " + nominativoPolisweb.GetSqlString(true);
   sql = sql + " ) ";
   FillDataTable(sql.ToString());
  }

  private string GetStringaUpdate()
  {
   // virgola is passed by reference through every call, so each GetSqlUpdate sees, and may change,
   // the separator left by the previous one; that is how a single comma-separated SET list is
   // built across all fields. CodUtente is absent, so an update never changes the key.
   StringBuilder sb1 = new StringBuilder("");
   String virgola = "";
   sb1.AppendLine(Cognome.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Nome.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Titolo.GetSqlUpdate(ref virgola));
   sb1.AppendLine(DataNascita.GetSqlUpdate(ref virgola));
   sb1.AppendLine(LuogoNascita.GetSqlUpdate(ref virgola));
   sb1.AppendLine(ProvinciaNascita.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FlagPostale.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Indirizzo.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Citta.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Provincia.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Cap.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Sesso.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Telefono.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Fax.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Cellulare.GetSqlUpdate(ref virgola));
   sb1.AppendLine(Email.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FlagPostaleUfficio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(IndirizzoUfficio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CittaUfficio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CapUfficio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(ProvinciaUfficio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CodiceFiscale.GetSqlUpdate(ref virgola));
   sb1.AppendLine(PIva.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CodStudio.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CodTipoUtente.GetSqlUpdate(ref virgola));
   sb1.AppendLine(NaturaGiuridica.GetSqlUpdate(ref virgola));
   sb1.AppendLine(CodImportPolisweb.GetSqlUpdate(ref virgola));
   sb1.AppendLine(DataImportPW.GetSqlUpdate(ref virgola));
   sb1.AppendLine(OraImportPW.GetSqlUpdate(ref virgola));
   sb1.AppendLine(NominativoPW.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElCodiceIdentificativo.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElCodiceUnivocoPA.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElEmailPecFattura.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElProvinciaUfficioRea.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElNumeroIscrizioneRea.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElCapitaleSocialeRea.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElTipoSocioRea.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FattElStatoLiquidazioneRea.GetSqlUpdate(ref virgola));
   sb1.AppendLine(FlagPubblicaAmministrazione.GetSqlUpdate(ref virgola));
   return sb1.ToString();
  }
  public void Update(long codutente)
  {
   string update = "";
   String sql = "";
   update = GetStringaUpdate();
   // AppendLine adds a line break even for an empty piece, so the text is never truly empty; Trim
   // is what detects that no field produced a SET item.
   if (update.Trim().Length == 0) return; //non ci sono variabili da aggiornare, esco
   sql = " UPDATE " + _tabellaDB + System.Environment.NewLine;
   sql = sql + " SET " + update + System.Environment.NewLine;
   sql = sql + " WHERE " + System.Environment.NewLine;
   sql = sql + "(";
   // The row is chosen by the codutente argument, not by the CodUtente field, so the loaded values
   // are written to whatever key the caller passes.
   sql = sql + _codUtente.Field + " = " + codutente;
   sql = sql + ")";
   // ExecuteNonQuery needs Database.Connection to be open already; unlike Fill, it throws
   // InvalidOperationException on a closed connection.
   using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
   {
    cmd.ExecuteNonQuery();
   }
  }

  public void Delete(long codutente)
  {
   String sql = "";
   sql = " DELETE FROM " + _tabellaDB + System.Environment.NewLine;
   sql = sql + " WHERE " + System.Environment.NewLine;
   // Removes every row whose CodUtente equals the argument. A key with no match deletes nothing
   // and raises no error, because the affected-row count is not checked.
   sql = sql + _codUtente.Field + " = " + codutente;
   using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
   {
    cmd.ExecuteNonQuery();
   }
  }


  public void Insert()
  {
   // The column list and the VALUES list must keep the same order and count: 39 each, every field
   // except CodUtente, whose value the database assigns. A new field has to be added to both
   // lists, and to ClearFields, ValorizzaCampi and GetStringaUpdate as well.
   String sql = "";
   sql = sql + "INSERT INTO " + _tabellaDB + System.Environment.NewLine;
   sql = sql + " ( " + System.Environment.NewLine;
   sql = sql + Cognome.Field + "," + System.Environment.NewLine;
   sql = sql + Nome.Field + "," + System.Environment.NewLine;
   sql = sql + Titolo.Field + "," + System.Environment.NewLine;
   sql = sql + DataNascita.Field + "," + System.Environment.NewLine;
   sql = sql + LuogoNascita.Field + "," + System.Environment.NewLine;
   sql = sql + ProvinciaNascita.Field + "," + System.Environment.NewLine;
   sql = sql + FlagPostale.Field + "," + System.Environment.NewLine;
   sql = sql + Indirizzo.Field + "," + System.Environment.NewLine;
   sql = sql + Citta.Field + "," + System.Environment.NewLine;
   sql = sql + Provincia.Field + "," + System.Environment.NewLine;
   sql = sql + Cap.Field + "," + System.Environment.NewLine;
   sql = sql + Sesso.Field + "," + System.Environment.NewLine;
   sql = sql + Telefono.Field + "," + System.Environment.NewLine;
   sql = sql + Fax.Field + "," + System.Environment.NewLine;
   sql = sql + Cellulare.Field + "," + System.Environment.NewLine;
   sql = sql + Email.Field + "," + System.Environment.NewLine;
   sql = sql + FlagPostaleUfficio.Field + "," + System.Environment.NewLine;
   sql = sql + IndirizzoUfficio.Field + "," + System.Environment.NewLine;
   sql = sql + CittaUfficio.Field + "," + System.Environment.NewLine;
   sql = sql + CapUfficio.Field + "," + System.Environment.NewLine;
   sql = sql + ProvinciaUfficio.Field + "," + System.Environment.NewLine;
   sql = sql + CodiceFiscale.Field + "," + System.Environment.NewLine;
   sql = sql + PIva.Field + "," + System.Environment.NewLine;
   sql = sql + CodStudio.Field + "," + System.Environment.NewLine;
   sql = sql + CodTipoUtente.Field + "," + System.Environment.NewLine;
   sql = sql + NaturaGiuridica.Field + "," + System.Environment.NewLine;
   sql = sql + CodImportPolisweb.Field + "," + System.Environment.NewLine;
   sql = sql + DataImportPW.Field + "," + System.Environment.NewLine;
   sql = sql + OraImportPW.Field + "," + System.Environment.NewLine;
   sql = sql + NominativoPW.Field + "," + System.Environment.NewLine;
   sql = sql + FattElCodiceIdentificativo.Field + "," + System.Environment.NewLine;
   sql = sql + FattElCodiceUnivocoPA.Field + "," + System.Environment.NewLine;
   sql = sql + FattElEmailPecFattura.Field + "," + System.Environment.NewLine;
   sql = sql + FattElProvinciaUfficioRea.Field + "," + System.Environment.NewLine;
   sql = sql + FattElNumeroIscrizioneRea.Field + "," + System.Environment.NewLine;
   sql = sql + FattElCapitaleSocialeRea.Field + "," + System.Environment.NewLine;
   sql = sql + FattElTipoSocioRea.Field + "," + System.Environment.NewLine;
   sql = sql + FattElStatoLiquidazioneRea.Field + "," + System.Environment.NewLine;
   // The last column, like the last value below, has no trailing comma, which closes the list.
   sql = sql + FlagPubblicaAmministrazione.Field + System.Environment.NewLine;
   sql = sql + " ) " + System.Environment.NewLine;
   sql = sql + " VALUES " + System.Environment.NewLine;
   sql = sql + " ( " + System.Environment.NewLine;
   sql = sql + Cognome.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Nome.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Titolo.ValueSql + "," + System.Environment.NewLine;
   sql = sql + DataNascita.ValueSql + "," + System.Environment.NewLine;
   sql = sql + LuogoNascita.ValueSql + "," + System.Environment.NewLine;
   sql = sql + ProvinciaNascita.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FlagPostale.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Indirizzo.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Citta.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Provincia.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Cap.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Sesso.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Telefono.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Fax.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Cellulare.ValueSql + "," + System.Environment.NewLine;
   sql = sql + Email.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FlagPostaleUfficio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + IndirizzoUfficio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CittaUfficio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CapUfficio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + ProvinciaUfficio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CodiceFiscale.ValueSql + "," + System.Environment.NewLine;
   sql = sql + PIva.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CodStudio.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CodTipoUtente.ValueSql + "," + System.Environment.NewLine;
   sql = sql + NaturaGiuridica.ValueSql + "," + System.Environment.NewLine;
   sql = sql + CodImportPolisweb.ValueSql + "," + System.Environment.NewLine;
   sql = sql + DataImportPW.ValueSql + "," + System.Environment.NewLine;
   sql = sql + OraImportPW.ValueSql + "," + System.Environment.NewLine;
   sql = sql + NominativoPW.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElCodiceIdentificativo.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElCodiceUnivocoPA.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElEmailPecFattura.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElProvinciaUfficioRea.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElNumeroIscrizioneRea.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElCapitaleSocialeRea.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElTipoSocioRea.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FattElStatoLiquidazioneRea.ValueSql + "," + System.Environment.NewLine;
   sql = sql + FlagPubblicaAmministrazione.ValueSql + System.Environment.NewLine;
   sql = sql + " ); " + System.Environment.NewLine;
   using (OleDbCommand cmd = new OleDbCommand(sql, Database.Connection))
   {
    cmd.ExecuteNonQuery();
    // Reusing the same command keeps the identity query on the same connection as the INSERT;
    // @@Identity reports the last identity value created on that connection.
    cmd.CommandText = "SELECT @@Identity";
    // The (int) unboxing requires ExecuteScalar to return an Int32. The new key lands in the key
    // field, while the other fields keep the inserted values, so the object now describes the new
    // row.
    _codUtente.Value=(int)cmd.ExecuteScalar();
   }
  }

 }
}
