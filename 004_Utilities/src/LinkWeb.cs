namespace Utilities
{
  public static class LinkWeb
  {
    /// <summary>
    /// The const links are compiled into callers; the static strings below can be changed at run
    /// time.
    /// </summary>
    public const string LinkProcessoTributario = "https://sigit.finanze.it/NIRWeb/login.jsp";
    public const string LinkProcessoAmministrativo = "https://www.giustizia-amministrativa.it/cdsavvocati/faces/login.jsp?p=a";
    public const string LinkModuliPT = "https://www.giustizia-amministrativa.it/cdsintra/cdsintra/ProcessoAmministrativoTelematico/Modulistica/index.html";
    public const string LinkDownloadFirmaOkPosteCert = "http://postecert.poste.it/firma/download.shtml";
    public static string UploadStatistiche = "http://www.agendavendor.example/AgendaRoma/checkLicenza.aspx";
    public static string Registrazione_AgendaFREE = "http://www.agendavendor.example/AgendaFree/Registrazione.aspx";
    public static string Registrazione_AgendaROMA = "http://www.agendavendor.example/AgendaRoma/RegistrazioneRoma.aspx";

    /// <summary>
    /// Built from other classes' file names when LinkWeb is first used, so those names must be set
    /// by then.
    /// </summary>
    public static string LinkLicenzeInvalideTxt = "http://www.agendavendor.example/Agenda/" + Licenza.NomeFileLicenzeInvalidate;
    public static string LinkVersioneCorrenteTxt = "http://www.agendavendor.example/Agenda/" + SoftwareUpdate.CheckVersion.NomeFileVersioneCorrente;
    public static string LinkReleaseNoteXml = "http://www.agendavendor.example/Agenda/" + SoftwareUpdate.CheckVersion.NomeFileReleaseNote;
    public static string LinkAutoUpdateAgendaExe = "http://www.agendavendor.example/Agenda/AutoUpdateAgenda.exe";
    public static string LinkSicurezzaGooglepdf = "http://www.agendavendor.example/Agenda/SicurezzaGoogle.pdf";
    public static string Calcolando_AggiornaNewXml = "http://www.agendavendor.example/Agenda/AggiornaNew.xml";
    public static string PaginaWebSelneRix_IT = "http://www.agendavendor-it.example/";
    
    /// <summary>
    /// Ends with a slash so a file name can be appended directly.
    /// </summary>
    public static string SegnalazioneInterruzioniMinistero = "http://www.processotelematico.giustizia.it/pdapublic/resources/file/Segnalazioni_interruzioni/";

  }
}
