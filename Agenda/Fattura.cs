using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Utilities;
using System.Data.OleDb;
using AgendaDatabase;

namespace Agenda
{
    /// <summary>
    /// Holds the columns of one FattureParcelle row plus the joined names and the loaded payments.
    /// Instances are built only from a DataRow, and writes do not change the instance's fields,
    /// except AggiornaSettingsFatturazioneSeSonoCambiati, which updates IdSettingsFatturazione. To
    /// see a saved change, read the document again.
    /// </summary>
    public class Fattura
    {
        /// <summary>
        /// Display texts returned by ArchiviataToString, Archiviata_SI for true and Archiviata_NO
        /// for false.
        /// </summary>
        public const string Archiviata_SI = "Stampata";
        public const string Archiviata_NO = "Modificabile";
        public const string FlagSpesa_SI = "Spesa";
        public const string FlagSpesa_NO = "Compenso";
        /// <summary>
        /// StatusPagamento takes this text when nothing is left to pay but something has been paid.
        /// </summary>
        public const string PAGATA_INTERAMENTE = "Pagata interamente";
        /// <summary>
        /// The constructor puts this name into NominativoIntestatario when the row has neither a
        /// holder code nor a joined holder name.
        /// </summary>
        public const string NominativoIntestatario_StudioLegale = "Studio Legale";

        /////////////////////////////// DATI SU DB ///////////////////////////////
        public long ID;
        /// <summary>
        /// Stored as a short in the Tipologia column. It selects the numbering group, decides
        /// whether payments are summed or the total counts as paid, and limits which documents can
        /// be converted into an invoice.
        /// </summary>
        public Tipologia Tipo;

        /// <summary>
        /// 0 when the row has no practice. InsertIntoDatabase writes 0 back as NULL, so 0 here and
        /// NULL in the table mean the same thing in both directions.
        /// </summary>
        public long CodPratica;
        /// <summary>
        /// Comes from the joined Pratica row, so it is empty text when the document has no practice
        /// or the practice row is not found.
        /// </summary>
        public string RiferimentoInternoPratica;

        /// <summary>
        /// Free text. Only its leading digits take part in numbering, so "12bis" counts as 12 and
        /// "A12" is ignored by the numbering checks.
        /// </summary>
        public string Numero;

        /// <summary>
        /// Stored without the time of day. Its year selects the numbering sequence the document
        /// belongs to.
        /// </summary>
        public DateTime Data;
        public long IdSettingsFatturazione;
        public DateTime DataCreazione;
        /// <summary>
        /// Set to now by the settings, header and text updates. The type, state, archive and amount
        /// updates leave it unchanged.
        /// </summary>
        public DateTime DataUltimaModifica;
        /// <summary>
        /// Display options saved with the document. New documents get MostraAcconti and
        /// MostraTestata set to true from GetValoriDefaultFattura, while OpzioniMostraDettagli is
        /// not in the INSERT column list.
        /// </summary>
        public bool OpzioniMostraAcconti;
        public bool OpzioniMostraTestata;
        public bool OpzioniMostraDettagli;
        public bool OpzioniUsaIndirizzoStudio;

        /// <summary>
        /// Null means no holder. Numbering treats null like the studio's own holder code (see
        /// EsisteFattura), and GetFatture always lets rows with a NULL holder through its
        /// visibility filter.
        /// </summary>
        public long? CodIntestatario;
        /// <summary>
        /// Built by the GetFatture query as the joined user's surname plus name, not stored in
        /// FattureParcelle itself.
        /// </summary>
        public string NominativoIntestatario;
        /// <summary>
        /// Always has a value, and it is the key used by the Cliente deposit lookups.
        /// </summary>
        public long CodDestinatario;
        public string NominativoDestinatario;

        /// <summary>
        /// UpdateStatoIntoDatabase sets it from the state number, and it becomes true on a source
        /// document when that document is converted into an invoice.
        /// </summary>
        public bool Archiviata;
        /// <summary>
        /// The amounts overload of UpdateIntoDatabase empties it whenever it saves a null total.
        /// </summary>
        public string Testo;

        /// <summary>
        /// Null until the amounts are computed. Zero amounts are also stored as NULL, so a value
        /// read back as null may stand for zero.
        /// </summary>
        public double? TotaleImporto;
        public double? ImportoCassaAvvocati;
        public double? ImportoIVA;
        public double? ImportoImponibile;
        public double? ImportoSpeseEsenti;
        public double? ImportoRitenutaAcconto;
        /// <summary>
        /// A nullable whole number, copied unchanged to an invoice generated from this document.
        /// </summary>
        public long? SpeseGenerali;

        /// <summary>
        /// Set on a proforma or deposit note once it has been turned into an invoice. With it set,
        /// GetImportoAncoraDaPagareToString shows no due amount. DeleteFromDatabase clears it on
        /// other rows when the invoice it points at is deleted.
        /// </summary>
        public long? IdFatturaCorrispondente;
        /// <summary>
        /// On an invoice created by GeneraFatturaCorrispondenteAndArchivia, this holds the ID of
        /// the source document.
        /// </summary>
        public long? IdProformaOriginaria;
        /// <summary>
        /// Number/year text of the linked invoice, built from two subquery columns of GetFatture.
        /// It is empty when there is no link.
        /// </summary>
        public string FatturaCorrispondente;

        /// <summary>
        /// Null when MarcaDaBollo_Pagata is false, so a non-null value means a paid stamp.
        /// </summary>
        public MarcaDaBollo MarcaBollo;

        /// <summary>
        /// Read from the columns with the fattel prefix, and written back to the same columns.
        /// </summary>
        public string RifAmministrazione;
        public string Causale;

        public FattureParcelle.StatiFattura Stato;

        /// <summary>
        /// The constructor does not read it. CaricaPagamenti fills it, and GetImportoPagato sums it
        /// for non-deposit types, so it must be loaded before any amount due is computed.
        /// </summary>
        public List<Pagamento> PagamentiRicevuti;
        /// <summary>
        /// Text computed from the payments by CaricaPagamenti: an amount still due,
        /// PAGATA_INTERAMENTE, or empty.
        /// </summary>
        public string StatusPagamento;





        /// FINE CAMPI ///
        /// <summary>
        /// Questa funzione deve stare all'interno della Classe Fattura (come lo sta la Classe Acconto) perchè in caso di modifiche agli enumeratori, se questa funzione fosse in un'altra Classe
        /// si creerebbe l'impossibilità di compilare una specifica sezione del programma.
        /// All'interno della Classe sarà sufficiente andare a modificare questa funzione nella Classe senza dovere andare a rompere altre Classi siccome sarà sempre presente in entrambe le versioni
        /// </summary>
        public static bool MarcaDaBolloInseribile(Tipologia TipoFattura)
        {
			// The case labels give true for Fattura, FatturaDiAcconto and ParcellaDiAcconto, and
			// the final comparison adds NotaDiCredito. Every other type, such as FatturaProforma
			// or RicevutaDiAcconto, gets false.
			switch (TipoFattura)
			{
				case Tipologia.Fattura:
				case Tipologia.FatturaDiAcconto:
				case Tipologia.ParcellaDiAcconto:
					return true;
			}

            return TipoFattura == Tipologia.NotaDiCredito;
		}

		/// <summary>
		/// Questa funzione deve stare all'interno della Classe Fattura (come lo sta la Classe Acconto) perchè in caso di modifiche agli enumeratori, se questa funzione fosse in un'altra Classe
		/// si creerebbe l'impossibilità di compilare una specifica sezione del programma.
		/// All'interno della Classe sarà sufficiente andare a modificare questa funzione nella Classe senza dovere andare a rompere altre Classi siccome sarà sempre presente in entrambe le versioni
		/// </summary>
		public string TipologiaToString()
        {
            return TipologiaToString(this.Tipo);
        }
        public static string TipologiaToString(Tipologia Tipo)
        {
            //Qui vado a fare il parsing della stringa. Per ritornare la stringa devo usare la GetDescription e l'oggetto di Tipo Array per poterla ottenere
            //Ciclo tra tutti gli enumeratori e se ne trovo la corrispondenza, ritorno la descrizione
            foreach (Tipologia t in Enum.GetValues(typeof(Tipologia)))
            {
                if (t == Tipo)
                    return Utilita.GetDescription(Tipo);
            }

            return "";
        }
        /// <summary>
        /// Maps the stored boolean to one of the two display constants above.
        /// </summary>
        public static string ArchiviataToString(bool Archiviata)
        {
            if (!Archiviata)
                return Archiviata_NO;

            return Archiviata_SI;
        }
        /// <summary>
        /// Example: Numero " 12 " gives "12/" followed by the year. A blank Numero gives "..."
        /// followed by the slash and the year. Numero must not be null, because it is trimmed
        /// first.
        /// </summary>
        public static string FormattaNumeroAnnoFattura(string Numero, int Anno)
        {
            Numero = Numero.Trim();

            return (string.IsNullOrWhiteSpace(Numero) ? "..." : Numero) + "/" + Anno.ToString();
        }

