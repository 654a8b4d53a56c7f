/*
 * Loads PEC registers and Polisweb registers from the agenda database into shared lists held in
 * VarUtilities, and looks entries up in those lists. Each Inizializza method must run before the
 * lookup methods of its class, because the lookups only read the list it fills. PEC rows become
 * objects with a display label. A second PEC list gets an extra placeholder entry at its end.
 * Polisweb rows map a numeric sector to SettorePW, split their aliases into a list, and can be
 * filtered by sector or found by import code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DbUtils=Utilities.DbUtils;
using System.Windows.Forms;

namespace Utilities
{
    public class RegistroPEC
    {
        /// <summary>
        /// IdRegistroVuoto fills both IdRegistro and IdFisso of the placeholder. The other
        /// constants are meant for comparison with IdFisso, not IdRegistro, as LanciaAvviso does
        /// for IPA.
        /// </summary>
        public const short IdRegistroVuoto = 0;
        public const short ID_REGISTRO_ReGIndE = 1;
        public const short ID_REGISTRO_IniPeC = 2;
        public const short ID_REGISTRO_IPA = 3;
        public const short ID_REGISTRO_ANPR = 4;
        public const short ID_REGISTRO_ElencoPA = 5;

        /// <summary>
        /// Ottiene o imposta l'Id del registro PEC
        /// </summary>
        public long IdRegistro { get; set; }
        public short IdFisso { get; set; }
        public string Sigla { get; set; }
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public string TestoCombo { get; set; }
        public string UrlWeb { get; set; }
        public Boolean CreatoDaUtente { get; set; }
        /// <summary>
        /// Builds an entry from a RegistriPEC row. TestoCombo joins Sigla and Nome: Sigla "A" with
        /// Nome "B" gives "A - B", while an empty Sigla gives just "B". CreatoDaUtente is not read
        /// from the row, so it stays false.
        /// </summary>
        private RegistroPEC(DataRow RigaDb)
        {
            IdRegistro = Convert.ToInt32(RigaDb["IdRegistro"]);
            IdFisso = Convert.ToInt16(RigaDb["IdFisso"]);
            Sigla = RigaDb["Sigla"].ToString();
            Nome = RigaDb["Nome"].ToString();
            Descrizione = RigaDb["Descrizione"].ToString();
            if (string.IsNullOrEmpty(Sigla))
                TestoCombo = Nome;
            else
                TestoCombo = Sigla + " - " + Nome;
            UrlWeb = RigaDb["UrlWeb"].ToString();
        }

        /// <summary>
        /// Registro vuoto
        /// </summary>
        private RegistroPEC()
        {
            // This placeholder goes only into RegistriPECconRegVuoto, where its label stands for a
            // register that was not matched.
            IdRegistro = IdRegistroVuoto;
            IdFisso = IdRegistroVuoto;
            Sigla = "";
            Nome = "";
            Descrizione = "";
            TestoCombo = "[Non riscontrato]";
            UrlWeb = "";
        }

        /// <summary>
        /// Searches only RegistriPEC, which never holds the placeholder. A null id, or an id with
        /// no row, returns null. If ids repeat, the first one in table order wins.
        /// </summary>
        public static RegistroPEC GetRegistro(long? IdRegistro)
        {
            if (!IdRegistro.HasValue)
                return null;

            return VarUtilities.RegistriPEC.Where(r => r.IdRegistro == IdRegistro.Value).FirstOrDefault();
        }

        public static void InizializzaListaRegistriPEC()
        {
            // Both lists are rebuilt from scratch on each call, replacing anything loaded before.
            VarUtilities.RegistriPEC = new List<RegistroPEC>();
            VarUtilities.RegistriPECconRegVuoto = new List<RegistroPEC>();
            DataTable DTRegistri = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, @"SELECT * FROM RegistriPEC", null, false);
            foreach (DataRow dr in DTRegistri.Rows)
            {
                VarUtilities.RegistriPEC.Add(new RegistroPEC(dr));
                // A second instance is built from the same row, so the two lists hold separate
                // objects and a change to one entry does not show in the other list.
                VarUtilities.RegistriPECconRegVuoto.Add(new RegistroPEC(dr));
            }
            //Aggiungo il registro vuoto alla fine:
            VarUtilities.RegistriPECconRegVuoto.Add(new RegistroPEC());
        }

        public void ApriUrl()
        {
            if (!string.IsNullOrWhiteSpace(UrlWeb))
                UtilitaInternet.ApriUrlWeb(UrlWeb, false);
            else
                MessageBox.Show("Nessun indirizzo web è collegato al registro P.E.C. selezionato.", "INFORMAZIONE", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only a register whose IdFisso equals ID_REGISTRO_IPA shows the warning. For every other
        /// register this method does nothing.
        /// </summary>
        public void LanciaAvviso()
        {
            if (IdFisso == ID_REGISTRO_IPA)
            {
                MessageBox.Show("Attenzione: a seguito dell'ultima modifica apportata all’art. 16-ter del  D.L. 179/2012 l’IPA – Indice delle Pubbliche Amministrazione” non è più compreso tra i pubblici elenchi per le notificazioni e comunicazioni. Si raccomanda pertanto di verificare la normativa vigente al momento della consultazione dei pubblici elenchi", "AVVISO IMPORTANTE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
    }

    public class RegistroPolisweb
    {
        public enum SettorePW : byte
        {
            SICID = 1,
            SIECIC = 2,
            SIGP = 3,
            CASS = 4,
        }

        public const string DescrizioneRegistroContenz = "Contenzioso Civile";
        public const string DescrizioneRegistroLavoro = "Diritto del Lavoro";
        public const string DescrizioneRegistroVolontGiur = "Volontaria Giurisdizione";
        public const string DescrizioneRegistroProcConc = "Procedure Concorsuali";
        public const string DescrizioneRegistroEsecMob = "Esecuzioni Mobiliari";
        public const string DescrizioneRegistroEsecImmob = "Esecuzioni Immobiliari";
        public const string DescrizioneRegistroGiudPace = "Procedimenti davanti al Giudice di Pace";
        public const string DescrizioneRegistroCassCivile = "Civile";
        public const string DescrizioneRegistroCassPenale = "Penale";

        public const string CodImportReg_ContCivile = "CC";
        public const string CodImportReg_DirLavoro = "DL";
        public const string CodImportReg_VolontG = "VG";
        public const string CodImportReg_ProcConc = "PC";
        public const string CodImportReg_EsecMob = "EM";
        public const string CodImportReg_EsecImm = "EI";
        public const string CodImportReg_GiudPace = "GP";
        public const string CodImportReg_CassCivile = "KC";
        public const string CodImportReg_CassPenale = "KP";

        public string Descrizione { get; private set; }
        public string Urn { get; private set; }
        public string CodiceImport { get; private set; }
        public SettorePW Settore { get; private set; }
        public List<string> Alias { get; private set; }

        /// <summary>
        /// Settore arrives as a raw byte. Values 1 to 4 map to the matching enum member; any other
        /// value leaves the property at its default of zero, which matches no named SettorePW
        /// member.
        /// </summary>
        private RegistroPolisweb(string Descrizione, string Urn, string CodiceImport, byte Settore, string ElencoAlias)
        {
            switch (Settore)
            {
                case 1:
                    this.Settore = SettorePW.SICID;
                    break;
                case 2:
                    this.Settore = SettorePW.SIECIC;
                    break;
                case 3:
                    this.Settore = SettorePW.SIGP;
                    break;
                case 4:
                    this.Settore = SettorePW.CASS;
                    break;
            }
            this.Descrizione = Descrizione;
            this.Urn = Urn;
            this.CodiceImport = CodiceImport;
            // Split keeps empty pieces and does not trim them, so "a, b" gives "a" and " b", and
            // an empty alias text gives a list holding one empty string.
            this.Alias = ElencoAlias.Split(',').ToList();
        }

        /// <summary>
        /// Returns a new list in load order, so callers can change it without touching the shared
        /// list. A sector with no registers yields an empty list.
        /// </summary>
        public static List<RegistroPolisweb> GetListaRegistriPolisweb(SettorePW Settore)
        {
            List<RegistroPolisweb> ElencoPW = new List<RegistroPolisweb>();
            foreach (RegistroPolisweb r in VarUtilities.RegistriPolisweb)
            {
                if (r.Settore == Settore)
                    ElencoPW.Add(r);
            }
            return ElencoPW;
        }

        public static void InizializzaListaRegistriPolisweb()
        {
            // CodRegistro is stored as CodiceImport, which is the key GetFromCodiceImport searches
            // on.
            DataTable DTRegPolisweb = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, @"SELECT CodRegistro, Descrizione, Urn, SettorePW, Alias FROM RegistriPolisweb", null, false);
            VarUtilities.RegistriPolisweb = new List<RegistroPolisweb>();
            foreach (DataRow dr in DTRegPolisweb.Rows)
            {
                VarUtilities.RegistriPolisweb.Add(new RegistroPolisweb(dr["Descrizione"].ToString(), dr["Urn"].ToString(), dr["CodRegistro"].ToString(), Convert.ToByte(dr["SettorePW"]), dr["Alias"].ToString()));
            }
        }

        /// <summary>
        /// Scans the shared list with an exact, case-sensitive string comparison and returns the
        /// first match, or null when nothing matches.
        /// </summary>
        public static RegistroPolisweb GetFromCodiceImport(string CodImport)
        {
            foreach (RegistroPolisweb r in VarUtilities.RegistriPolisweb)
            {
                if (r.CodiceImport == CodImport)
                    return r;
            }
            return null;
        }
    }
}
