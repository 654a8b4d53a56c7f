/*
 * Holds one StoricoPwScadenze record, built either from explicit values or from a DataRow read
 * from that table, and can turn itself back into a parameterized INSERT. InserisciQuery does not
 * touch the database: it appends the SQL text and its parameter list to two caller-owned lists.
 * Because it adds to both lists together, entry i of one belongs to entry i of the other.
 */
using static Utilities.VarUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using static Utilities.StoricoPw.Commons;

namespace Utilities.StoricoPw {
	public class ScadenzaPratica {
		#region Variabili

        /// <summary>
        /// Each field matches a same-named column of StoricoPwScadenze, except TipologiaScadenza,
        /// which is stored through its CodTipoScadenza.
        /// </summary>
        public long IdInterrogazione;
        public bool PostSincronizzazione;
		/// <summary>
		/// OperazioneEffettuata, Priorita and Stato are written as Int16 by InserisciQuery and read
		/// back through a cast from Int16.
		/// </summary>
		public OperazioneScadenza OperazioneEffettuata;

		public long CodPratica;
		public long CodUtente;
		public long IdScadenza;
        public bool Allarme;
        /// <summary>
        /// The DataRow constructor's Convert.ToInt16 throws OverflowException for a stored value
        /// outside -32768..32767.
        /// </summary>
        public Int16 GiorniPrimaAllarme;
        public string DescrizioneScadenza;
        public DateTime DataOraScadenza;
        public PrioritàScadenza Priorita;
        public TipoScadenza TipologiaScadenza;
        public StatoScadenza Stato;
        public string UfficioCompetente;
        public DateTime DataOraInsertDbPW;
        public string GiudicePW;
        public bool AnnullataDalPW;
        public string NoteScadenza;

		#endregion

        //Costruttore
        public ScadenzaPratica(long IdInterrogazione, bool PostSincronizzazione, OperazioneScadenza OperazioneEffettuata, long CodPratica, long CodUtente, long IdScadenza, bool Allarme, Int16 GiorniPrimaAllarme, string DescrizioneScadenza, DateTime DataOraScadenza, PrioritàScadenza Priorita, TipoScadenza TipologiaScadenza, StatoScadenza Stato, string UfficioCompetente, DateTime DataOraInsertDbPW, string GiudicePW, bool AnnullataDalPW, string NoteScadenza)
        {
            this.IdInterrogazione = IdInterrogazione;
            this.PostSincronizzazione = PostSincronizzazione;
            this.OperazioneEffettuata = OperazioneEffettuata;
            this.CodPratica = CodPratica;
            this.CodUtente = CodUtente;
            this.IdScadenza = IdScadenza;
            this.Allarme = Allarme;
            this.GiorniPrimaAllarme = GiorniPrimaAllarme;
            this.DescrizioneScadenza = DescrizioneScadenza;
            this.DataOraScadenza = DataOraScadenza;
            this.Priorita = Priorita;
            this.TipologiaScadenza = TipologiaScadenza;
            this.Stato = Stato;
            this.UfficioCompetente = UfficioCompetente;
            this.DataOraInsertDbPW = DataOraInsertDbPW;
            this.GiudicePW = GiudicePW;
            this.AnnullataDalPW = AnnullataDalPW;
            this.NoteScadenza = NoteScadenza;

        }

        /// <summary>
        /// Reads each column by name and converts it. Text columns go through ToString, so a DBNull
        /// becomes an empty string, whereas a DBNull in a numeric, boolean or date column makes
        /// Convert throw InvalidCastException. TipologiaScadenza is rebuilt from its stored code
        /// with GetByCodTipoScadenza.
        /// </summary>
        public ScadenzaPratica(DataRow RigaDb)
            : this(
                Convert.ToInt64(RigaDb["IdInterrogazione"]), 
                Convert.ToBoolean(RigaDb["PostSincronizzazione"]), 
                (OperazioneScadenza)Convert.ToInt16(RigaDb["OperazioneEffettuata"]), 
                Convert.ToInt64(RigaDb["CodPratica"]), 
                Convert.ToInt64(RigaDb["CodUtente"]), 
                Convert.ToInt64(RigaDb["IdScadenza"]), 
                Convert.ToBoolean(RigaDb["Allarme"]), 
                Convert.ToInt16(RigaDb["GiorniPrimaAllarme"]), 
                RigaDb["DescrizioneScadenza"].ToString(), 
                Convert.ToDateTime(RigaDb["DataOraScadenza"]), 
                (PrioritàScadenza)Convert.ToInt16(RigaDb["Priorita"]), 
                TipoScadenza.GetByCodTipoScadenza(Convert.ToInt16(RigaDb["CodTipoScadenza"])), 
                (StatoScadenza)Convert.ToInt16(RigaDb["Stato"]), 
                RigaDb["UfficioCompetente"].ToString(), 
                Convert.ToDateTime(RigaDb["DataOraInsertDbPW"]), 
                RigaDb["GiudicePW"].ToString(), 
                Convert.ToBoolean(RigaDb["AnnullataDalPW"]), 
                RigaDb["NoteScadenza"].ToString()
             )
		{ }

