namespace PolisWeb
{
    public partial class FormElencoPratiche
    {
        int _codicePratica;
        public int CodicePratica { get => _codicePratica; set => _codicePratica = value; }

        #region DESIGNER
        System.ComponentModel.IContainer components = null;
        System.Windows.Forms.Button btnCreaNuovaPratica;
        System.Windows.Forms.Panel pnlNuovaPratica;
        System.Windows.Forms.Panel pnlControlliPratiche;
        System.Windows.Forms.Button btnAssociaPratica;
        System.Windows.Forms.Button btnAnnullaNuovaPratica;
        System.Windows.Forms.Button btnConfermaNuovaPratica;
        System.Windows.Forms.TextBox txtNumeroRuolo;
        System.Windows.Forms.TextBox txtAnnoRuolo;
        System.Windows.Forms.Label lblNumeroRuolo;
        System.Windows.Forms.Label lblAnnoRuolo;
        System.Windows.Forms.TextBox txtRifInterno;
        System.Windows.Forms.Label lblRifInterno;
        System.Windows.Forms.Label lblOggettoPratica;
        System.Windows.Forms.ComboBox cmbTipologiaPratica;
        System.Windows.Forms.Label lblTipologiaPratica;
        System.Windows.Forms.ComboBox cmbStatoPratica;
        System.Windows.Forms.Label lblStatoPratica;
        System.Windows.Forms.Label lblDataDecorrenzaStato;
        System.Windows.Forms.DateTimePicker dateTimeDecorrStato;
        System.Windows.Forms.DateTimePicker dateTimeInizioPratica;
        System.Windows.Forms.Label lblDataInizio;
        System.Windows.Forms.RichTextBox txtOggettoPratica;
        System.Windows.Forms.Label lblCreazioneNuovaPratica;
        System.Windows.Forms.TextBox txtSubProcedimento;
        System.Windows.Forms.Label lblSubProcedimento;
        System.Windows.Forms.Button btnChiudi;
        System.Windows.Forms.Panel PnlPratiche;
        System.Windows.Forms.Label lblContributoUnificato;
        System.Windows.Forms.TextBox txtValoreCausa;
        System.Windows.Forms.Label lblValoreCausa;
        System.Windows.Forms.TextBox txtContributoUnificato;
        private BrightIdeasSoftware.FastObjectListView FlvPratiche;
        private BrightIdeasSoftware.OLVColumn ColRifInterno;
        private BrightIdeasSoftware.OLVColumn ColNominativoTitolare;
        private BrightIdeasSoftware.OLVColumn ColOggetto;
        private BrightIdeasSoftware.OLVColumn ColStatoPolisweb;
        private BrightIdeasSoftware.OLVColumn ColTipologia;
        private BrightIdeasSoftware.OLVColumn ColSettore;
        private BrightIdeasSoftware.OLVColumn ColRegistro;
        private BrightIdeasSoftware.OLVColumn ColNomeForo;
        private BrightIdeasSoftware.OLVColumn ColNumeroRuolo;
        private BrightIdeasSoftware.OLVColumn ColAnnoRuolo;
        private BrightIdeasSoftware.OLVColumn ColSubprocedimento;
        private BrightIdeasSoftware.OLVColumn ColCodPratica;
        private BrightIdeasSoftware.OLVColumn ColNumeroAnnoAccorpato;
        private System.Windows.Forms.Panel PnlTopFiltri;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtFiltroAnnoRuolo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtFiltroNumeroRuolo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TxtFiltroRifInterno;
        private System.Windows.Forms.Timer TimerFiltro;
        private System.Windows.Forms.Button btnPulisciFiltri;
        private BrightIdeasSoftware.OLVColumn ColParti;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TxtFiltroParti;
        #endregion DESIGNER
    }
}
