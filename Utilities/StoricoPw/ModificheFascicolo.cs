/*
 * Collects what one query run changed on a case file: before and after snapshots of the case
 * record and its court, party changes, inserted events, documents and deadlines. Snapshots come in
 * through InsertPratica and InsertForo, which route each one by its PostSincronizzazione flag and
 * reject a second snapshot for the same side; the four lists are filled directly by the caller.
 * AggiornaFlagContieneModifiche must be called after everything has been added, because
 * ContieneModifiche is not kept up to date on its own. SalvaNelDb then gathers one INSERT per item
 * and runs them all in a single DbUtils.EseguiQueryMultiple call, leaving the deadlines out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Utilities.StoricoPw
{
    /// <summary>
    /// Le modifiche che un'interrogazione Polisweb ha portato a un fascicolo (tabella StoricoPwFascicoliInteressati):
    /// pratica e foro prima e dopo, parti, eventi, documenti e scadenze inseriti.
    /// </summary>
    public class ModificheFascicolo
    {
        /// <summary>
        /// IdInterrogazione ties the file to its query run. CodPratica can be replaced later by
        /// InsertPratica.
        /// </summary>
        public long IdInterrogazione, CodPratica;
        public string NumeroRuolo, SubProcedimento, RiferimentoInterno;
        public int AnnoRuolo;
        public Commons.OperazioneFascicolo OperazioneEffettuata;
        /// <summary>
        /// Set only by AggiornaFlagContieneModifiche; it stays false until that method runs.
        /// </summary>
        public bool ContieneModifiche;

        /// <summary>
        /// A null field means that no snapshot of that side was recorded.
        /// </summary>
        public Pratica PraticaPrima, PraticaDopo;
        public ForoPratica ForoPrima, ForoDopo;
        /// <summary>
        /// Each entry carries a Prima and a Dopo snapshot, and either may be null; SalvaNelDb saves
        /// only the ones present.
        /// </summary>
        public List<PartePratica> ModificheParti = new List<PartePratica>();
        public List<EventoPratica> EventiInseriti = new List<EventoPratica>();
        public List<Documento> DocumentiInseriti = new List<Documento>();
        public List<ScadenzaPratica> Scadenze = new List<ScadenzaPratica>();

        public ModificheFascicolo(long IdInterrogazione, long CodPratica, string NumeroRuolo, int AnnoRuolo, string SubProcedimento)
        {
            this.IdInterrogazione = IdInterrogazione; this.CodPratica = CodPratica;
            this.NumeroRuolo = NumeroRuolo; this.AnnoRuolo = AnnoRuolo; this.SubProcedimento = SubProcedimento;
            // Starts as "" so a file built by this constructor never saves a null reference; the
            // DataRow constructor overwrites it.
            this.RiferimentoInterno = "";
        }

        /// <summary>Dalla riga (con la colonna RifInternoAttuale della pratica, se esiste ancora).</summary>
        public ModificheFascicolo(DataRow RigaDb) :
            this(Convert.ToInt64(RigaDb["IdInterrogazione"]), Convert.ToInt64(RigaDb["CodPratica"]), RigaDb["NumeroRuolo"].ToString(),
                 Convert.ToInt32(RigaDb["AnnoRuolo"]), RigaDb["SubProcedimento"].ToString())
        {
            // Stored as a short number, matching the (short) cast used when saving.
            OperazioneEffettuata = (Commons.OperazioneFascicolo)Convert.ToInt16(RigaDb["OperazioneEffettuata"]);
            // RifInternoAttuale exists only when the query that produced the row supplies it. When
            // that column is present and not null, its value wins over the stored RifInterno.
            RiferimentoInterno = RigaDb.Table.Columns.Contains("RifInternoAttuale") && RigaDb["RifInternoAttuale"] != DBNull.Value
                ? RigaDb["RifInternoAttuale"].ToString() : RigaDb["RifInterno"].ToString();
        }

        public string GetNumeroAnnoSubAccorpato()
        {
            // Combines number, year and sub-procedure through Commons.GetNumeroAnnoSubAccorpato.
            return Commons.GetNumeroAnnoSubAccorpato(NumeroRuolo, AnnoRuolo, SubProcedimento);
        }

        /// <summary>
        /// La versione prima o dopo la sincronizzazione; una seconda della stessa specie è un errore (pratica doppia).
        /// Una pratica appena importata dà qui al fascicolo il suo codice.
        /// </summary>
        public void InsertPratica(Pratica DatiPratica)
        {
            // CodPratica is copied from every snapshot before the duplicate check, so even a
            // rejected snapshot sets the code shown in the error message.
            CodPratica = DatiPratica.CodPratica;
            if (DatiPratica.PostSincronizzazione)
            {
                // A second "after" snapshot means the same case came back twice from the run, and
                // the snapshot is refused with an exception.
                if (PraticaDopo != null) throw new InvalidOperationException("Pratica " + CodPratica + " registrata due volte dopo la sincronizzazione");
                PraticaDopo = DatiPratica;
            }
            else
            {
                if (PraticaPrima != null) throw new InvalidOperationException("Pratica " + CodPratica + " registrata due volte prima della sincronizzazione");
                PraticaPrima = DatiPratica;
            }
        }

        public void InsertForo(ForoPratica DatiForo)
        {
            // Same routing as InsertPratica, except that the court snapshot does not change
            // CodPratica.
            if (DatiForo.PostSincronizzazione)
            {
                if (ForoDopo != null) throw new InvalidOperationException("Foro della pratica " + CodPratica + " registrato due volte dopo la sincronizzazione");
                ForoDopo = DatiForo;
            }
            else
            {
                if (ForoPrima != null) throw new InvalidOperationException("Foro della pratica " + CodPratica + " registrato due volte prima della sincronizzazione");
                ForoPrima = DatiForo;
            }
        }

        /// <summary>C'è qualcosa da mostrare: differenze di pratica o foro, parti, eventi, documenti o scadenze.</summary>
        public void AggiornaFlagContieneModifiche()
        {
            // Both snapshots present with no textual difference and all lists empty gives false. A
            // snapshot that exists only on the "after" side (a case imported by this run) counts
            // as a change even without any textual difference.
            ContieneModifiche = Pratica.GetCambiamentiTestuali(PraticaPrima, PraticaDopo).Count > 0
                || ForoPratica.GetCambiamentiTestuali(ForoPrima, ForoDopo).Count > 0
                || (PraticaPrima == null && PraticaDopo != null) || (ForoPrima == null && ForoDopo != null)
                || ModificheParti.Count > 0 || EventiInseriti.Count > 0 || DocumentiInseriti.Count > 0 || Scadenze.Count > 0;
        }

        /// <summary>Salva il fascicolo con pratica, foro, parti, eventi e documenti in un'unica esecuzione; le scadenze si salvano con Interrogazione.SalvaNelDbStoricoScadenze.</summary>
        public bool SalvaNelDb()
        {
            // The file's own row goes first, followed by the rows for each item.
            List<string> Query = new List<string> {
                "INSERT INTO StoricoPwFascicoliInteressati (IdInterrogazione, CodPratica, NumeroRuolo, AnnoRuolo, SubProcedimento, OperazioneEffettuata, RifInterno) " +
                "VALUES (@IdInterrogazione, @CodPratica, @NumeroRuolo, @AnnoRuolo, @SubProcedimento, @OperazioneEffettuata, @RifInterno)" };
            List<List<OleDbParameter>> Parametri = new List<List<OleDbParameter>> { new List<OleDbParameter> {
                // Null texts are saved as "" so the columns are never NULL.
                new OleDbParameter("IdInterrogazione", IdInterrogazione), new OleDbParameter("CodPratica", CodPratica),
                new OleDbParameter("NumeroRuolo", NumeroRuolo ?? ""), new OleDbParameter("AnnoRuolo", AnnoRuolo),
                new OleDbParameter("SubProcedimento", SubProcedimento ?? ""), new OleDbParameter("OperazioneEffettuata", (short)OperazioneEffettuata),
                new OleDbParameter("RifInterno", RiferimentoInterno ?? "") } };

            // Absent snapshots are skipped, and each present one appends its own INSERT with the
            // same IdInterrogazione.
            if (PraticaPrima != null) PraticaPrima.InserisciQuery(Query, Parametri);
            if (PraticaDopo != null) PraticaDopo.InserisciQuery(Query, Parametri);
            if (ForoPrima != null) ForoPrima.InserisciQuery(Query, Parametri);
            if (ForoDopo != null) ForoDopo.InserisciQuery(Query, Parametri);
            foreach (PartePratica Parte in ModificheParti)
            {
                // Both sides of a party change are written, so the stored history shows what the
                // party looked like before and after.
                if (Parte.Prima != null) Parte.Prima.InserisciQuery(Query, Parametri);
                if (Parte.Dopo != null) Parte.Dopo.InserisciQuery(Query, Parametri);
            }
            // Scadenze is not part of this batch.
            foreach (EventoPratica Evento in EventiInseriti) Evento.InserisciQuery(Query, Parametri);
            foreach (Documento Doc in DocumentiInseriti) Doc.InserisciQuery(Query, Parametri);

            // The returned bool is the result of the whole batch as reported by
            // DbUtils.EseguiQueryMultiple.
            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri, false, null, false, false);
        }
    }
}
