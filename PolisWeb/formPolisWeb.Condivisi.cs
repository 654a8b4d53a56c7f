/*
 * Holds process-wide static state shared through formPolisWeb: the current query, database and
 * error managers, the last request error, and flags for running operations.
 */
using System.Windows.Forms;
using Utilities;
using Utilities.StoricoPw;


namespace PolisWeb {
    public partial class formPolisWeb : Form {
	
        public static PolisWeb.Interrogazioni.Polisquery InterrogazioneCorrente = null;
        public static DBUtils DBManager = new DBUtils();
        public static ContenitoreErrori ErrorManager = new ContenitoreErrori();
        /// <summary>
        /// sendRequest in WebServicesRequest clears this and fills it on each call.
        /// </summary>
        public static VarPolisWeb.SendRequestErrorBox SendRequestError;
        public static FormSincronizzaPratiche formSincronizzaPratiche = null;
        public static bool AggiornaTuttoRunning = false;
        public static bool SincronizzazionePraticheRunning = false;
        public enum SettoreNecessario { Cassazione, NonCassazione }

         
    }
}
