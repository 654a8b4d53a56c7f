/*
 * Holds one foro record of a pratica as stored in the StoricoPwForo history table, builds a
 * parameterised INSERT for it and turns two snapshots into readable change lines. An instance is
 * built either from explicit values or from a DataRow whose column names match the table.
 * InserisciQuery appends the SQL text and its parameter list to two caller-owned lists, which stay
 * index-aligned. GetCambiamentiTestuali compares a previous and a current snapshot field by field
 * and returns lines with bold labels, or a full summary when there is no previous snapshot. The
 * private getters pass values through Commons.GetStringOrEmptySimbol before they are shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities.StoricoPw
{
    public class ForoPratica
    {
        /// <summary>
        /// Identifiers written as the first columns of the StoricoPwForo row; none of them takes
        /// part in GetCambiamentiTestuali.
        /// </summary>
        public long IdInterrogazione, CodPratica, IdForo;
        public bool PostSincronizzazione;
        /// <summary>
        /// Stored in the table as a short: the DataRow constructor reads it with Convert.ToInt16
        /// and casts, and InserisciQuery casts it back to short.
        /// </summary>
        public Commons.Operazione OperazioneEffettuata;
        /// <summary>
        /// NomeForo maps to the table column Foro, not NomeForo; when built from a DataRow a DB
        /// null becomes an empty string, because DBNull.ToString returns "".
        /// </summary>
        public string NomeForo, Giudice, Sezione, NumeroRuolo, SubProcedimento, DescRuolo, DescMateria, DescOggetto, Grado, Rito;
        public long CodForo;

        #region Costruttori
        /// <summary>
        /// Copies every argument into the same-named field without checks, so null strings stay
        /// null here, unlike the DataRow path.
        /// </summary>
        public ForoPratica (
            long IdInterrogazione,
            bool PostSincronizzazione,
            Commons.Operazione OperazioneEffettuata,
            long CodPratica,
            long IdForo,
            string NomeForo,
            string Giudice,
            string Sezione,
            string NumeroRuolo,
            string SubProcedimento,
            string DescRuolo,
            string DescMateria,
            string DescOggetto,
            string Grado,
            string Rito,
            long CodForo)
        {
            this.IdInterrogazione = IdInterrogazione;
            this.PostSincronizzazione = PostSincronizzazione;
            this.OperazioneEffettuata = OperazioneEffettuata;
            this.CodPratica = CodPratica;
            this.IdForo = IdForo;
            this.NomeForo = NomeForo;
            this.Giudice = Giudice;
            this.Sezione = Sezione;
            this.NumeroRuolo = NumeroRuolo;
            this.SubProcedimento = SubProcedimento;
            this.DescRuolo = DescRuolo;
            this.DescMateria = DescMateria;
            this.DescOggetto = DescOggetto;
            this.Grado = Grado;
            this.Rito = Rito;
            this.CodForo = CodForo;
        }

        /// <summary>
        /// Reads each column by name. Numeric and boolean columns go through Convert, so a DB null
        /// in any of them throws InvalidCastException, while text columns never end up null.
        /// </summary>
        public ForoPratica (DataRow RigaDb) :
            this(Convert.ToInt64(RigaDb["IdInterrogazione"]),
            Convert.ToBoolean(RigaDb["PostSincronizzazione"]),
            (Commons.Operazione) Convert.ToInt16(RigaDb["OperazioneEffettuata"]),
            Convert.ToInt64(RigaDb["CodPratica"]),
            Convert.ToInt64(RigaDb["IdForo"]),
            RigaDb["Foro"].ToString(),
            RigaDb["Giudice"].ToString(),
            RigaDb["Sezione"].ToString(),
            RigaDb["NumeroRuolo"].ToString(),
            RigaDb["SubProcedimento"].ToString(),
            RigaDb["DescRuolo"].ToString(),
            RigaDb["DescMateria"].ToString(),
            RigaDb["DescOggetto"].ToString(),
            RigaDb["Grado"].ToString(),
            RigaDb["Rito"].ToString(),
            Convert.ToInt64(RigaDb["CodForo"])
            ) { }
        #endregion

        #region Account
        /// <summary>
        /// Builds the INSERT and its parameters but runs nothing: it appends one query and one
        /// parameter list, so QueryList[i] and Parametri[i] always describe the same statement as
        /// long as callers add to both lists only through methods like this.
        /// </summary>
        public void InserisciQuery (List <string> QueryList, List <List <OleDbParameter>> Parametri)
        {
            string Query = "INSERT INTO StoricoPwForo (" +
                "IdInterrogazione, " +
                "PostSincronizzazione, " +
                "OperazioneEffettuata, " +
                "IdForo, " +
                "CodPratica, " +
                "Foro, " +
                "Giudice, " +
                "Sezione, " +
                "NumeroRuolo, " +
                "DescRuolo, " +
                "DescMateria, " +
                "DescOggetto, " +
                "Grado, " +
                "Rito, " +
                "SubProcedimento, " +
                "CodForo" +
                ") VALUES (" +
                "@IdInterrogazione, " +
                "@PostSincronizzazione, " +
                "@OperazioneEffettuata, " +
                "@IdForo, " +
                "@CodPratica, " +
                "@Foro, " +
                "@Giudice, " +
                "@Sezione, " +
                "@NumeroRuolo, " +
                "@DescRuolo, " +
                "@DescMateria, " +
                "@DescOggetto, " +
                "@Grado, " +
                "@Rito, " +
                "@SubProcedimento, " +
                "@CodForo" +
                ") ";
            // OleDb binds parameters by position rather than by name, so the Add order below must
            // match the order of the @ placeholders in the VALUES clause, including IdForo coming
            // before CodPratica.
            List <OleDbParameter> ListaParam = new List <OleDbParameter>(20);

            ListaParam.Add(new OleDbParameter("IdInterrogazione", IdInterrogazione));
            ListaParam.Add(new OleDbParameter("PostSincronizzazione", PostSincronizzazione));
            // Cast to short to match how the DataRow constructor reads the column back.
            ListaParam.Add(new OleDbParameter("OperazioneEffettuata", (short) OperazioneEffettuata));
            ListaParam.Add(new OleDbParameter("IdForo", IdForo));
            ListaParam.Add(new OleDbParameter("CodPratica", CodPratica));
            ListaParam.Add(new OleDbParameter("Foro", NomeForo));
            ListaParam.Add(new OleDbParameter("Giudice", Giudice));
            ListaParam.Add(new OleDbParameter("Sezione", Sezione));
            ListaParam.Add(new OleDbParameter("NumeroRuolo", NumeroRuolo));
            ListaParam.Add(new OleDbParameter("DescRuolo", DescRuolo));
            ListaParam.Add(new OleDbParameter("DescMateria", DescMateria));
            ListaParam.Add(new OleDbParameter("DescOggetto", DescOggetto));
            ListaParam.Add(new OleDbParameter("Grado", Grado));
            ListaParam.Add(new OleDbParameter("Rito", Rito));
            ListaParam.Add(new OleDbParameter("SubProcedimento", SubProcedimento));
            ListaParam.Add(new OleDbParameter("CodForo", CodForo));
            QueryList.Add(Query);
            Parametri.Add(ListaParam);
        }
        #endregion Account

        /// <summary>
        /// Returns an empty list when Dopo is null. When both are present only NomeForo, Giudice,
        /// Sezione, Rito, Grado, DescRuolo, DescMateria and DescOggetto are compared, so a change
        /// in NumeroRuolo, SubProcedimento or CodForo yields no line. Each line is label, old
        /// value, bold arrow, new value.
        /// </summary>
        public static List <string> GetCambiamentiTestuali (ForoPratica Prima, ForoPratica Dopo)
        {
            List <string> Attuali = new List <string>();
            if (Prima != null && Dopo != null)
            {
                // String != compares by value and null differs from "", so a field going from null
                // to empty is still reported as a change.
                if (Prima.NomeForo != Dopo.NomeForo)
                    Attuali.Add("<b>Nome del foro cambiato: </b>" + Prima.NomeForo + "<b>  =>  </b>" + Dopo.NomeForo);
                if (Prima.Giudice != Dopo.Giudice)
                    Attuali.Add("<b>Giudice cambiato: </b>" + Prima.GetGiudice() + "<b>  =>  </b>" + Dopo.GetGiudice());
                if (Prima.Sezione != Dopo.Sezione)
                    Attuali.Add("<b>Sezione cambiata: </b>" + Prima.GetSezione() + "<b>  =>  </b>" + Dopo.GetSezione());
                if (Prima.Rito != Dopo.Rito)
                    Attuali.Add("<b>Rito cambiato: </b>" + Prima.GetRito() + "<b>  =>  </b>" + Dopo.GetRito());
                if (Prima.Grado != Dopo.Grado)
                    Attuali.Add("<b>Grado cambiato: </b>" + Prima.GetGrado() + "<b>  =>  </b>" + Dopo.GetGrado());
                if (Prima.DescRuolo != Dopo.DescRuolo)
                    Attuali.Add("<b>Descrizione Ruolo cambiata: </b>" + Prima.GetDescRuolo() + "<b>  =>  </b>" + Dopo.GetDescRuolo());
                if (Prima.DescMateria != Dopo.DescMateria)
                    Attuali.Add("<b>Descrizione Materia cambiata: </b>" + Prima.GetDescMateria() + "<b>  =>  </b>" + Dopo.GetDescMateria());
                if (Prima.DescOggetto != Dopo.DescOggetto)
                    Attuali.Add("<b>Descrizione Oggetto cambiata: </b>" + Prima.GetDescOggetto() + "<b>  =>  </b>" + Dopo.GetDescOggetto());
            } //fine if presenza prima
            else if (Dopo != null)
            {
                #region Primo inserimento Polisweb
                // With no previous snapshot every descriptive field is listed, including
                // NumeroRuolo; SubProcedimento is left out when it is null, empty or whitespace.
                Attuali.Add("<b>Numero di ruolo: </b>" + Dopo.NumeroRuolo);
                if (!string.IsNullOrWhiteSpace(Dopo.SubProcedimento))
                    Attuali.Add("<b>SubProcedimento: </b>" + Dopo.SubProcedimento);
                Attuali.Add("<b>Nome ufficio: </b>" + Dopo.NomeForo);
                // The first-insertion summary formats Giudice with CapitalizeEveryWord and the
                // other fields with CapitalizeFirstLetter, while the change lines above use the
                // private getters instead.
                Attuali.Add("<b>Giudice: </b>" + Dopo.Giudice.CapitalizeEveryWord(true));
                Attuali.Add("<b>Sezione: </b>" + Dopo.Sezione.CapitalizeFirstLetter(true));
                Attuali.Add("<b>Rito: </b>" + Dopo.Rito.CapitalizeFirstLetter(true));
                Attuali.Add("<b>Grado: </b>" + Dopo.Grado.CapitalizeFirstLetter(true));
                Attuali.Add("<b>Desc. ruolo: </b>" + Dopo.DescRuolo.CapitalizeFirstLetter(true));
                Attuali.Add("<b>Desc. materia: </b>" + Dopo.DescMateria.CapitalizeFirstLetter(true));
                Attuali.Add("<b>Desc. oggetto: </b>" + Dopo.DescOggetto.CapitalizeFirstLetter(true));
                #endregion
            } //fine if Adesso
            return Attuali;
        }

        #region Funzioni private

        /// <summary>
        /// Each getter hands its field to Commons.GetStringOrEmptySimbol, so both sides of a change
        /// line get the same display treatment.
        /// </summary>
        private string GetGiudice ()
        {
            return Commons.GetStringOrEmptySimbol(Giudice);
        }
        private string GetSezione ()
        {
            return Commons.GetStringOrEmptySimbol(Sezione);
        }
        private string GetRito ()
        {
            return Commons.GetStringOrEmptySimbol(Rito);
        }
        private string GetGrado ()
        {
            return Commons.GetStringOrEmptySimbol(Grado);
        }
        private string GetDescMateria ()
        {
            return Commons.GetStringOrEmptySimbol(DescMateria);
        }
        private string GetDescRuolo ()
        {
            return Commons.GetStringOrEmptySimbol(DescRuolo);
        }
        private string GetDescOggetto ()
        {
            return Commons.GetStringOrEmptySimbol(DescOggetto);
        }

        #endregion
    }
}
