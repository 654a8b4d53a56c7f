/*
 * Holds the web addresses the program opens or downloads from: fixed constants for public portals,
 * plus static strings built once, when the class is first used, by joining two configurable base
 * addresses with fixed paths.
 */
namespace Utilities
{
  public static class LinkWeb
  {
    public const string LinkProcessoTributario = "https://sigit.finanze.it/NIRWeb/login.jsp";
    public const string LinkProcessoAmministrativo = "https://www.giustizia-amministrativa.it/cdsavvocati/faces/login.jsp?p=a";
    public const string LinkModuliPT = "https://www.giustizia-amministrativa.it/cdsintra/cdsintra/ProcessoAmministrativoTelematico/Modulistica/index.html";
    public const string LinkDownloadFirmaOkPosteCert = "http://postecert.poste.it/firma/download.shtml";
    // The vendor's site and the ministry's notice directory: settings of Agenda.exe.config, defaulting to the real addresses.
    static readonly string SitoVendor = ParametriConfig.Leggi("sitovendor", "http://www.agendavendor.example/");
    static readonly string SitoMinistero = ParametriConfig.Leggi("sitoministero", "http://www.processotelematico.giustizia.it/");
    /// <summary>
    /// Static initializers run in textual order, so the two base fields above must stay declared
    /// before every field that uses them. Moved below, they would still be null here, and the
    /// result would be the bare path. These fields are computed once and are not readonly, so later
    /// config changes are not seen but code can reassign them.
    /// </summary>
    public static string UploadStatistiche = SitoVendor + "AgendaRoma/checkLicenza.aspx";
    public static string Registrazione_AgendaFREE = SitoVendor + "AgendaFree/Registrazione.aspx";
    public static string Registrazione_AgendaROMA = SitoVendor + "AgendaRoma/RegistrazioneRoma.aspx";

    /// <summary>
    /// The file names come from Licenza and CheckVersion and are appended to the vendor's Agenda
    /// folder.
    /// </summary>
    public static string LinkLicenzeInvalideTxt = SitoVendor + "Agenda/" + Licenza.NomeFileLicenzeInvalidate;
    public static string LinkVersioneCorrenteTxt = SitoVendor + "Agenda/" + SoftwareUpdate.CheckVersion.NomeFileVersioneCorrente;
    public static string LinkReleaseNoteXml = SitoVendor + "Agenda/" + SoftwareUpdate.CheckVersion.NomeFileReleaseNote;
    public static string LinkAutoUpdateAgendaExe = SitoVendor + "Agenda/AutoUpdateAgenda.exe";
    public static string LinkSicurezzaGooglepdf = SitoVendor + "Agenda/SicurezzaGoogle.pdf";
    public static string Calcolando_AggiornaNewXml = SitoVendor + "Agenda/AggiornaNew.xml";
    public static string PaginaWebSelneRix_IT = "http://www.agendavendor-it.example/";
    
    /// <summary>
    /// Ends with a slash, so it names a folder rather than a file.
    /// </summary>
    public static string SegnalazioneInterruzioniMinistero = SitoMinistero + "pdapublic/resources/file/Segnalazioni_interruzioni/";

  }
}
