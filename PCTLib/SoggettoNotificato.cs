/*
 * Models the subjects notified in a PCT submission, one per row of the PctSoggettoNotificato
 * table, and keeps them in step with the Agenda database through parameterized OleDb queries. An
 * instance starts either detached, with all three ids at -1, or from a DataRow. InsertIntoDB
 * writes the rows and fills in the ids, after which UpdateOnDb and DeleteFromDB address the record
 * by ID. The extension methods turn the nested RegistroPecMinisteriale enum into text and map the
 * application's RegistroPEC setting onto it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities;
using System.Data.OleDb;

namespace PCTLib
{
    //Extensions Methods possono essere usati sempre e solo se si usa .NET Framework >= 3.5!
    public static class SoggettoNotificatoExtensions
    {
        /// <summary>
        /// Returns the spelling used for XSD output, which differs from ToTextForCombos in case and
        /// spacing: Altro gives "altro" here but "Altro" there. Any value outside the five members,
        /// such as an unnamed number cast from the DB, throws.
        /// </summary>
        public static string ToTextAsXSD(this SoggettoNotificato.RegistroPecMinisteriale registro)
        {
            switch (registro)
            {
                case SoggettoNotificato.RegistroPecMinisteriale.INIPEC:
                    return "INIPEC-professionisti";
                case SoggettoNotificato.RegistroPecMinisteriale.RegistroImprese:
                    return "RegistroImprese";
                case SoggettoNotificato.RegistroPecMinisteriale.RegInde:
                    return "RegInde";
                case SoggettoNotificato.RegistroPecMinisteriale.IPA:
                    return "IPA";
                case SoggettoNotificato.RegistroPecMinisteriale.Altro:
                    return "altro";
                default:
                    throw new Exception("RegistroPecMinisteriale.ToTextAsXSD(): tipo non riconosciuto");
            }
        }

        /// <summary>
        /// Gives display labels for combo boxes. Like ToTextAsXSD, an unnamed value throws instead
        /// of falling back to a default label.
        /// </summary>
        public static string ToTextForCombos(this SoggettoNotificato.RegistroPecMinisteriale registro)
        {
            switch (registro)
            {
                case SoggettoNotificato.RegistroPecMinisteriale.INIPEC:
                    return "INIPEC-Professionisti";
                case SoggettoNotificato.RegistroPecMinisteriale.RegistroImprese:
                    return "Registro Imprese";
                case SoggettoNotificato.RegistroPecMinisteriale.RegInde:
                    return "RegInde";
                case SoggettoNotificato.RegistroPecMinisteriale.IPA:
                    return "IPA";
                case SoggettoNotificato.RegistroPecMinisteriale.Altro:
                    return "Altro";
                default:
                    throw new Exception("RegistroPecMinisteriale.ToTextForCombos(): tipo non riconosciuto");
            }
        }

        /// <summary>
        /// Trasforma il tipo RegistroPEC (applicazione interna presente nelle impostazioni di Agenda) in
        /// RegistroPecMinisteriale
        /// </summary>
        public static SoggettoNotificato.RegistroPecMinisteriale GetRegistroPecMinisteriale(this RegistroPEC registroPecInternoDiAgenda)
        {
            // Maps by IdFisso, not by name: 1 gives RegInde, 2 gives INIPEC, 3 gives IPA, and both
            // 4 and 5 give Altro. RegistroImprese is never produced, and any other IdFisso throws.
            switch (registroPecInternoDiAgenda.IdFisso)
            {
                case 1:
                    return SoggettoNotificato.RegistroPecMinisteriale.RegInde;
                case 2:
                    return SoggettoNotificato.RegistroPecMinisteriale.INIPEC;
                case 3:
                    return SoggettoNotificato.RegistroPecMinisteriale.IPA;
                case 4:
                    return SoggettoNotificato.RegistroPecMinisteriale.Altro;
                case 5:
                    return SoggettoNotificato.RegistroPecMinisteriale.Altro;
                default:
                    throw new Exception("RegistroPecMinisteriale.GetRegistroPecMinisteriale(): tipo non riconosciuto");
            }
        }
    }

    /// <summary>
    /// Rappresenta un record della tabella PctSoggettoNotificato
    /// </summary>
    public class SoggettoNotificato
    {
        /// <summary>
        /// -1 marks an object with no DB record. InsertIntoDB replaces it with the generated id,
        /// which UpdateOnDb and DeleteFromDB then use in their WHERE clause.
        /// </summary>
        public long ID = -1;
        public long IdAllegatoPct = -1;
        public long IdPct = -1;

        public string CodiceFiscale;
        public string IndirizzoPEC;
        public RegistroPecMinisteriale RegistroIndirizzoPec;

        /// <summary>
        /// Crea un oggetto a partire da un record del DB
        /// </summary>
        public SoggettoNotificato(DataRow RigaDb, long IdAllegato) : this(
            Convert.ToInt64(RigaDb["IdSoggettoNotificato"]), IdAllegato, 
            Convert.ToInt64(RigaDb["IdPct"]), RigaDb["CodiceFiscale"].ToString(),
            RigaDb["IndirizzoPEC"].ToString(), (RegistroPecMinisteriale)(Convert.ToInt16(RigaDb["RegistroPec"])))
        { }

        /// <summary>
        /// First chains to the detached constructor, which resets all ids to -1, and only then
        /// writes the given ids, so the DB values win. The DataRow constructor calls this one and
        /// takes IdAllegatoPct from its argument, not from the row.
        /// </summary>
        private SoggettoNotificato(long ID, long IdAllegatoPct, long IdPct, string CodiceFiscale, string IndirizzoPEC, 
            RegistroPecMinisteriale RegistroIndirizzoPec) : this(CodiceFiscale, IndirizzoPEC, RegistroIndirizzoPec)
        {
            this.ID = ID;
            this.IdAllegatoPct = IdAllegatoPct;
            this.IdPct = IdPct;
        }

        /// <summary>
        /// Crea un'oggetto briefcase staccato dal DB (non ha alcuna connessione al suo record)
        /// </summary>
        public SoggettoNotificato(string CodiceFiscale, string IndirizzoPEC, RegistroPecMinisteriale RegistroIndirizzoPec)
        {
            this.ID = -1;
            this.IdAllegatoPct = -1;
            this.IdPct = -1;
            this.CodiceFiscale = CodiceFiscale;
            this.IndirizzoPEC = IndirizzoPEC;
            this.RegistroIndirizzoPec = RegistroIndirizzoPec;
        }

        /// <summary>
        /// Se l'inserimento riesce, ID, IdAllegatoPct e IdPct verranno impostati automaticamente
        /// </summary>
        public static bool InsertIntoDB(SoggettoNotificato SoggettoDaInserireNelDB, long IdAllegatoPCT, long IdPct)
        {
            // Wraps the subject in a one-element list so both overloads share the same insert and
            // id write-back.
            return InsertIntoDB(new List<SoggettoNotificato>() { SoggettoDaInserireNelDB }, IdAllegatoPCT, IdPct);
        }

        /// <summary>
        /// Se l'inserimento riesce, ID, IdAllegatoPct e IdPct verranno impostati automaticamente
        /// </summary>
        public static bool InsertIntoDB(List<SoggettoNotificato> SoggettiDaInserireNelDB, long IdAllegatoPCT, long IdPct)
        {
            // Null or empty input returns false without touching the DB.
            if ( (SoggettiDaInserireNelDB == null) || (SoggettiDaInserireNelDB.Count == 0) )
            {
                return false;
            }

            List<string> QueryMultiple = new List<string>(SoggettiDaInserireNelDB.Count);
            List<List<OleDbParameter>> ParamPerOgniQueryMultiple = new List<List<OleDbParameter>>(SoggettiDaInserireNelDB.Count);
            foreach (SoggettoNotificato Soggetto in SoggettiDaInserireNelDB)
            {
                // Builds one INSERT per subject. Every row gets the IdAllegatoPCT and IdPct passed
                // in, not the values held on the object.
                QueryMultiple.Add("INSERT INTO PctSoggettoNotificato (IdAllegatoPCT, IdPct, CodiceFiscale, RegistroPec, IndirizzoPEC) " +
                    "VALUES (@IdAllegatoPCT, @IdPct, @CodiceFiscale, @RegistroPec, @IndirizzoPEC)");

                // OleDb binds parameters by position, not by name, so they are added in the same
                // order as the placeholders in VALUES.
                List<OleDbParameter> ListaParams = new List<OleDbParameter>(5);
                ListaParams.Add(new OleDbParameter("IdAllegatoPCT", IdAllegatoPCT));
                ListaParams.Add(new OleDbParameter("IdPct", IdPct));
                ListaParams.Add(new OleDbParameter("CodiceFiscale", Soggetto.CodiceFiscale));
                ListaParams.Add(new OleDbParameter("RegistroPec", (short)Soggetto.RegistroIndirizzoPec));
                ListaParams.Add(new OleDbParameter("IndirizzoPEC", Soggetto.IndirizzoPEC));

                ParamPerOgniQueryMultiple.Add(ListaParams);
            }

            List<int> idSoggettiInseriti = new List<int>(SoggettiDaInserireNelDB.Count);
            // The generated ids come back through idSoggettiInseriti.
            if (DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, QueryMultiple, ParamPerOgniQueryMultiple, false, idSoggettiInseriti, false, false))
            {
                // Ids are copied back by index, so the i-th returned id belongs to the i-th
                // subject in the list. Objects are changed only when the call reports success.
                for (int cnt = 0; cnt < SoggettiDaInserireNelDB.Count; cnt++)
                {
                    SoggettiDaInserireNelDB[cnt].ID = idSoggettiInseriti[cnt];
                    SoggettiDaInserireNelDB[cnt].IdAllegatoPct = IdAllegatoPCT;
                    SoggettiDaInserireNelDB[cnt].IdPct = IdPct;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Aggiorna il record sull'oggetto briefcase e pure nel DB.
        /// Ovviamente funziona solo se l'oggetto è già stato inserito nel DB. In caso di errore ritorna false e non modifica l'oggetto
        /// </summary>
        public bool UpdateOnDb(string CodiceFiscale, string IndirizzoPEC, RegistroPecMinisteriale RegistroIndirizzoPec)
        {
            // Only the three data columns change; IdAllegatoPct and IdPct keep their values in the
            // record.
            string strUPDATE = "UPDATE PctSoggettoNotificato SET CodiceFiscale = @CodiceFiscale, RegistroPec = @RegistroPec, IndirizzoPEC = @IndirizzoPEC " +
                "WHERE ID = @ID";

            List<OleDbParameter> ListaParams = new List<OleDbParameter>(5);
            ListaParams.Add(new OleDbParameter("CodiceFiscale", CodiceFiscale));
            ListaParams.Add(new OleDbParameter("RegistroPec", (short)RegistroIndirizzoPec));
            ListaParams.Add(new OleDbParameter("IndirizzoPEC", IndirizzoPEC));
            // ID is added last because its WHERE placeholder follows the SET placeholders, and
            // OleDb matches parameters by position.
            ListaParams.Add(new OleDbParameter("ID", ID));

            // Success needs at least one affected row. With ID still -1 no row matches, so the
            // method returns false and the fields keep their old values.
            if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, strUPDATE, ListaParams, null, false) > 0)
            {
                //Query riuscita: Aggiornamento del record riuscito
                this.CodiceFiscale = CodiceFiscale;
                this.IndirizzoPEC = IndirizzoPEC;
                this.RegistroIndirizzoPec = RegistroIndirizzoPec;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Cancella il record nel DB e se riesce ritorna true
        /// </summary>
        public bool DeleteFromDB()
        {
            try
            {
                string strDelete = "DELETE FROM PctSoggettoNotificato WHERE ID = @ID";
                List<OleDbParameter> ListaParams = new List<OleDbParameter>(1);
                ListaParams.Add(new OleDbParameter("ID", ID));
                // Returns true once the call completes; an exception is logged under PCT_Database
                // and becomes false. In both cases the object's fields, ID included, stay as they
                // were.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, strDelete, ListaParams, null, false);
                return true;
            }
            catch (Exception err)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, err, false);
                return false;
            }
        }

        /// <summary>
        /// Stored as a short in the RegistroPec column. These numbers are separate from the IdFisso
        /// numbers that GetRegistroPecMinisteriale maps from: IdFisso 1 gives RegInde, whose value
        /// here is 3.
        /// </summary>
        public enum RegistroPecMinisteriale : short
        {
            INIPEC = 1,
            RegistroImprese = 2,
            RegInde = 3,
            IPA = 4,
            Altro = 5
        }
    }
}