        /// <summary>
        /// Expects a row shaped like the GetFatture query. Besides the FattureParcelle columns, it
        /// reads RifInterno, NominativoDestinatario, NominativoIntestatario,
        /// NumeroFatturaCorrispondente and AnnoFatturaCorrispondente, which only that query
        /// supplies. Columns converted with Convert.ToBoolean, Convert.ToDateTime or the
        /// non-nullable Convert.ToInt64 calls must not be NULL.
        /// </summary>
        public Fattura(DataRow RecordDb)
        {
            ID = Convert.ToInt64(RecordDb["ID"]);
            Tipo = (Tipologia)Convert.ToInt16(RecordDb["Tipologia"]);

            // A NULL practice becomes 0 rather than a nullable value, matching how
            // InsertIntoDatabase treats 0.
            if (RecordDb["CodPratica"] == DBNull.Value)
                this.CodPratica = 0;
            else
                this.CodPratica = Convert.ToInt64(RecordDb["CodPratica"]);

            this.RiferimentoInternoPratica = RecordDb["RifInterno"].ToString();

            this.Numero = RecordDb["Numero"].ToString();

            this.Data = Convert.ToDateTime(RecordDb["Data"]);
            this.IdSettingsFatturazione = Convert.ToInt64(RecordDb["IdSettingsFatturazione"]);
            this.DataCreazione = Convert.ToDateTime(RecordDb["DataCreazione"]);
            this.DataUltimaModifica = Convert.ToDateTime(RecordDb["DataUltimaModifica"]);
            this.OpzioniMostraAcconti = Convert.ToBoolean(RecordDb["OpzioniMostraAcconti"]);
            this.OpzioniMostraTestata = Convert.ToBoolean(RecordDb["OpzioniMostraTestata"]);
            this.OpzioniMostraDettagli = Convert.ToBoolean(RecordDb["OpzioniMostraDettagli"]);
            this.OpzioniUsaIndirizzoStudio = Convert.ToBoolean(RecordDb["OpzioniUsaIndirizzoStudio"]);

            this.CodIntestatario = RecordDb["CodIntestatario"] == DBNull.Value ? null : (long?)Convert.ToInt64(RecordDb["CodIntestatario"]);
            this.CodDestinatario = Convert.ToInt64(RecordDb["CodDestinatario"]);
            this.NominativoDestinatario = RecordDb["NominativoDestinatario"].ToString();
            this.NominativoIntestatario = RecordDb["NominativoIntestatario"].ToString();
            
            if (string.IsNullOrWhiteSpace(this.NominativoIntestatario) && !this.CodIntestatario.HasValue) //Se il nominativo è vuoto e non c'è un codice intestatario, allora metto il nominativo di default
                this.NominativoIntestatario = NominativoIntestatario_StudioLegale;

            this.Archiviata = Convert.ToBoolean(RecordDb["Archiviata"]);
            this.Testo = RecordDb["Testo"].ToString();

            this.IdFatturaCorrispondente = RecordDb["IdFatturaCorrispondente"] == DBNull.Value ? null : (long?)Convert.ToInt64(RecordDb["IdFatturaCorrispondente"]);
            this.IdProformaOriginaria = RecordDb["IdProformaOriginaria"] == DBNull.Value ? null : (long?)Convert.ToInt64(RecordDb["IdProformaOriginaria"]);

            // Both subquery columns must be present before formatting. Example: number "7" and
            // year Y give "7/Y"; otherwise the text stays empty.
            if (RecordDb["NumeroFatturaCorrispondente"] != DBNull.Value && RecordDb["AnnoFatturaCorrispondente"] != DBNull.Value)
                this.FatturaCorrispondente = Fattura.FormattaNumeroAnnoFattura(RecordDb["NumeroFatturaCorrispondente"].ToString(), Convert.ToInt16(RecordDb["AnnoFatturaCorrispondente"]));
            else
                this.FatturaCorrispondente = "";

            this.TotaleImporto = DbUtils.GetDoubleOrNullFromDb(RecordDb["TotaleImporto"]);
            this.ImportoCassaAvvocati = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoCassaAvvocati"]);
            this.ImportoIVA = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoIVA"]);
            this.ImportoImponibile = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoImponibile"]);
            this.ImportoSpeseEsenti = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoSpeseEsenti"]);
            this.ImportoRitenutaAcconto = DbUtils.GetDoubleOrNullFromDb(RecordDb["ImportoRitenutaAcconto"]);

            // Returns null unless the row marks the stamp as paid.
            this.MarcaBollo = MarcaDaBollo.GetFromDb(RecordDb);

            this.SpeseGenerali = RecordDb["SpeseGenerali"] == DBNull.Value ? null : (long?)Convert.ToInt64(RecordDb["SpeseGenerali"]);

            this.RifAmministrazione = RecordDb["fattelRifAmministrazione"].ToString();
            this.Causale = RecordDb["fattelCausale"].ToString();
            // Read as an int, while Tipologia is read as a short.
            this.Stato = (FattureParcelle.StatiFattura)Convert.ToInt32(RecordDb["Stato"]);
        }

		public List<VoceFattura> GetVociFattura()
        {
            return GetVociFattura(this.ID);
        }
        /// <summary>
        /// Loads the items with two queries, whatever their count. One query gets the item rows,
        /// and one batch lookup gets the tariff entries they point to, which are matched back by
        /// IDCompensoPratica. Items without IdCompensoPratica, or whose entry is not returned, keep
        /// CompensoCorrispondente null. IdVoceFatturaDaCercare narrows the result to one item,
        /// which GetCompenso relies on.
        /// </summary>
        public static List<VoceFattura> GetVociFattura(long IdFattura, long? IdVoceFatturaDaCercare = null)
        {
            string Query = "SELECT * FROM FattureParcelle_Compensi WHERE IdFatturaParcella = " + IdFattura.ToString();
            if (IdVoceFatturaDaCercare != null)
                Query += " AND ID = " + IdVoceFatturaDaCercare.Value.ToString();

            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<VoceFattura> VociDiSpesa = new List<VoceFattura>(DT.Rows.Count);
            List<long> IdVociCompenso = new List<long>();
            foreach (DataRow RecordDb in DT.Rows)
            {
                VoceFattura Vdf = new VoceFattura(RecordDb);
                VociDiSpesa.Add(Vdf);

                if (Vdf.IdCompensoPratica.HasValue)
                    IdVociCompenso.Add(Vdf.IdCompensoPratica.Value);
            }

            // Called even when no item has a tariff link, in which case it receives an empty list.
            List<VoceCompenso> ElencoVociCompensoPerEstrarreNomi = VoceCompenso.GetVociTariffarioByID(IdVociCompenso);
            foreach (VoceFattura Voce in VociDiSpesa.Where(Voc => Voc.IdCompensoPratica != null))
                Voce.CompensoCorrispondente = ElencoVociCompensoPerEstrarreNomi.FirstOrDefault(Comp => Comp.IDCompensoPratica == Voce.IdCompensoPratica.Value);


            return VociDiSpesa;
        }

        public List<VoceFatturaCliente> GetVociFatturaCliente()
        {
            return GetVociFatturaCliente(this.ID);
        }
        /// <summary>
        /// Same two-step load as GetVociFattura, over FattureParcelle_CompensiCliente, with entries
        /// matched by IDCompensoCliente.
        /// </summary>
        public static List<VoceFatturaCliente> GetVociFatturaCliente(long IdFattura, long? IdVoceFatturaDaCercare = null)
        {
            string Query = "SELECT * FROM FattureParcelle_CompensiCliente WHERE IdFatturaParcella = " + IdFattura.ToString();
            if (IdVoceFatturaDaCercare != null)
                Query += " AND ID = " + IdVoceFatturaDaCercare.Value.ToString();

            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<VoceFatturaCliente> VociDiSpesa = new List<VoceFatturaCliente>(DT.Rows.Count);
            List<long> IdVociCompenso = new List<long>();
            foreach (DataRow RecordDb in DT.Rows)
            {
                VoceFatturaCliente Vdf = new VoceFatturaCliente(RecordDb);
                VociDiSpesa.Add(Vdf);

                if (Vdf.IdCompensoCliente.HasValue)
                    IdVociCompenso.Add(Vdf.IdCompensoCliente.Value);
            }

            List<VoceCompensoCliente> ElencoVociCompensoPerEstrarreNomi = VoceCompensoCliente.GetVociTariffarioByID(IdVociCompenso);
            foreach (VoceFatturaCliente Voce in VociDiSpesa.Where(Voc => Voc.IdCompensoCliente != null))
                Voce.CompensoCorrispondente = ElencoVociCompensoPerEstrarreNomi.FirstOrDefault(Comp => Comp.IDCompensoCliente == Voce.IdCompensoCliente.Value);


            return VociDiSpesa;
        }

        /// <summary>
        /// Null when that item ID does not belong to the given invoice.
        /// </summary>
        public static VoceFattura GetCompenso(long IdFattura, long IdVoceFattura)
        {
            return GetVociFattura(IdFattura, IdVoceFattura).FirstOrDefault();
        }

        public Acconto GetAcconto()
        {
			// Only the three deposit types have a deposit record of their own. Any other type
			// returns null without querying. The lookup is keyed by practice and document ID.
			if (Tipo != Tipologia.FatturaDiAcconto && Tipo != Tipologia.ParcellaDiAcconto && Tipo != Tipologia.RicevutaDiAcconto)
            return null;

			return Acconto.GetByIdFatturaOrRicevutaAcconto(CodPratica, ID);
        }

        public AccontoCliente GetAccontoCliente()
        {
			// Same type filter as GetAcconto, but the client-side deposit is keyed by
			// CodDestinatario instead of CodPratica.
			if (Tipo != Tipologia.FatturaDiAcconto && Tipo != Tipologia.ParcellaDiAcconto && Tipo != Tipologia.RicevutaDiAcconto)
				return null;

			return AccontoCliente.GetByIdFatturaOrRicevutaAcconto(CodDestinatario, ID);
		}

        public List<Acconto> GetAccontiInDetrazione()
        {
            // Returns the deposits deducted in this document, passing
            // FlagConteggioSeparato.Entrambi for the counting flag.
            return Acconto.GetByIdFatturaDetrazione(CodPratica, ID, Acconto.FlagConteggioSeparato.Entrambi);
        }

        public List<AccontoCliente> GetAccontiInDetrazioneCliente()
        {
            // Client-side counterpart, keyed by CodDestinatario.
            return AccontoCliente.GetByIdFatturaDetrazione(CodDestinatario, ID, AccontoCliente.FlagConteggioSeparato.Entrambi);
        }

        public SettingsTariffazione GetSettingsTariffazione()
        {
            return SettingsTariffazione.GetSettingsFatturazione(IdSettingsFatturazione);
        }





