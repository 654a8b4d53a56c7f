using System;
using System.Data;
using System.IO;
using Utilities;
using PCTLib;

namespace MailManager.Messages
{
    /// <summary>
    ///  Rappresenta un'email inviata, contenente la lista dei file nella cartella
    /// </summary>
    public class EmailInviata : Email
    {
        public new string Destinatario;
        public string NomeFile, FolderName;
        /// <summary>
        ///  Oggetto che contiene informazioni riassunte sullo stato dell'email inviata; si tratta di un enumerativo, per cui per estrarre il valore associato bisogna fare un cast a seconda che si tratti di bozza (StatoBozza, StatoEmailInviata), di un pct (StatoPct, StatoPCT), o di una notifica PEC (StatoNotificazione)
        /// </summary>
        public object StatoInvio;
        public string StatoDescrizione;
        public long? IdEmailBozza;

        /// <summary>
        /// Loads a sent message from a database row. Null text columns become "" except
        /// Destinatario, which stays null.
        /// </summary>
        public EmailInviata(DataRow RigaDb) :base(RigaDb)
        {
            if (RigaDb["Destinatario"].Equals(DBNull.Value))
                this.Destinatario = null;
            else
                this.Destinatario = RigaDb["Destinatario"].ToString();
            NomeFile = RigaDb["FileName"].Equals(DBNull.Value) ? "" : RigaDb["FileName"].ToString();
            FolderName = RigaDb["FolderName"].Equals(DBNull.Value) ? "" : RigaDb["FolderName"].ToString() ;
            this.IdEmailBozza = ConvertToInt32Nullable(RigaDb["IdEmailBozza"]);
            // When no file is attached but the row belongs to a PCT with a case code, the file is
            // looked for as atto.eml in that PCT's folder and is set only if it exists.
            if (this.file == null && this.IdPct.HasValue && this.CodPratica.HasValue)
            {
                this.FolderName = Utilita.GetFolderPCT(this.CodPratica.Value, this.IdPct.Value,false);
                this.NomeFile = "atto.eml";
                string fullpath = System.IO.Path.Combine(this.FolderName, this.NomeFile);
                if (System.IO.File.Exists(fullpath)) file = new FileInfo(fullpath);

            }
            // The order decides which status applies: a draft wins over a PCT, which wins over a
            // notification. A null StatoBozza or StatoPct becomes 0.
            if(this.IdEmailBozza.HasValue)
            {
                this.StatoInvio = (StatoEmailInviata)(RigaDb["StatoBozza"] != DBNull.Value ? Convert.ToInt16(RigaDb["StatoBozza"]) : 0);// ottieni enumerativo
                this.StatoDescrizione = Utilita.GetDescription(((StatoEmailInviata)(this.StatoInvio)));// ottieni descrizione somma aritmetica nell'enumerativo StatoEmailInviata (parametro di GetDescription)
            }
            else if(this.IdPct.HasValue)
            {
                this.StatoInvio = (StatoPCT)(RigaDb["StatoPct"] == DBNull.Value ? 0 : Convert.ToInt32(RigaDb["StatoPct"]));
                this.StatoDescrizione = PCTLib.StatoPCTExtensions.GetText((StatoPCT)this.StatoInvio);
            }
            else if(this.IdNotificazione.HasValue)
            {
                // Unlike the branches above, a DBNull in StatoNotificazione or in either count
                // column throws here.
                this.StatoInvio = (NotificazionePEC.StatoNotifica)Convert.ToInt16(RigaDb["StatoNotificazione"]);
                this.StatoDescrizione = NotificazionePEC.FormattaStato((NotificazionePEC.StatoNotifica)this.StatoInvio, Convert.ToInt32(RigaDb["NumDestinatariNotif"]), Convert.ToInt32(RigaDb["NumConsegneNotif"]));
            }
            else
            {
                this.StatoInvio = null;
                this.StatoDescrizione = "";
            }
        }
      
    }
}