        /// <summary>
        /// Appends one SQL string to QueryList and its 18 parameters, as one list, to Parametri, so
        /// the two lists grow by one entry each per call.
        /// </summary>
        public void InserisciQuery(List<string> QueryList, List<List<OleDbParameter>> Parametri)
        {
			String sql = "INSERT INTO StoricoPwScadenze (IdInterrogazione, PostSincronizzazione, OperazioneEffettuata, " +
												 "CodPratica, CodUtente, IdScadenza, Allarme, GiorniPrimaAllarme, DescrizioneScadenza, " +
                                                 "DataOraScadenza, Priorita, CodTipoScadenza, Stato, UfficioCompetente, DataOraInsertDbPW, " +
                                                 "GiudicePW, AnnullataDalPW, NoteScadenza) " +
						"VALUES (@IdInterrogazione, @PostSincronizzazione, @OperazioneEffettuata, " +
										"@CodPratica, @CodUtente, @IdScadenza, @Allarme, @GiorniPrimaAllarme, @DescrizioneScadenza, " +
                                        "@DataOraScadenza, @Priorita, @CodTipoScadenza, @Stato, @UfficioCompetente, @DataOraInsertDbPW, " +
                                        "@GiudicePW, @AnnullataDalPW, @NoteScadenza)";

			List<OleDbParameter> listaParametri = new List<OleDbParameter>(20);

            // OLE DB binds parameters by position, not by name, so these Add calls must follow the
            // column order of the VALUES clause. Reordering one line would store its value in
            // another column.
            listaParametri.Add(new OleDbParameter("IdInterrogazione", this.IdInterrogazione));
            listaParametri.Add(new OleDbParameter("PostSincronizzazione", this.PostSincronizzazione));
            listaParametri.Add(new OleDbParameter("OperazioneEffettuata", (Int16)this.OperazioneEffettuata));
            listaParametri.Add(new OleDbParameter("CodPratica", this.CodPratica));
			listaParametri.Add(new OleDbParameter("CodUtente", this.CodUtente));
			listaParametri.Add(new OleDbParameter("IdScadenza", this.IdScadenza));
			// Allarme is sent as byte 1 or 0, while PostSincronizzazione and AnnullataDalPW are
			// sent as bool.
			listaParametri.Add(new OleDbParameter("Allarme", this.Allarme ? (byte)1 : (byte)0));
            listaParametri.Add(new OleDbParameter("GiorniPrimaAllarme", this.GiorniPrimaAllarme));
			listaParametri.Add(new OleDbParameter("DescrizioneScadenza", this.DescrizioneScadenza));
            listaParametri.Add(new OleDbParameter("DataOraScadenza", this.DataOraScadenza));
            listaParametri.Add(new OleDbParameter("Priorita", (Int16)this.Priorita));
            // Only the code of TipologiaScadenza is stored; the DataRow constructor turns it back
            // into an object.
            listaParametri.Add(new OleDbParameter("CodTipoScadenza", this.TipologiaScadenza.CodTipoScadenza));
            listaParametri.Add(new OleDbParameter("Stato", (Int16)this.Stato));
            listaParametri.Add(new OleDbParameter("UfficioCompetente", this.UfficioCompetente));
			listaParametri.Add(new OleDbParameter("DataOraInsertDbPW", this.DataOraInsertDbPW));
			listaParametri.Add(new OleDbParameter("GiudicePW", this.GiudicePW));
            listaParametri.Add(new OleDbParameter("AnnullataDalPW", this.AnnullataDalPW));
            listaParametri.Add(new OleDbParameter("NoteScadenza", this.NoteScadenza));

			// The SQL and its parameters are added together, which keeps QueryList.Count equal to
			// Parametri.Count whenever both start equal.
			QueryList.Add(sql);
			Parametri.Add(listaParametri);
		}

    }
}