        //DELETE
        public bool DeleteFromDatabase()
        {
            // Runs one batch in this order. First, links from other documents to this one are
            // cleared. Then this document's deduction rows, items and payments are deleted,
            // followed by Acconto's orphan-cleanup queries. The document row is deleted last, so
            // nothing is left pointing at a removed ID. The result is whatever EseguiQueryMultiple
            // reports.
            long IDLoc = ID;

            List<string> Queries = new List<string>();
            Queries.Add("UPDATE FattureParcelle SET IdFatturaCorrispondente = NULL WHERE IdFatturaCorrispondente = " + IDLoc.ToString()); //Elimino collegamenti con questa fattura
            Queries.Add("DELETE FROM FattureParcelle_DetrazioneAcconti WHERE IdFatturaParcella = " + IDLoc.ToString());
            Queries.Add("DELETE FROM FattureParcelle_Compensi WHERE IdFatturaParcella = " + IDLoc.ToString());
            Queries.Add(Pagamento.GetQueryEliminazionePagamenti(IDLoc));
            Queries.AddRange(Acconto.GetQueryPuliziaSaldiFondoSpeseOrfani());
            Queries.Add("DELETE FROM FattureParcelle WHERE ID = " + IDLoc.ToString());

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries);
        }
        public bool DeleteFromDatabaseCliente()
        {
            // Same sequence on the client tables, without the orphan-cleanup queries that
            // DeleteFromDatabase adds.
            long IDLoc = ID;

            List<string> Queries = new List<string>();
            Queries.Add("UPDATE FattureParcelle SET IdFatturaCorrispondente = NULL WHERE IdFatturaCorrispondente = " + IDLoc.ToString()); //Elimino collegamenti con questa fattura
            Queries.Add("DELETE FROM FattureParcelle_DetrazioneAccontiCliente WHERE IdFatturaParcella = " + IDLoc.ToString());
            Queries.Add("DELETE FROM FattureParcelle_CompensiCliente WHERE IdFatturaParcella = " + IDLoc.ToString());
            Queries.Add(Pagamento.GetQueryEliminazionePagamenti(IDLoc));
            Queries.Add("DELETE FROM FattureParcelle WHERE ID = " + IDLoc.ToString());

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries);
        }

        public static long? GetIdProformaOriginaria(long IdFattura)
        {
            // Returns null when the ID does not exist or its IdProformaOriginaria column is NULL.
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT TOP 1 IdProformaOriginaria FROM FattureParcelle WHERE ID = " + IdFattura.ToString());

            if (DT.Rows.Count > 0 && DT.Rows[0]["IdProformaOriginaria"] != DBNull.Value)
                return Convert.ToInt64(DT.Rows[0]["IdProformaOriginaria"]);
            else
                return null;
        }

        public static long? InsertIntoDatabase(long CodPratica, Tipologia Tipo, string Numero, DateTime Data, long? CodIntestatario, long CodDestinatario, long IdSettingsFatturazione, bool OpzioniUsaIndirizzoStudio, string RifAmministrazione = "", string Causale = "", long? SpeseGenerali = 0)
        {
            // GetValoriDefaultFattura supplies the text, two display options, Archiviata and
            // Stato: empty text, both options on, not archived, Modificabile.
            // OpzioniUsaIndirizzoStudio comes from the caller, and no source proforma is passed.
            // Returns the new ID, or null on failure.
            DefaultValuesFattura DefaultValues = GetValoriDefaultFattura(CodPratica, false);

            return InsertIntoDatabase(CodPratica, Tipo, Numero, Data, DefaultValues.Testo, IdSettingsFatturazione,
                               DefaultValues.OpzioniMostraAcconti, DefaultValues.OpzioniMostraTestata, OpzioniUsaIndirizzoStudio,
                               CodIntestatario, CodDestinatario, DefaultValues.Archiviata, null, SpeseGenerali, RifAmministrazione, Causale, (FattureParcelle.StatiFattura)DefaultValues.Stato);
        }
        private static long? InsertIntoDatabase(long CodPratica, Tipologia Tipo, string Numero, DateTime Data, string Testo, long IdSettingsFatturazione, bool OpzioniMostraAcconti, bool OpzioniMostraTestata, bool OpzioniUsaIndirizzoStudio, long? CodIntestatario, long CodDestinatario, bool Archiviata, long? IdProformaOriginaria, long? SpeseGenerali, string RifAmministrazione, string Causale, FattureParcelle.StatiFattura Stato)
        {
            string Query = "INSERT INTO FattureParcelle (CodPratica, Tipologia, Testo, Numero, Data, IdSettingsFatturazione, DataCreazione, DataUltimaModifica, OpzioniMostraAcconti, OpzioniMostraTestata, OpzioniUsaIndirizzoStudio, CodIntestatario, CodDestinatario, Archiviata, IdProformaOriginaria, TotaleImporto, ImportoCassaAvvocati, ImportoIVA, ImportoImponibile, ImportoSpeseEsenti, ImportoRitenutaAcconto, SpeseGenerali, fattelRifAmministrazione, fattelCausale, Stato) VALUES (@CodPratica, @Tipologia, @Testo, @Numero, @Data, @IdSettingsFatturazione, @DataCreazione, @DataUltimaModifica, @OpzioniMostraAcconti, @OpzioniMostraTestata, @OpzioniUsaIndirizzoStudio, @CodIntestatario, @CodDestinatario, @Archiviata, @IdProformaOriginaria, @TotaleImporto, @ImportoCassaAvvocati, @ImportoIVA, @ImportoImponibile, @ImportoSpeseEsenti, @ImportoRitenutaAcconto, @SpeseGenerali, @fattelRifAmministrazione, @fattelCausale, @Stato) ";
            // Read once, so DataCreazione and DataUltimaModifica get the same value.
            DateTime dtTempo = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);

            // OleDb binds parameters by position, not by name. The adding order must therefore
            // follow the placeholders in Query, and a new column needs its parameter added at the
            // same place.
            List<OleDbParameter> Parametri = new List<OleDbParameter>(20);
            // 0 stands for no practice and is stored as NULL, which the constructor turns back
            // into 0.
            if (CodPratica == 0)
                Parametri.Add(new OleDbParameter("CodPratica", DBNull.Value));
            else
                Parametri.Add(new OleDbParameter("CodPratica", CodPratica));
            Parametri.Add(new OleDbParameter("Tipologia", (short)Tipo));
            Parametri.Add(new OleDbParameter("Testo", Testo));
            Parametri.Add(new OleDbParameter("Numero", Numero));
            // Only the date part is stored; the time of day is dropped.
            Parametri.Add(new OleDbParameter("Data", DbUtils.GetDateWithoutMilliseconds(Data).Date));
            Parametri.Add(new OleDbParameter("IdSettingsFatturazione", IdSettingsFatturazione));
            Parametri.Add(new OleDbParameter("DataCreazione", dtTempo));
            Parametri.Add(new OleDbParameter("DataUltimaModifica", dtTempo));
            Parametri.Add(new OleDbParameter("OpzioniMostraAcconti", OpzioniMostraAcconti));
            Parametri.Add(new OleDbParameter("OpzioniMostraTestata", OpzioniMostraTestata));
            Parametri.Add(new OleDbParameter("OpzioniUsaIndirizzoStudio", OpzioniUsaIndirizzoStudio));
            Parametri.Add(new OleDbParameter("CodIntestatario", CodIntestatario == null ? DBNull.Value : (object)(CodIntestatario.Value)));
            Parametri.Add(new OleDbParameter("CodDestinatario", CodDestinatario));
            Parametri.Add(new OleDbParameter("Archiviata", Archiviata));
            Parametri.Add(new OleDbParameter("IdProformaOriginaria", IdProformaOriginaria == null ? DBNull.Value : (object)(IdProformaOriginaria.Value)));
            // A new document starts with no amounts. They are written later by the amounts
            // overload of UpdateIntoDatabase.
            Parametri.Add(new OleDbParameter("TotaleImporto", DBNull.Value));
            Parametri.Add(new OleDbParameter("ImportoCassaAvvocati", DBNull.Value));
            Parametri.Add(new OleDbParameter("ImportoIVA", DBNull.Value));
            Parametri.Add(new OleDbParameter("ImportoImponibile", DBNull.Value));
            Parametri.Add(new OleDbParameter("ImportoSpeseEsenti", DBNull.Value));
            Parametri.Add(new OleDbParameter("ImportoRitenutaAcconto", DBNull.Value));
            Parametri.Add(new OleDbParameter("SpeseGenerali", SpeseGenerali == null ? DBNull.Value : (object)(SpeseGenerali.Value)));
            Parametri.Add(new OleDbParameter("fattelRifAmministrazione", RifAmministrazione));
            Parametri.Add(new OleDbParameter("fattelCausale", Causale));
            Parametri.Add(new OleDbParameter("Stato", Convert.ToInt32(Stato)));

            try
            {
                long ID = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
                // An ID of 0 or less is turned into null, so callers test a single condition. On
                // an exception, the error is logged and shown in a message box before null is
                // returned.
                return ID <= 0 ? null : (long?)ID;
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante il salvataggio di una nuova " + TipologiaToString(Tipo) + ".\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return null;
            }
        }

        public static bool UpdateIntoDatabase(long IdFattura, long IdSettingsFatturazione) //Metodo Usato per i Settings di Tariffazione
        {
            // Also stamps DataUltimaModifica. AggiornaSettingsFatturazioneSeSonoCambiati calls
            // AzzeraImportiSulDatabase right after this succeeds.
            string Query = "UPDATE FattureParcelle SET IdSettingsFatturazione = @IdSettingsFatturazione, DataUltimaModifica = @DataUltimaModifica WHERE ID = @ID";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("IdSettingsFatturazione", IdSettingsFatturazione));
			Parametri.Add(new OleDbParameter("DataUltimaModifica", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
            Parametri.Add(new OleDbParameter("ID", IdFattura));

            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
        }
        public static bool UpdateIntoDatabase(long IdFattura, long Stato, bool bCambioStato)
        {
            // Casts the number to StatiFattura and delegates to UpdateStatoIntoDatabase, which
            // also recomputes Archiviata.
            return UpdateStatoIntoDatabase(IdFattura, (FattureParcelle.StatiFattura)Stato);
        }

        public static bool AzzeraImportiSulDatabase(long IdFattura)
        {
            // All six amounts become NULL. Because the total is null, the called overload also
            // empties Testo.
            return UpdateIntoDatabase(IdFattura, null, null, null, null, null, null);
        }
        public static bool UpdateIntoDatabase(long IdFattura, double? TotaleImporto, double? ImportoCassaAvvocati, double? ImportoIVA, double? ImportoImponibile, double? ImportoSpeseEsenti, double? ImportoRitenutaAcconto)
        {
            // Writes the six amount columns. A null or zero amount is stored as NULL, and any
            // other value goes through Utilita.ArrotondaDoubleDueCifre. Example: the argument list
            // (1220, 200, 220, 1000, 0, null) stores both 0 and null as NULL.
            string Query = "UPDATE FattureParcelle SET TotaleImporto = @TotaleImporto, ImportoCassaAvvocati = @ImportoCassaAvvocati, ImportoIVA = @ImportoIVA, ImportoImponibile = @ImportoImponibile, ImportoSpeseEsenti = @ImportoSpeseEsenti, ImportoRitenutaAcconto = @ImportoRitenutaAcconto ";

            // A null total also clears the saved text in the same statement.
            bool SvuotareTestoSuDB = (TotaleImporto == null);
            if (SvuotareTestoSuDB)
                Query += ", Testo =  @Testo ";

            Query += " WHERE ID = @ID ";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("TotaleImporto", GetValueDiversoDaZeroFormattatoEuroOrDbNull(TotaleImporto)));
            Parametri.Add(new OleDbParameter("ImportoCassaAvvocati", GetValueDiversoDaZeroFormattatoEuroOrDbNull(ImportoCassaAvvocati)));
            Parametri.Add(new OleDbParameter("ImportoIVA", GetValueDiversoDaZeroFormattatoEuroOrDbNull(ImportoIVA)));
            Parametri.Add(new OleDbParameter("ImportoImponibile", GetValueDiversoDaZeroFormattatoEuroOrDbNull(ImportoImponibile)));
            Parametri.Add(new OleDbParameter("ImportoSpeseEsenti", GetValueDiversoDaZeroFormattatoEuroOrDbNull(ImportoSpeseEsenti)));
            Parametri.Add(new OleDbParameter("ImportoRitenutaAcconto", GetValueDiversoDaZeroFormattatoEuroOrDbNull(ImportoRitenutaAcconto)));

            // Added after the six amounts and before ID, because its placeholder sits between them
            // in the query.
            if (SvuotareTestoSuDB)
                Parametri.Add(new OleDbParameter("Testo", ""));

            Parametri.Add(new OleDbParameter("ID", IdFattura));

            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
        }
        private static object GetValueDiversoDaZeroFormattatoEuroOrDbNull(double? MaybeNull)
        {
            // Example: null gives DBNull, 0 gives DBNull, and any other value gives the rounded
            // value.
            if (MaybeNull != null && MaybeNull.Value != 0)
                return Utilita.ArrotondaDoubleDueCifre(MaybeNull.Value);
            else
                return DBNull.Value;
        }

        public static bool UpdateIntoDatabase(long IdFattura, bool Archiviata, long? IdFatturaCorrispondente)
        {
            // With a null IdFatturaCorrispondente, only Archiviata changes. With a value, the
            // method also sets Stato to ProformaTrasformataInFattura and stores the link, which is
            // how a converted source document is marked. Errors are logged, shown and reported as
            // false.
            string Query = "UPDATE FattureParcelle SET Archiviata = @Archiviata ";

			if (IdFatturaCorrispondente != null)
			{
				Query += ", Stato = @Stato, IdFatturaCorrispondente = @IdFatturaCorrispondente ";
			}

			Query += "WHERE ID = @ID ";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(3);
            Parametri.Add(new OleDbParameter("Archiviata", Archiviata));

			// Stato and IdFatturaCorrispondente are added in the same order as the SET clause,
			// both before ID.
			if (IdFatturaCorrispondente != null)
                Parametri.Add(new OleDbParameter("Stato", FattureParcelle.StatiFattura.ProformaTrasformataInFattura));

			if (IdFatturaCorrispondente != null)
                Parametri.Add(new OleDbParameter("IdFatturaCorrispondente", IdFatturaCorrispondente.Value));

            Parametri.Add(new OleDbParameter("ID", IdFattura));

            try
            {
                return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante la modifica del flag 'archiviata'.\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        public static bool UpdateStatoIntoDatabase(long IdFattura, FattureParcelle.StatiFattura NuovoStato)
        {
            // Archiviata is derived from the state number. Any StatiFattura value above 1 archives
            // the row, and 1 or less leaves it editable, so this method always writes the two
            // columns consistently.
            bool Archiviata = (int)NuovoStato > 1;

            string Query = "UPDATE FattureParcelle SET Stato = @Stato, Archiviata = @Archiviata ";

            Query += "WHERE ID = @ID ";

            List<OleDbParameter> Parametri = new List<OleDbParameter>()
            {
                new OleDbParameter("Stato", (int)NuovoStato),
                new OleDbParameter("Archiviata", Archiviata),
                new OleDbParameter("ID", IdFattura)
            };

            try
            {
                return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante la modifica del campo 'Stato'.\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        public static bool UpdateIntoDatabase(long IdFattura, Tipologia NuovaTipologia)
        {
            // Changes only the Tipologia column.
            string Query = "UPDATE FattureParcelle SET Tipologia = @Tipologia WHERE ID = @ID ";
            DateTime dtTempo = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);

            List<OleDbParameter> Parametri = new List<OleDbParameter>(3);
            Parametri.Add(new OleDbParameter("Tipologia", (short)NuovaTipologia));
            //Non aggiorno la data di modifica perchè non ha senso, non aggiorno l'impostazione di fatturazione perchè non ha senso a livello di logica e non modifico gli importi perchè non ha senso neanche qui
            Parametri.Add(new OleDbParameter("ID", IdFattura));

            try
            {
                if (DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri))
                {
                    // When the new type is FatturaProforma, the deducted deposits are emptied by
                    // calling SalvaAccontiInDetrazione with an empty list, which also runs the
                    // orphan-cleanup queries. That call's result is not checked, and true is
                    // returned once the type update succeeded.
                    if (NuovaTipologia == Tipologia.FatturaProforma)
                        SalvaAccontiInDetrazione(new List<Acconto>(0), IdFattura);

                    return true;
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante l'aggiornamento di una " + TipologiaToString(NuovaTipologia) + ".\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        public static bool UpdateIntoDatabase(long IdFattura, Tipologia Tipo, string Numero, DateTime? Data, long? CodIntestatario, long CodDestinatario, long IdSettingsFatturazione, bool OpzioniUsaIndirizzoStudio, MarcaDaBollo MarcaBollo, string RifAmministrazione = "", string Causale = "", long? SpeseGenerali = 0)
        {
            // Saves the header fields and always sets TotaleImporto to NULL, so a header change
            // forces the total to be recomputed; the other amount columns keep their values. A
            // null MarcaBollo stores an unpaid stamp with an empty ID and a NULL type. A null Data
            // stores NULL.
            string Query = "UPDATE FattureParcelle SET Tipologia = @Tipologia, Numero = @Numero, Data = @Data, DataUltimaModifica = @DataUltimaModifica, CodIntestatario = @CodIntestatario, CodDestinatario = @CodDestinatario, IdSettingsFatturazione = @IdSettingsFatturazione, OpzioniUsaIndirizzoStudio = @OpzioniUsaIndirizzoStudio, TotaleImporto = @TotaleImporto, MarcaDaBollo_Pagata = @MarcaDaBollo_Pagata, MarcaDaBollo_ID = @MarcaDaBollo_ID, MarcaDaBollo_Tipologia = @MarcaDaBollo_Tipologia, SpeseGenerali = @SpeseGenerali, fattelRifAmministrazione = @fattelRifAmministrazione, fattelCausale = @fattelCausale  WHERE ID = @ID ";
            DateTime dtTempo = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);

            List<OleDbParameter> Parametri = new List<OleDbParameter>(15);
            Parametri.Add(new OleDbParameter("Tipologia", (short)Tipo));
            Parametri.Add(new OleDbParameter("Numero", Numero));
            Parametri.Add(new OleDbParameter("Data", Data == null ? DBNull.Value : (object)DbUtils.GetDateWithoutMilliseconds(Data.Value).Date));
            Parametri.Add(new OleDbParameter("DataUltimaModifica", dtTempo));
            Parametri.Add(new OleDbParameter("CodIntestatario", CodIntestatario == null ? DBNull.Value : (object)(CodIntestatario.Value)));
            Parametri.Add(new OleDbParameter("CodDestinatario", CodDestinatario));
            Parametri.Add(new OleDbParameter("IdSettingsFatturazione", IdSettingsFatturazione));
            Parametri.Add(new OleDbParameter("OpzioniUsaIndirizzoStudio", OpzioniUsaIndirizzoStudio));
            Parametri.Add(new OleDbParameter("TotaleImporto", DBNull.Value));
            Parametri.Add(new OleDbParameter("MarcaDaBollo_Pagata", MarcaBollo != null));
            Parametri.Add(new OleDbParameter("MarcaDaBollo_ID", MarcaBollo == null ? "" : MarcaBollo.IdMarcaDaBollo));
            Parametri.Add(new OleDbParameter("MarcaDaBollo_Tipologia", MarcaBollo == null ? DBNull.Value : (object)Convert.ToInt16(MarcaBollo.Tipo)));
            Parametri.Add(new OleDbParameter("SpeseGenerali", SpeseGenerali == null ? DBNull.Value : (object)SpeseGenerali));
            Parametri.Add(new OleDbParameter("fattelRifAmministrazione", RifAmministrazione));
            Parametri.Add(new OleDbParameter("fattelCausale", Causale));
            Parametri.Add(new OleDbParameter("ID", IdFattura));

            try
            {
                // EseguiQuery returns the affected row count here, so an unknown ID gives false
                // without an exception.
                return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri) > 0;
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante l'aggiornamento di una " + TipologiaToString(Tipo) + ".\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        public bool UpdateIntoDatabase(string Testo, bool OpzioniMostraAcconti, bool OpzioniMostraTestata, bool OpzioniMostraDettagli)
        {
            // Saves the text and the three display options of this instance's row. The instance
            // fields are not updated afterwards, so later calls still compare against the values
            // loaded with the object.
            string Query = "UPDATE FattureParcelle SET DataUltimaModifica = @DataUltimaModifica, Testo = @Testo, OpzioniMostraAcconti = @OpzioniMostraAcconti, OpzioniMostraTestata = @OpzioniMostraTestata, OpzioniMostraDettagli = @OpzioniMostraDettagli WHERE ID = @ID ";

            // DataUltimaModifica moves to now only if something changed; otherwise the loaded
            // value is written back. The instance's own IdSettingsFatturazione and
            // OpzioniUsaIndirizzoStudio fill those two slots, so they always compare equal, and
            // only the text and the three options can produce a new timestamp.
            DateTime dtTempo = (QualcheDatoDifferente(this.IdSettingsFatturazione, Testo, OpzioniMostraAcconti, OpzioniMostraTestata, OpzioniMostraDettagli, this.OpzioniUsaIndirizzoStudio)) ? DbUtils.GetDateWithoutMilliseconds(DateTime.Now) : this.DataUltimaModifica;

            List<OleDbParameter> Parametri = new List<OleDbParameter>(10);
            Parametri.Add(new OleDbParameter("DataUltimaModifica", dtTempo));
            Parametri.Add(new OleDbParameter("Testo", Testo));
            Parametri.Add(new OleDbParameter("OpzioniMostraAcconti", OpzioniMostraAcconti));
            Parametri.Add(new OleDbParameter("OpzioniMostraTestata", OpzioniMostraTestata));
            Parametri.Add(new OleDbParameter("OpzioniMostraDettagli", OpzioniMostraDettagli));
            Parametri.Add(new OleDbParameter("ID", this.ID));

            try
            {
                return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri) > 0;
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante l'aggiornamento di una fattura.\n\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        private bool QualcheDatoDifferente(long IdSettingsFatturazione, string Testo, bool OpzioniMostraAcconti, bool OpzioniMostraTestata, bool OpzioniMostraDettagli, bool OpzioniUsaIndirizzoStudio)
        {
            // Returns true at the first field that differs from the loaded value. Strings are
            // compared by value, so null text and empty text count as different.
            if (this.IdSettingsFatturazione != IdSettingsFatturazione)
                return true;

            if (this.Testo != Testo)
                return true;

            if (this.OpzioniMostraAcconti != OpzioniMostraAcconti)
                return true;

            if (this.OpzioniMostraTestata != OpzioniMostraTestata)
                return true;

            if (this.OpzioniMostraDettagli != OpzioniMostraDettagli)
                return true;

            if (this.OpzioniUsaIndirizzoStudio != OpzioniUsaIndirizzoStudio)
                return true;

            return false;
        }



        //FUNZIONI DI SUPPORTO
        public static List<Fattura> GetFattureParcelleByDestinatario(long CodDestinatario, bool daPratica)
        {
			// Passes daPratica through to GetFatture, which only reads it for the deposit-link
			// filter.
			return GetFatture(daPratica, null, null, null, null, CodDestinatario);
		}

		public static List<Fattura> GetFattureParcelle(bool daPratica, long? CodPratica)
        {
			return GetFatture(daPratica, CodPratica, null, null, null, null);
		}

        public static Fattura GetById(long IdFattura, bool daPratica)
        {
            // Null when the ID does not exist or the document's holder is outside the logged-in
            // user's visible list.
            return GetFatture(daPratica, null, IdFattura, null, null, null).FirstOrDefault();
        }

		public static Fattura GetByIdAccontoFattura(long IdAcconto, bool daPratica)
		{
            return GetFatture(daPratica, null, null, IdAcconto, null, null).FirstOrDefault();
        }

		public static Fattura GetByIdAccontoInDetrazione(long IdAccontoInDetrazione, bool daPratica)
		{
            return GetFatture(daPratica, null, null, null, IdAccontoInDetrazione, null).FirstOrDefault();
		}

		/// <summary>
		/// Applies exactly one filter, chosen in this priority: CodPratica, IdFattura,
		/// IdAccontoFattura, IdAccontoInDetrazione, CodDestinatario, or all documents when none is
		/// given. Every branch also keeps only rows whose holder is in the logged-in user's visible
		/// list, or rows with no holder.
		/// </summary>
		private static List<Fattura> GetFatture(bool daPratica, long? CodPratica, long? IdFattura, long? IdAccontoFattura, long? IdAccontoInDetrazione, long? CodDestinatario)
        {
            // Two aliased left joins on AnagraficaUtente supply the recipient and holder names.
            // Two subqueries give the linked document's number and year, or NULL when there is no
            // link. The constructor reads these extra columns.
            string Query = "SELECT FattureParcelle.*, Pratica.RifInterno, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) as NominativoDestinatario, (Au2.Cognome + ' ' + Au2.Nome) as NominativoIntestatario, IIF(FattureParcelle.IdFatturaCorrispondente IS NULL, NULL, (SELECT Numero FROM FattureParcelle as Fp2 WHERE FattureParcelle.IdFatturaCorrispondente = Fp2.ID)) as NumeroFatturaCorrispondente, IIF(FattureParcelle.IdFatturaCorrispondente IS NULL, NULL, (SELECT YEAR(Data) FROM FattureParcelle as Fp2 WHERE FattureParcelle.IdFatturaCorrispondente = Fp2.ID)) as AnnoFatturaCorrispondente FROM ((FattureParcelle LEFT JOIN AnagraficaUtente ON (FattureParcelle.CodDestinatario = AnagraficaUtente.CodUtente)) LEFT JOIN AnagraficaUtente as Au2 ON (FattureParcelle.CodIntestatario = Au2.CodUtente)) LEFT JOIN Pratica ON (FattureParcelle.CodPratica = Pratica.CodPratica) ";

            // Comma-separated user codes from DbUtils.GetCodUtentiFattureVisibiliDa for the
            // logged-in user, inserted into every IN clause below.
            string CodUtentiFattureVisibiliDaQuestoUtente = String.Join(",", DbUtils.GetCodUtentiFattureVisibiliDa(VariabiliGlobali.CodUtenteLoggato));

            if (CodPratica != null)
            {
                Query += " WHERE FattureParcelle.CodPratica = " + CodPratica.Value.ToString();
                Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
            }
            else if (IdFattura != null)
            {
                Query += " WHERE ID = " + IdFattura.Value.ToString();
                Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
            }
			else if (IdAccontoFattura != null)
			{
				// daPratica picks the deposit link column: IdAcconto on the practice side,
				// IdAccontoCliente on the client side. The two CollegaAcconto methods write these
				// columns.
				if (daPratica)
				{
					Query += " WHERE IdAcconto = " + IdAccontoFattura.Value.ToString();
					Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
				}
				else
				{
					Query += " WHERE IdAccontoCliente = " + IdAccontoFattura.Value.ToString();
					Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
				}
			}
			else if (IdAccontoInDetrazione != null)
			{
				// Finds the document through the deduction table, taking a single
				// IdFatturaParcella for that deposit.
				Query += " WHERE ID IN (SELECT TOP 1 IdFatturaParcella FROM FattureParcelle_DetrazioneAcconti WHERE IdAcconto = " + IdAccontoInDetrazione.Value.ToString() + ") ";
				Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
			}
			else if (CodDestinatario != null)
            {
                Query += " WHERE FattureParcelle.CodDestinatario = " + CodDestinatario.Value.ToString();
                Query += " AND (FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL)";
            }
            else
            {
                // With no other condition, the visibility test is the whole WHERE clause, so it
                // needs no outer parentheses.
                Query += " WHERE FattureParcelle.CodIntestatario IN (" + CodUtentiFattureVisibiliDaQuestoUtente + ") OR FattureParcelle.CodIntestatario IS NULL";
			}

			DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<Fattura> ElencoFatture = new List<Fattura>(DT.Rows.Count);
            foreach (DataRow RecordDb in DT.Rows)
                ElencoFatture.Add(new Fattura(RecordDb));

            // Runs after all objects are built, so one payments query covers the whole result and
            // StatusPagamento can be computed. An empty result gives an empty list.
            CaricaPagamenti(ElencoFatture);

            return ElencoFatture;
        }

        public static void AggiornaElencoPagamenti(Fattura Invoice)
        {
            // Reloads payments and StatusPagamento for a single document, without reading the
            // document row again.
            CaricaPagamenti(new List<Fattura>() { Invoice });
        }
        public void AggiornaElencoPagamenti()
        {
            AggiornaElencoPagamenti(this);
        }
        private static void CaricaPagamenti(List<Fattura> ElencoFatture)
        {
            // Fetches the payments of all the given documents in one call and gives each document
            // those whose IdFattura matches its ID. PagamentiRicevuti is assigned before
            // StatusPagamento because the status is computed from it.
            List<Pagamento> TuttiPagamenti = Pagamento.GetPagamenti(ElencoFatture.Select((Fatt) => Fatt.ID).ToList());

            foreach (Fattura Invoice in ElencoFatture)
            {
                Invoice.PagamentiRicevuti = TuttiPagamenti.Where((pag) => pag.IdFattura == Invoice.ID).ToList();
                Invoice.StatusPagamento = GetImportoAncoraDaPagareToString(Invoice, null);
            }
        }



        public static bool EsisteFattura(int anno, Tipologia Tipo, string Numero, long? CodIntestatario, long? IdFatturaDaEscludere = null)
        {
            // Checks whether another document in the same year, numbering group and holder scope
            // already uses exactly this Numero. Numero is the only parameter, so the query has a
            // single placeholder.
            string Query = "SELECT TOP 1 ID FROM FattureParcelle WHERE YEAR(Data) = " + anno.ToString() + " AND Numero = @Numero ";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(1);
            Parametri.Add(new OleDbParameter("Numero", Numero));

            Query += GetQueryClausolaTipologiaPerNumerazione(Tipo);

            long? CodIntestatarioDelloStudio = GetCodIntestatarioDelloStudio();
            // With no holder, or with the studio's own holder code, rows with a NULL holder count
            // too; any other holder matches only its own rows. Example with studio code 5: holder
            // 5 adds "(CodIntestatario IS NULL OR CodIntestatario = 5)", and holder 8 adds
            // "CodIntestatario = 8".
            if (CodIntestatario == null || (CodIntestatarioDelloStudio != null && CodIntestatarioDelloStudio.Value == CodIntestatario.Value))
            {
                Query += " AND (CodIntestatario IS NULL "; //Prendo l'intestatario nullo perchè potrebbe essere un dato vecchio dove si indicava di base Studio Legale, oppure potrebbe essere un dato nuovo dove effettivamente non si è indicato alcun intestatario
                if (CodIntestatario != null)
                    Query += " OR CodIntestatario = " + CodIntestatario.Value.ToString();
                Query += ")";
            }
            else
                Query += " AND CodIntestatario = " + CodIntestatario.Value.ToString();

            // Lets a document being edited skip itself in the check.
            if (IdFatturaDaEscludere != null)
                Query += " AND ID <> " + IdFatturaDaEscludere.Value.ToString();

            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);

            return DT.Rows.Count > 0;
        }

        public static List<VarUtilities.UtenteAgenda> GetAvvocatiStudioParcellazione()
        {
            return DbUtils.GetAvvocatiStudio(false, true, true, false);
        }

        /// <summary>
        /// Finds the studio lawyer whose PartitaIva matches the PIVA of the first StudioLegale row,
        /// ignoring case. Returns null when that PIVA is blank or no lawyer matches. StudioLegale
        /// must contain a row, because Rows[0] is read directly.
        /// </summary>
        private static long? GetCodIntestatarioDelloStudio()
        {
            string QueryPivaStudio = "SELECT PIVA FROM StudioLegale";
            string PartitaIvaStudio = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, QueryPivaStudio).Rows[0]["PIVA"].ToString();

            if (!string.IsNullOrWhiteSpace(PartitaIvaStudio))
            {
                VarUtilities.UtenteAgenda AvvocatoCorrispondente = GetAvvocatiStudioParcellazione().FirstOrDefault(avv => avv.PartitaIva.EqualsIgnoreCase(PartitaIvaStudio));
                if (AvvocatoCorrispondente != null)
                    return AvvocatoCorrispondente.CodUtente;
            }

            return null;
        }

        /// <summary>
        /// Source types that GeneraFatturaCorrispondenteAndArchivia accepts; each call returns a
        /// new list.
        /// </summary>
        public static List<Tipologia> GetTipologieTrasformabiliInFatture()
        {
            return new List<Tipologia>(2)
            {
                Tipologia.FatturaProforma,
                Tipologia.ParcellaDaDepositare
            };
        }

        /// <summary>
        /// Fattura and FatturaDiAcconto, the two types that share one numbering sequence in
        /// GetQueryClausolaTipologiaPerNumerazione.
        /// </summary>
        public static List<Tipologia> GetTipiEffettiviDiFatture()
        {
            return new List<Tipologia>(2)
            {
                Tipologia.Fattura,
                Tipologia.FatturaDiAcconto
            };
        }

        /// <summary>
        /// Returned as a new list on each call, so a caller can change it without affecting others.
        /// </summary>
        public static List<Tipologia> GetTipologieFatturaChePrevedonoInserimentoAcconti()
        {
            return new List<Tipologia>(2)
            {
                Tipologia.Fattura,
                Tipologia.FatturaProforma
            };
        }

        private static string GetQueryClausolaTipologiaPerNumerazione(Tipologia Tipo)
        {
			// Fattura and FatturaDiAcconto are numbered together; every other type is numbered on
			// its own. Example: FatturaDiAcconto gives " AND (Tipologia = 1 OR Tipologia = 4) ",
			// and NotaDiCredito gives " AND Tipologia = 6 ".
			if (GetTipiEffettiviDiFatture().Contains(Tipo))
				return " AND (Tipologia = " + ((short)Tipologia.Fattura).ToString() + " OR Tipologia = " + ((short)Tipologia.FatturaDiAcconto).ToString() + ") ";
            else
                return " AND Tipologia = " + ((short)Tipo).ToString() + " ";
		}

        public static IdentificativoFattura CercaFatturaConNumerazioneIncrociata(long? CodIntestatario, string NumeroFatturaScelto, DateTime DataScelta, Tipologia Tipo, long? IdFatturaInCorsoDiModifica)
        {
            // Looks for a document of the same year, group and holder scope that is out of order
            // with the chosen number. Returns null when the chosen number has no leading digits or
            // when the list is empty.
            long? ParteNumericaIniziale = EstraiParteNumericaIniziale(NumeroFatturaScelto);
            if (ParteNumericaIniziale == null)
                return null;

            List<IdentificativoFattura> Elenco = GetElencoFatture(CodIntestatario, DataScelta.Year, Tipo, IdFatturaInCorsoDiModifica);
            if (Elenco.Count == 0)
                return null;

            foreach (IdentificativoFattura IdentificativoFatturaCiclato in Elenco)
            {
                // Documents whose number has no leading digits are skipped.
                long? ParteNumericaIdentificativoFatturaCiclato = EstraiParteNumericaIniziale(IdentificativoFatturaCiclato.Numero);
                if (ParteNumericaIdentificativoFatturaCiclato == null)
                    continue;

				// A conflict is an earlier date with a higher number, or a later date with a lower
				// number. Same-day documents never conflict. Example: choosing "5" with a date
				// after a document numbered "7" returns that document. The first conflict in the
				// list order is returned.
				if (((IdentificativoFatturaCiclato.Data.Date < DataScelta.Date) && (ParteNumericaIdentificativoFatturaCiclato.Value > ParteNumericaIniziale.Value)) || //Data vecchia, ma numerazione progressiva
				   ((IdentificativoFatturaCiclato.Data.Date > DataScelta.Date) && (ParteNumericaIdentificativoFatturaCiclato.Value < ParteNumericaIniziale.Value))) //Data nuova, ma numerazione decrescente
                    return IdentificativoFatturaCiclato;
            }

            return null;
        }

        public static string GetRitenutaAccontoPerGrigliaFatture(Fattura Invoice)
        {
            // Empty for a null document, and for a proforma or deposit note whose StatusPagamento
            // is empty, which includes those already converted. Otherwise it returns the
            // withholding amount formatted by Utilita.FormattaStringaEuro.
            if (Invoice == null)
                return "";

            if (Invoice.Tipo == Tipologia.FatturaProforma || Invoice.Tipo == Tipologia.ParcellaDaDepositare)
            {
                if (string.IsNullOrWhiteSpace(Invoice.StatusPagamento))
                    return "";
            }

            return Utilita.FormattaStringaEuro(Invoice.ImportoRitenutaAcconto);
        }

        private static string GetImportoAncoraDaPagareToString(Fattura Invoice, long? IdPagamentoDaEscludere)
        {
            // Credit notes never show an amount due.
            if (Invoice.Tipo == Tipologia.NotaDiCredito)
                return "";

            if (Invoice.Tipo == Tipologia.FatturaProforma || Invoice.Tipo == Tipologia.ParcellaDaDepositare)
            {
                if (Invoice.IdFatturaCorrispondente != null)
                    return ""; //Se la Fattura è salvata come proforma, non mostro alcun importo da pagare per non ingenerare dubbi
            }

            // Example: a total of 1000 with 400 paid gives the formatted 600; with 1000 paid it
            // gives PAGATA_INTERAMENTE; with no total and no payments it gives empty. Deposit
            // types count their total as paid, so with a positive total they show
            // PAGATA_INTERAMENTE.
            double ImportoGiaPagato = GetImportoPagato(Invoice, IdPagamentoDaEscludere);
            double ImportoAncoraDaPagare_Ricalcolato = GetImportoAncoraDaPagare(Invoice, IdPagamentoDaEscludere);

            if (ImportoAncoraDaPagare_Ricalcolato > 0)
                return Utilita.FormattaStringaEuro(ImportoAncoraDaPagare_Ricalcolato);
            else if (ImportoGiaPagato > 0)
                return PAGATA_INTERAMENTE;
            else
                return "";
        }

        public static double GetImportoPagato(Fattura Invoice, long? IdPagamentoDaEscludere)
        {
            if (Invoice == null)
                return 0;

            // The three deposit types count as paid in full and return their total, or 0 without
            // one. Other types sum PagamentiRicevuti through Pagamento.GetTotalePagato, leaving
            // out IdPagamentoDaEscludere, so the payments must already be loaded.
            if (Invoice.Tipo == Tipologia.FatturaDiAcconto || Invoice.Tipo == Tipologia.ParcellaDiAcconto || Invoice.Tipo == Tipologia.RicevutaDiAcconto)
            {
                if (Invoice.TotaleImporto != null)
                    return Invoice.TotaleImporto.Value;
                else
                    return 0;
            }
            else
            {
                return Pagamento.GetTotalePagato(Invoice.PagamentiRicevuti, IdPagamentoDaEscludere);
            }
        }

        public static double GetImportoAncoraDaPagare(Fattura Invoice, long? IdPagamentoDaEscludere)
        {
            // Returns 0 when no total is stored. Otherwise it returns the rounded difference
            // between the total and the amount paid, which can be negative when more was paid than
            // the total. Unlike GetImportoPagato, it reads Invoice without a null check.
            if (Invoice.TotaleImporto == null)
                return 0;

            return Utilita.ArrotondaDoubleDueCifre(Invoice.TotaleImporto.Value - GetImportoPagato(Invoice, IdPagamentoDaEscludere));
        }

		public static double GetSpeseEsentiAncoraDaPagare(Fattura Invoice, long? IdPagamentoDaEscludere)
		{
			if (Invoice.ImportoSpeseEsenti == null)
				return 0;

            // Same calculation as GetImportoAncoraDaPagare, for the exempt expenses, using the
            // exempt share of the loaded payments.
            double ImportoSpeseEsentiPagateFinora = Pagamento.GetSpeseEsentiPagateFinora(Invoice.PagamentiRicevuti, IdPagamentoDaEscludere);

			return Utilita.ArrotondaDoubleDueCifre(Invoice.ImportoSpeseEsenti.Value - ImportoSpeseEsentiPagateFinora);
		}

        public static List<IdentificativoFattura> GetElencoFatture(long? CodIntestatario, int anno, Tipologia Tipo, long? IdFatturaDaEscludere)
        {
            // Returns the ID, trimmed Numero, Data and type of one year's documents that share the
            // holder scope and numbering group used by EsisteFattura, optionally leaving out one
            // ID.
            string Query = "SELECT Numero, Data, ID, Tipologia FROM FattureParcelle WHERE YEAR(Data) = " + anno.ToString();

            long? CodIntestatarioDelloStudio = GetCodIntestatarioDelloStudio();
            if (CodIntestatario == null || (CodIntestatarioDelloStudio != null && CodIntestatarioDelloStudio.Value == CodIntestatario.Value))
            {
                Query += " AND (CodIntestatario IS NULL "; //Prendo l'intestatario nullo perchè potrebbe essere un dato vecchio dove si indicava di base Studio Legale, oppure potrebbe essere un dato nuovo dove effettivamente non si è indicato alcun intestatario
                if (CodIntestatario != null)
                    Query += " OR CodIntestatario = " + CodIntestatario.Value.ToString();
                Query += ")";
            }
            else
                Query += " AND CodIntestatario = " + CodIntestatario.Value.ToString();

            Query += GetQueryClausolaTipologiaPerNumerazione(Tipo);

            if (IdFatturaDaEscludere != null)
                Query += " AND ID <> " + IdFatturaDaEscludere.Value.ToString();

            Query += " ORDER BY Numero DESC"; //IMPORTANTE PER TROVARE EVENTUALI BUCHI NELLA NUMERAZIONE

            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<IdentificativoFattura> Elenco = new List<IdentificativoFattura>(DT.Rows.Count);
            foreach (DataRow RecordDb in DT.Rows)
                Elenco.Add(new IdentificativoFattura(Convert.ToInt64(RecordDb["ID"]), RecordDb["Numero"].ToString().Trim(), Convert.ToDateTime(RecordDb["Data"]), (Tipologia)Convert.ToInt16(RecordDb["Tipologia"])));

            return Elenco;
        }

        public static string GetNuovoNumeroFattura(long? CodIntestatario, int anno, Tipologia Tipo, long? IdFatturaInCorsoDiModifica)
        {
            // The list query runs outside the try, so its errors reach the caller. Only errors
            // raised while scanning the numbers are logged, shown and turned into "1".
            List<IdentificativoFattura> Elenco = GetElencoFatture(CodIntestatario, anno, Tipo, IdFatturaInCorsoDiModifica);

            try
            {
                if (Elenco.Count == 0)
                    return "1";

                // The result is the highest leading number plus one, not the count. Example: "3",
                // "12bis" and "A7" give leading numbers 3, 12 and none, so the result is "13". An
                // empty list gives "1".
                long Numero = 0;
                
                //VALUTO TUTTI I NUMERI, PERCHÈ CI POSSONO ESSERE INTERRUZIONI DI FLUSSO NELLA NUMERAZIONE
                foreach (IdentificativoFattura Fattura in Elenco)
                {
                    if (Fattura.Numero.Length > 0)
                    {
                        long? NumeroTrovatoInclusoNelAlfanumerico = EstraiParteNumericaIniziale(Fattura.Numero);
                        if (NumeroTrovatoInclusoNelAlfanumerico != null && Numero < NumeroTrovatoInclusoNelAlfanumerico.Value)
                            Numero = NumeroTrovatoInclusoNelAlfanumerico.Value;
                    }
                }

                return (Numero + 1).ToString();
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.FatturazioneTariffario, ex);
                MessageBox.Show("Errore durante il calcolo del nuovo numero di " + Utilita.GetDescription(Tipo) + ".\nSi consiglia di rivolgersi all'assistenza", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return "1";
            }
        }

        private static long? EstraiParteNumericaIniziale(string NumeroFatturaCompleto)
        {
            string ParteNumericaIniziale = "";
            // Collects digits from the start up to the first non-digit, then parses them.
            // Examples: "15bis" gives 15, "007" gives 7, "A15" gives null and "" gives null. A run
            // of digits too long for a long fails TryParse and gives null.
            for (int i = 0; i < NumeroFatturaCompleto.Length; i++)
            {
                if (char.IsDigit(NumeroFatturaCompleto[i]))
                    ParteNumericaIniziale += NumeroFatturaCompleto[i];
                else
                    break;
            }

            if (ParteNumericaIniziale.Length > 0 && Utilita.IsNumeric(ParteNumericaIniziale))
            {
                long TentativoDiConversione = -1;
                if (long.TryParse(ParteNumericaIniziale, out TentativoDiConversione))
                    return TentativoDiConversione;
            }

            return null;
        }

        public static bool SalvaVoci(List<VoceFattura> VociDiSpesa, long IdFatturaParcella)
		{
			//Non uso la transazione perchè tanto l'utente non se ne accorge e aumento solo la complicazione perchè richiede che tutti i Compili utilizzino la stessa connection.
			//Nel dubbio quindi elimino prima le voci vecchie e poi inserisco le voci nuove

			//Creo la query
			int QueryTotali = VociDiSpesa.Count + 1; //Più una che serve a cancellare i Compensi
			// Replaces all the items of the document: the DELETE runs first in the batch, then one
			// INSERT per item, so an empty list just clears them. Queries and ElencoParametri are
			// parallel lists, and the parameters at each index belong to the query at the same
			// index.
			List<string> Queries = new List<string>(QueryTotali);
			List<List<OleDbParameter>> ElencoParametri = new List<List<OleDbParameter>>(QueryTotali);

            Queries.Add("DELETE FROM FattureParcelle_Compensi WHERE IdFatturaParcella = @IdFatturaParcella");
			ElencoParametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("IdFatturaParcella", IdFatturaParcella) });

			foreach (VoceFattura VocaDiSpesa in VociDiSpesa)
			{
				QueryConParametri QueryEStringa = VoceFattura.GeneraQueryInsertIntoDatabase(VocaDiSpesa, IdFatturaParcella);

				Queries.Add(QueryEStringa.Query);
				ElencoParametri.Add(QueryEStringa.Parametri);
			}

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, ElencoParametri);
		}
		public static bool SalvaVociCliente(List<VoceFatturaCliente> VociDiSpesa, long IdFatturaParcella)
		{
			//Non uso la transazione perchè tanto l'utente non se ne accorge e aumento solo la complicazione perchè richiede che tutti i Compili utilizzino la stessa connection.
			//Nel dubbio quindi elimino prima le voci vecchie e poi inserisco le voci nuove

			//Creo la query
			int QueryTotali = VociDiSpesa.Count + 1; //Più una che serve a cancellare i Compensi
			// Same replacement as SalvaVoci, on FattureParcelle_CompensiCliente.
			List<string> Queries = new List<string>(QueryTotali);
			List<List<OleDbParameter>> ElencoParametri = new List<List<OleDbParameter>>(QueryTotali);

            Queries.Add("DELETE FROM FattureParcelle_CompensiCliente WHERE IdFatturaParcella = @IdFatturaParcella");
			ElencoParametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("IdFatturaParcella", IdFatturaParcella) });

			foreach (VoceFatturaCliente VocaDiSpesa in VociDiSpesa)
			{
				QueryConParametri QueryEStringa = VoceFatturaCliente.GeneraQueryInsertIntoDatabase(VocaDiSpesa, IdFatturaParcella);

				Queries.Add(QueryEStringa.Query);
				ElencoParametri.Add(QueryEStringa.Parametri);
			}

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, ElencoParametri);
		}

		public static bool SalvaAccontiInDetrazione(List<Acconto> Acconti, long IdFatturaParcella)
        {
            //Non uso la transazione perchè tanto l'utente non se ne accorge e aumento solo la complicazione perchè richiede che tutti i Compili utilizzino la stessa connection.
            //Nel dubbio quindi elimino prima le voci vecchie e poi inserisco le voci nuove

            //Creo la query
            List<string> Queries = new List<string>(Acconti.Count + 1);

            // Replaces the deducted deposit links the same way as SalvaVoci. Acconto's
            // orphan-cleanup queries are appended, so they run after the new links exist. An empty
            // list removes every deduction, which UpdateIntoDatabase relies on when a document
            // becomes a proforma.
            Queries.Add("DELETE FROM FattureParcelle_DetrazioneAcconti WHERE IdFatturaParcella = " + IdFatturaParcella.ToString());

            foreach (Acconto Acc in Acconti)
                Queries.Add("INSERT INTO FattureParcelle_DetrazioneAcconti (IdFatturaParcella, IdAcconto) VALUES (" + IdFatturaParcella.ToString() + ", " + Acc.ID.ToString() + ")");

            //0.8.7 Rimozione del quasi automerzo degli acconti/fondi spese orfani al variare degli importi delle fatture
            Queries.AddRange(Acconto.GetQueryPuliziaSaldiFondoSpeseOrfani());

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries);
        }
		public static bool SalvaAccontiInDetrazioneCliente(List<AccontoCliente> Acconti, long IdFatturaParcella)
		{
			//Non uso la transazione perchè tanto l'utente non se ne accorge e aumento solo la complicazione perchè richiede che tutti i Compili utilizzino la stessa connection.
			//Nel dubbio quindi elimino prima le voci vecchie e poi inserisco le voci nuove

			//Creo la query
			List<string> Queries = new List<string>(Acconti.Count + 1);

			// Client-side counterpart, on FattureParcelle_DetrazioneAccontiCliente, followed by
			// AccontoCliente's cleanup queries.
			Queries.Add("DELETE FROM FattureParcelle_DetrazioneAccontiCliente WHERE IdFatturaParcella = " + IdFatturaParcella.ToString());

			foreach (AccontoCliente Acc in Acconti)
				Queries.Add("INSERT INTO FattureParcelle_DetrazioneAccontiCliente (IdFatturaParcella, IdAcconto) VALUES (" + IdFatturaParcella.ToString() + ", " + Acc.ID.ToString() + ")");

			//0.8.7 Rimozione del quasi automerzo degli acconti/fondi spese orfani al variare degli importi delle fatture
			Queries.AddRange(AccontoCliente.GetQueryPuliziaSaldiFondoSpeseOrfani());

			return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries);
		}

		public static bool CollegaAccontoToFatturaAcconto(long IdAcconto, long IdFatturaParcella)
        {
            // Returns true only if exactly one row was updated, so an unknown document ID gives
            // false. GetFatture with daPratica true finds the document again through this
            // IdAcconto column.
            string Query = "UPDATE FattureParcelle SET IdAcconto = " + IdAcconto.ToString() + " WHERE ID = " + IdFatturaParcella.ToString();
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query) == 1;
        }
        public static bool CollegaAccontoToFatturaAccontoCliente(long IdAcconto, long IdFatturaParcella)
        {
            // Client-side counterpart that writes IdAccontoCliente, which GetFatture reads when
            // daPratica is false.
            string Query = "UPDATE FattureParcelle SET IdAccontoCliente = " + IdAcconto.ToString() + " WHERE ID = " + IdFatturaParcella.ToString();
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, Query) == 1;
        }

		public string GetNumeroAnnoFattura()
        {
            // Example: Numero "12" with a Data in year Y gives "12/Y".
            return FormattaNumeroAnnoFattura(this.Numero, this.Data.Year);
        }

        public static DefaultValuesFattura GetValoriDefaultFattura(long CodPratica, bool CercaDestinatarioDefault)
        {
            DefaultValuesFattura dvf = new DefaultValuesFattura();

            // The settings ID comes from the logged-in user's billing settings, not from any
            // holder's.
            dvf.IdSettingsFatturazione = SettingsTariffazione.GetSettingsFatturazione_Utente(VariabiliGlobali.CodUtenteLoggato).ID;
            dvf.Testo = "";
            dvf.OpzioniMostraAcconti = true;
            dvf.OpzioniMostraTestata = true;
            dvf.OpzioniUsaIndirizzoStudio = false;
            // CodPratica is used only when CercaDestinatarioDefault is true; otherwise
            // CodDestinatario stays null.
            dvf.CodDestinatario = (!CercaDestinatarioDefault) ? null : GetDestinatarioFatturaDefault(CodPratica);
            dvf.Archiviata = false;
            dvf.Stato = (long)FattureParcelle.StatiFattura.Modificabile;

			return dvf;
        }

        public static long? GetDestinatarioFatturaDefault(long CodPratica)
        {
            //CERCO A CHI DEVO INTESTARE LA FATTURA 
            string QueryTipologie = "SELECT TOP 1 CodUtente FROM LinkParti WHERE IntestatarioPratica = 1 AND CodPratica = " + CodPratica.ToString() + " AND CodTipoUtente = 1";

            // Returns the first user linked to the practice with IntestatarioPratica = 1 and
            // CodTipoUtente = 1, or null. TOP 1 has no ORDER BY, so when several rows match, which
            // one comes back is not fixed.
            DataTable DT = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, QueryTipologie);
            if (DT.Rows.Count > 0)
                return Convert.ToInt64(DT.Rows[0]["CodUtente"]);
            else
                return null;
        }
        private static bool PossoGenerareFattura(List<VoceFattura> VociDocumentoDaTrasformare, List<Acconto> AccontiDocumentoDaTrasformare, Tipologia TipoDocumentoDiProvenienza)
        {
            // Refuses the conversion with a message when any linked item is already in a document
            // of type Fattura, or any deducted deposit is already deducted in one. Items without
            // IdCompensoPratica are not checked.
            if (VoceCompenso.AlmenoUnoInseritoInDocumento(VociDocumentoDaTrasformare.Where(voce => voce.IdCompensoPratica != null).Select(voce => voce.IdCompensoPratica.Value).ToList(), Tipologia.Fattura))
            {
                MessageBox.Show("Non è possibile generare la fattura poichè almeno una voce inserita nella " + TipologiaToString(TipoDocumentoDiProvenienza) + " è già stata contabilizzata in altra Fattura esistente.", "Impossibile generare la Fattura", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (Acconto.AlmenoUnoDetrattoInDocumento(AccontiDocumentoDaTrasformare.Select(voce => voce.ID).ToList(), Tipologia.Fattura))
            {
                MessageBox.Show("Non è possibile generare la fattura poichè almeno un acconto inserito nella " + TipologiaToString(TipoDocumentoDiProvenienza) + " è già stato contabilizzato in un altra Fattura esistente.", "Impossibile generare la Fattura", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        private static bool PossoGenerareFatturaCliente(List<VoceFatturaCliente> VociDocumentoDaTrasformare, List<AccontoCliente> AccontiDocumentoDaTrasformare, Tipologia TipoDocumentoDiProvenienza)
        {
            // Client-side counterpart of PossoGenerareFattura, checked against client tariff
            // entries and client deposits.
            if (VoceCompensoCliente.AlmenoUnoInseritoInDocumento(VociDocumentoDaTrasformare.Where(voce => voce.IdCompensoCliente != null).Select(voce => voce.IdCompensoCliente.Value).ToList(), Tipologia.Fattura))
            {
                MessageBox.Show("Non è possibile generare la fattura poichè almeno una voce inserita nella " + TipologiaToString(TipoDocumentoDiProvenienza) + " è già stata contabilizzata in altra Fattura esistente.", "Impossibile generare la Fattura", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (AccontoCliente.AlmenoUnoDetrattoInDocumento(AccontiDocumentoDaTrasformare.Select(voce => voce.ID).ToList(), Tipologia.Fattura))
            {
                MessageBox.Show("Non è possibile generare la fattura poichè almeno un acconto inserito nella " + TipologiaToString(TipoDocumentoDiProvenienza) + " è già stato contabilizzato in un altra Fattura esistente.", "Impossibile generare la Fattura", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        //Genera una fattura da una proforma o una nota e la salva già dentro la cartella generata
        public static Fattura GeneraFatturaCorrispondenteAndArchivia(Fattura DaTrasformare, bool daPratica)
        {
            // Steps: reject other types with an exception; load items and deductions; return null
            // if PossoGenerareFattura refuses; number the new Fattura in today's year for the same
            // holder; insert it. The insert uses empty text, not archived, the source ID as
            // IdProformaOriginaria, and the source's Stato, options, recipient and settings. Only
            // after a successful insert is the source archived and linked and its items and
            // deductions copied. The results of those follow-up writes are not checked.
            if (DaTrasformare.Tipo != Tipologia.FatturaProforma && DaTrasformare.Tipo != Tipologia.ParcellaDaDepositare)
                throw new Exception("La fattura passata non è una " + TipologiaToString(Tipologia.FatturaProforma) + " nè una " + TipologiaToString(Tipologia.ParcellaDaDepositare));

            List<VoceFattura> VociDocumentoDaTrasformare = DaTrasformare.GetVociFattura();
            List<Acconto> AccontiDocumentoDaTrasformare = DaTrasformare.GetAccontiInDetrazione();

            //Se non venisse generata la Fattura, pace
            if (!PossoGenerareFattura(VociDocumentoDaTrasformare, AccontiDocumentoDaTrasformare, DaTrasformare.Tipo))
                return null;

            DateTime DataCreazioneFattura = DateTime.Today;
            Tipologia TipoFatturaDelDocumentoCorrispondente = Tipologia.Fattura;
            // The number is computed before the insert, from the current year's documents in the
            // Fattura group and the same holder scope.
            string Numero = GetNuovoNumeroFattura(DaTrasformare.CodIntestatario, DataCreazioneFattura.Year, TipoFatturaDelDocumentoCorrispondente, null);

            //Se non c'è una Fattura salvata con la numerazione in conflitto (Il controllo è eseguito direttamente da SalvaFatturaSulDb, perchè lo stesso controllo va fatto anche per la Fattura di Acconto)
            long? IdfatturaSalvata = InsertIntoDatabase(DaTrasformare.CodPratica, TipoFatturaDelDocumentoCorrispondente, Numero, DataCreazioneFattura, "", DaTrasformare.IdSettingsFatturazione, DaTrasformare.OpzioniMostraAcconti, DaTrasformare.OpzioniMostraTestata, DaTrasformare.OpzioniUsaIndirizzoStudio, DaTrasformare.CodIntestatario, DaTrasformare.CodDestinatario, false, DaTrasformare.ID, DaTrasformare.SpeseGenerali, DaTrasformare.RifAmministrazione, DaTrasformare.Causale, DaTrasformare.Stato);
            if (IdfatturaSalvata != null) //Se il salvataggio è andato a buon fine posso però dire alla proforma di archiviarsi (serve per evitare di dover importare una fattura quando alcuni dei dati della fattura sono errati al momento della trasformazione, tipo errore del destinatario o errore sul numero della fattura)
            {
                //Archivio la fattura e le assegno il nuovo riferimento corrispondente
                UpdateIntoDatabase(DaTrasformare.ID, true, IdfatturaSalvata);

                // Copio le voci sulla nuova Fattura
                List<string> Queries = new List<string>();
                // Items are copied with their invoice ID pointing at the new document. No DELETE
                // is needed because the new document has no items yet.
                List<List<OleDbParameter>> ElencoParametri = new List<List<OleDbParameter>>(VociDocumentoDaTrasformare.Count);
                foreach (VoceFattura Voce in VociDocumentoDaTrasformare)
                {
                    QueryConParametri QueryEStringa = VoceFattura.GeneraQueryInsertIntoDatabase(Voce, (long)IdfatturaSalvata);

                    Queries.Add(QueryEStringa.Query);
                    ElencoParametri.Add(QueryEStringa.Parametri);
                }
                // Runs the item copies as one batch; its result is not checked.
                DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, ElencoParametri);

                //Salva gli acconti in detrazione
                SalvaAccontiInDetrazione(AccontiDocumentoDaTrasformare, (long)IdfatturaSalvata);
            }

            if (IdfatturaSalvata == null)
                return null; //Se non si riesce a salvare la nuova fattura creata dalla Fattura originaria dico all'utente che la fattura non è stata trasformata

            // GetById applies the visibility filter, and the reloaded object comes with its
            // payments loaded.
            return GetById((long)IdfatturaSalvata, daPratica);
        }
		//Genera una fattura da una proforma o una nota e la salva già dentro la cartella generata
		public static Fattura GeneraFatturaCorrispondenteAndArchiviaCliente(Fattura DaTrasformare, bool daPratica)
		{
			// Client-side twin of the conversion, using the client items, client deductions and
			// PossoGenerareFatturaCliente, and the same insert and archive steps.
			if (DaTrasformare.Tipo != Tipologia.FatturaProforma && DaTrasformare.Tipo != Tipologia.ParcellaDaDepositare)
				throw new Exception("La fattura passata non è una " + TipologiaToString(Tipologia.FatturaProforma) + " nè una " + TipologiaToString(Tipologia.ParcellaDaDepositare));

			List<VoceFatturaCliente> VociDocumentoDaTrasformare = DaTrasformare.GetVociFatturaCliente();
			List<AccontoCliente> AccontiDocumentoDaTrasformare = DaTrasformare.GetAccontiInDetrazioneCliente();

			//Se non venisse generata la Fattura, pace
			if (!PossoGenerareFatturaCliente(VociDocumentoDaTrasformare, AccontiDocumentoDaTrasformare, DaTrasformare.Tipo))
				return null;

			DateTime DataCreazioneFattura = DateTime.Today;
			Tipologia TipoFatturaDelDocumentoCorrispondente = Tipologia.Fattura;
			string Numero = GetNuovoNumeroFattura(DaTrasformare.CodIntestatario, DataCreazioneFattura.Year, TipoFatturaDelDocumentoCorrispondente, null);

			//Se non c'è una Fattura salvata con la numerazione in conflitto (Il controllo è eseguito direttamente da SalvaFatturaSulDb, perchè lo stesso controllo va fatto anche per la Fattura di Acconto)
			long? IdfatturaSalvata = InsertIntoDatabase(DaTrasformare.CodPratica, TipoFatturaDelDocumentoCorrispondente, Numero, DataCreazioneFattura, "", DaTrasformare.IdSettingsFatturazione, DaTrasformare.OpzioniMostraAcconti, DaTrasformare.OpzioniMostraTestata, DaTrasformare.OpzioniUsaIndirizzoStudio, DaTrasformare.CodIntestatario, DaTrasformare.CodDestinatario, false, DaTrasformare.ID, DaTrasformare.SpeseGenerali, DaTrasformare.RifAmministrazione, DaTrasformare.Causale, DaTrasformare.Stato);
			if (IdfatturaSalvata != null) //Se il salvataggio è andato a buon fine posso però dire alla proforma di archiviarsi (serve per evitare di dover importare una fattura quando alcuni dei dati della fattura sono errati al momento della trasformazione, tipo errore del destinatario o errore sul numero della fattura)
			{
				//Archivio la fattura e le assegno il nuovo riferimento corrispondente
				UpdateIntoDatabase(DaTrasformare.ID, true, IdfatturaSalvata);

				// Copio le voci sulla nuova Fattura
				List<string> Queries = new List<string>();
				List<List<OleDbParameter>> ElencoParametri = new List<List<OleDbParameter>>(VociDocumentoDaTrasformare.Count);
				foreach (VoceFatturaCliente Voce in VociDocumentoDaTrasformare)
				{
					QueryConParametri QueryEStringa = VoceFatturaCliente.GeneraQueryInsertIntoDatabase(Voce, (long)IdfatturaSalvata);

					Queries.Add(QueryEStringa.Query);
					ElencoParametri.Add(QueryEStringa.Parametri);
				}
				DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Queries, ElencoParametri);

				//Salva gli acconti in detrazione
				SalvaAccontiInDetrazioneCliente(AccontiDocumentoDaTrasformare, (long)IdfatturaSalvata);
			}

			if (IdfatturaSalvata == null)
				return null; //Se non si riesce a salvare la nuova fattura creata dalla Fattura originaria dico all'utente che la fattura non è stata trasformata

			return GetById((long)IdfatturaSalvata, daPratica);
		}

		/// <summary>
		/// Funzione che confronta i SettingsFatturazione associati alla fattura con gli attuali settings dell'intestatario. Se li trova diversi, da la possibilità all'utente di aggiornarli.
		/// </summary>
		public bool AggiornaSettingsFatturazioneSeSonoCambiati()
        {
            // Only documents with a holder are checked. A different settings ID alone does not
            // prompt the user; the question appears only when ValoriUguali reports different
            // values.
            if (this.CodIntestatario != null)
            {
                SettingsTariffazione SettingsFatturazioneAttualiIntestatario = SettingsTariffazione.GetSettingsFatturazione_Utente(this.CodIntestatario.Value);
                if (SettingsFatturazioneAttualiIntestatario.ID != this.IdSettingsFatturazione)
                {
                    SettingsTariffazione SettingsFatturazioneUsatiSullaFattura = SettingsTariffazione.GetSettingsFatturazione(this.IdSettingsFatturazione);
                    if (!SettingsFatturazioneAttualiIntestatario.ValoriUguali(SettingsFatturazioneUsatiSullaFattura))
                    {
                        DialogResult Scelta = MessageBox.Show("Le attuali impostazioni relative alla Fatturazione dell'intestatario sono diverse rispetto a quelle utilizzate in questa " + TipologiaToString(this.Tipo) + ":\n\nSi desidera utilizzare le nuove impostazioni?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (Scelta == DialogResult.Yes)
                        {
                            // On Yes and a successful update, the stored amounts are cleared
                            // (which also empties Testo), the in-memory settings ID is updated and
                            // true is returned. Every other path returns false. The in-memory
                            // amount fields keep their old values.
                            if (Fattura.UpdateIntoDatabase(this.ID, SettingsFatturazioneAttualiIntestatario.ID))
                            {
                                //Azzero gli importi perchè con un nuovo settings di fatturazione potrei dover calcolare nuovi importi e quindi devo impedire il riutilizzo di valori stantii non idonei alla corretta parcellazione
                                Fattura.AzzeraImportiSulDatabase(this.ID);

                                MessageBox.Show("Impostazioni aggiornate", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.IdSettingsFatturazione = SettingsFatturazioneAttualiIntestatario.ID;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
		/// <summary>
		/// Funzione usata per disabilitare l'effetto automerzo degli acconti
		/// </summary>
		public bool ImportiValorizzati()
		{
			// True only when a total exists and at least one component exists. Zero amounts are
			// stored as NULL, so a document saved with a total and all components zero reads back
			// as not valued.
			return TotaleImporto != null && (ImportoSpeseEsenti != null || ImportoImponibile != null || ImportoCassaAvvocati != null || ImportoIVA != null || ImportoRitenutaAcconto != null);
		}

		/// <summary>
		/// Stamp data for a document. A document without a paid stamp has MarcaBollo set to null
		/// rather than to an instance.
		/// </summary>
		public class MarcaDaBollo
		{
			public static MarcaDaBollo GetFromDb(DataRow RecordDb)
			{
				// MarcaDaBollo_Pagata must not be NULL, because it goes through Convert.ToBoolean.
				if (!Convert.ToBoolean(RecordDb["MarcaDaBollo_Pagata"]))
					return null;

				return new MarcaDaBollo(RecordDb);
			}
			public static MarcaDaBollo GetMarcaDaBollo(bool MarcaDaBolloPagata, Tipologia Tipo, string IdMarcaDaBollo)
			{
				// Returns null when the stamp is not paid; otherwise it uses the constructor that
				// clears the ID for virtual stamps.
				if (!MarcaDaBolloPagata)
					return null;

				return new MarcaDaBollo(Tipo, IdMarcaDaBollo);
			}

			/// <summary>
			/// Inside MarcaDaBollo this enum hides Fattura.Tipologia, so Tipo here and in
			/// GetMarcaDaBollo means the stamp kind. Values are stored as short in
			/// MarcaDaBollo_Tipologia.
			/// </summary>
			public enum Tipologia : short
			{
				Cartacea = 1,
				Virtuale = 2
			}
			public Tipologia Tipo; public string IdMarcaDaBollo;
			public MarcaDaBollo(DataRow RecordDb)
			{
				// The type column must hold a value, because Convert.ToInt16 is applied to it.
				this.IdMarcaDaBollo = RecordDb["MarcaDaBollo_ID"].ToString();
				this.Tipo = (Tipologia)Convert.ToInt16(RecordDb["MarcaDaBollo_Tipologia"]);
			}
			public MarcaDaBollo(Tipologia Tipo, string IdMarcaDaBollo)
			{
				this.Tipo = Tipo;
				// The stamp ID is kept, trimmed, only for Cartacea; for Virtuale it is always
				// empty. For Cartacea, IdMarcaDaBollo must not be null, because Trim is called on
				// it.
				this.IdMarcaDaBollo = (this.Tipo == Tipologia.Cartacea ? IdMarcaDaBollo.Trim() : "");
			}
		}

		/// <summary>
		/// Stored as short in FattureParcelle.Tipologia, and the numbers also appear in the SQL
		/// built by GetQueryClausolaTipologiaPerNumerazione, so existing values must keep their
		/// numbers. The Description texts are what TipologiaToString returns and what the error
		/// messages show.
		/// </summary>
		public enum Tipologia : short
		{
			[Description("Fattura")]
			Fattura = 1,
			[Description("Fattura proforma")]
			FatturaProforma = 2,
			[Description("Nota da depositare")]
			ParcellaDaDepositare = 3,
			[Description("Fattura di acconto")]
			FatturaDiAcconto = 4,
			[Description("Ricevuta di acconto")]
			RicevutaDiAcconto = 5,
			[Description("Nota di credito")]
			NotaDiCredito = 6,
			[Description("Parcella")]
			Parcella = 7,
			[Description("Parcella di acconto")]
			ParcellaDiAcconto = 8
		}
	}
}
