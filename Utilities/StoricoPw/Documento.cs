/*
 * A document or attachment saved by one Polisweb query, held as a row of StoricoPwDocumenti. It is
 * built either from explicit values or from a DataRow of that table, gives two display cells for
 * the summary, and appends its INSERT statement and parameters to lists the caller runs later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities.StoricoPw
{
    /// <summary>Un documento (o allegato) del fascicolo scaricato da un'interrogazione Polisweb (tabella StoricoPwDocumenti).</summary>
    public class Documento
    {
        /// <summary>
        /// Stored as a short in the FlagPolisweb column.
        /// </summary>
        public enum Tipologia : short { Documento = 1, Allegato = 2 }

        public long IdInterrogazione, CodPratica, IdDocumentoAgenda;
        public Commons.Operazione OperazioneEffettuata;
        public string Descrizione, NomeFile, IdDocumentoPolisweb, IdAllegatoPolisweb, Autore;
        public DateTime Data;
        public Tipologia FlagPolisweb;
        public bool OriginalePW, Scaricato;

        public Documento(long IdInterrogazione, Commons.Operazione OperazioneEffettuata, long CodPratica, long IdDocumentoAgenda, string Descrizione,
            DateTime Data, string NomeFile, Tipologia FlagPolisweb, string IdDocumentoPolisweb, string IdAllegatoPolisweb, string Autore, bool OriginalePW, bool Scaricato)
        {
            this.IdInterrogazione = IdInterrogazione; this.OperazioneEffettuata = OperazioneEffettuata; this.CodPratica = CodPratica;
            this.IdDocumentoAgenda = IdDocumentoAgenda; this.Descrizione = Descrizione; this.Data = Data; this.NomeFile = NomeFile;
            this.FlagPolisweb = FlagPolisweb; this.IdDocumentoPolisweb = IdDocumentoPolisweb; this.IdAllegatoPolisweb = IdAllegatoPolisweb;
            this.Autore = Autore; this.OriginalePW = OriginalePW; this.Scaricato = Scaricato;
        }

        /// <summary>
        /// Each column is converted to its field type; the string columns go through ToString, so a
        /// DBNull there becomes "".
        /// </summary>
        public Documento(DataRow RigaDb) :
            this(Convert.ToInt64(RigaDb["IdInterrogazione"]), (Commons.Operazione)Convert.ToInt16(RigaDb["OperazioneEffettuata"]),
                 Convert.ToInt64(RigaDb["CodPratica"]), Convert.ToInt64(RigaDb["IdDocumentoAgenda"]), RigaDb["Descrizione"].ToString(),
                 Convert.ToDateTime(RigaDb["Data"]), RigaDb["NomeFile"].ToString(), (Tipologia)Convert.ToInt16(RigaDb["FlagPolisweb"]),
                 RigaDb["IdDocumentoPolisweb"].ToString(), RigaDb["IdAllegatoPolisweb"].ToString(), RigaDb["Autore"].ToString(),
                 Convert.ToBoolean(RigaDb["OriginalePW"]), Convert.ToBoolean(RigaDb["Scaricato"]))
        { }

        /// <summary>Le celle del nodo: data di deposito e descrizione (nome file e autore).</summary>
        public List<string> GetRiassunto()
        {
            string Tipo = FlagPolisweb == Tipologia.Allegato ? "Allegato" : "Documento";
            // Example: an attachment with an empty Descrizione, no author and OriginalePW true
            // gives "Allegato: Ø   (originale)". The author's label carries a <b> tag for the cell
            // that displays it.
            return new List<string> { Data.ToString("dd/MM/yyyy"),
                Tipo + ": " + Commons.GetStringOrEmptySimbol(Descrizione) + (string.IsNullOrWhiteSpace(Autore) ? "" : "   <b>Autore: </b>" + Autore) + (OriginalePW ? "   (originale)" : "") };
        }

        /// <summary>
        /// Runs nothing: it appends the statement to QueryList and its parameters to Parametri at
        /// the same index, so the two lists must stay paired.
        /// </summary>
        public void InserisciQuery(List<string> QueryList, List<List<OleDbParameter>> Parametri)
        {
            QueryList.Add("INSERT INTO StoricoPwDocumenti (IdInterrogazione, OperazioneEffettuata, CodPratica, IdDocumentoAgenda, Descrizione, Data, NomeFile, FlagPolisweb, IdDocumentoPolisweb, IdAllegatoPolisweb, Autore, OriginalePW, Scaricato) " +
                          "VALUES (@IdInterrogazione, @OperazioneEffettuata, @CodPratica, @IdDocumentoAgenda, @Descrizione, @Data, @NomeFile, @FlagPolisweb, @IdDocumentoPolisweb, @IdAllegatoPolisweb, @Autore, @OriginalePW, @Scaricato)");
            // OleDb binds parameters by position, so this order must match the placeholders in the
            // VALUES list. Null strings are stored as "", and Data.Date drops the time of day.
            Parametri.Add(new List<OleDbParameter> {
                new OleDbParameter("IdInterrogazione", IdInterrogazione), new OleDbParameter("OperazioneEffettuata", (short)OperazioneEffettuata),
                new OleDbParameter("CodPratica", CodPratica), new OleDbParameter("IdDocumentoAgenda", IdDocumentoAgenda),
                new OleDbParameter("Descrizione", Descrizione ?? ""), new OleDbParameter("Data", Data.Date), new OleDbParameter("NomeFile", NomeFile ?? ""),
                new OleDbParameter("FlagPolisweb", (short)FlagPolisweb), new OleDbParameter("IdDocumentoPolisweb", IdDocumentoPolisweb ?? ""),
                new OleDbParameter("IdAllegatoPolisweb", IdAllegatoPolisweb ?? ""), new OleDbParameter("Autore", Autore ?? ""),
                new OleDbParameter("OriginalePW", OriginalePW), new OleDbParameter("Scaricato", Scaricato) });
        }
    }
}
