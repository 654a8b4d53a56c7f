/*
 * Asks what to do about a party already in the address book, showing its name, surname and tax
 * code. Each button stores its choice in _azione and closes the form, and the caller reads _azione
 * afterwards.
 */
namespace PCTAlbero
{
    public partial class frmScegliAzioneInserimentoParte : System.Windows.Forms.Form
    {
        public enum AzioneDb
        {
            INSERT,
            UPDATE,
            NESSUNA
        }
        /// <summary>
        /// Public field that starts as NESSUNA. Closing from the title bar therefore also reads as
        /// no action.
        /// </summary>
        public AzioneDb _azione = AzioneDb.NESSUNA;

        public frmScegliAzioneInserimentoParte(string nome, string cognome, string codiceFiscale)
        {
            InitializeComponent();
            _lblCodFiscale.Text = "Codice Fiscale / P.IVA: " + codiceFiscale;
            _lblCognome.Text = "Cognome: " + cognome;
            _lblNome.Text = "Nome: " + nome;
        }

        private void _btnInsert_Click(object sender, System.EventArgs e)
        {
            this._azione = AzioneDb.INSERT;
            this.Close();
        }

        private void _btnUpdate_Click(object sender, System.EventArgs e)
        {
            this._azione = AzioneDb.UPDATE;
            this.Close();
        }

        private void _btnCancel_Click(object sender, System.EventArgs e)
        {
            this._azione = AzioneDb.NESSUNA;
            this.Close();
        }
    }
}
