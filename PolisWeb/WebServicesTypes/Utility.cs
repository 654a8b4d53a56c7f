/*
 * Defines the request and reply records that the application exchanges with its remote
 * case-management services, grouped in three namespaces. Almost all of them derive from Parametri,
 * which gives shallow cloning and a conversion from an event or deadline record into a uniform
 * case reference built by VarPolisWeb.CreaPratica. Request records either inherit an office and
 * register from ParametriRichiesta or declare their own identifiers. Evento adds a static
 * expansion that turns a parent event plus its SubEventoComplementare entries into cloned child
 * records, and SubEventoComplementare can be built back from a civil event. No state is shared
 * between instances except the list references that cloning copies.
 */
using System;
using System.Collections.Generic;

using SigpTypes;
using SicidTypes;
using SiecicTypes;

using PolisWeb;
using WebServicesTypes;

namespace WebServicesTypes
{
    /// <summary>
    /// Common base for every request and reply record, so that any of them can be cloned and, for
    /// the event and deadline types, turned into a case reference.
    /// </summary>
    public class Parametri : ICloneable
    {
        /// <summary>
        /// The copy is shallow: list fields such as SubEventiComplementari, listInfoParte or
        /// ListaAllegati are shared between the original and the clone, so changing a list through
        /// one changes it for the other.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone keeps the runtime type of the original, so a cloned Evento is still
            // an Evento; GeneraSubEventoComplementare relies on this when it casts the clone back.
            // Value fields such as int and DateTime are copied, and string fields share immutable
            // text, so only list and object fields are truly shared.
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Builds a uniform case reference from whichever event or deadline record this is, by
        /// testing the runtime type in a fixed order. The first matching branch wins, so a type
        /// that derives from another listed type must be tested before its base or it will be read
        /// through the base's fields.
        /// </summary>
        public VarPolisWeb.Pratica GetDatiFascicolo()
        {
            // All parts start as empty strings, so a part that the matching branch does not assign
            // reaches CreaPratica as "" rather than null.
            string Anno = "";
            string Numero = "";
            string SubPro = "";
            string idDfaPratica = "";
            string Attore = "";
            string Convenuto = "";
            // Defaults to classic formatting; only the branches for records keyed by idDfa clear
            // it, and the unhandled-type path keeps it.
            bool formattazioneClassica = true;

            // Unqualified type names here resolve to the WebServicesTypes records, because the
            // enclosing namespace is searched before the file's using directives; the SigpTypes
            // versions are therefore tested by their full names.
            if (this is EventoFascicoloAgenda)
            {
                EventoFascicoloAgenda in_evento = (EventoFascicoloAgenda)this;
                // The number is copied as text; a null number stays null and is passed on to the
                // formatting call.
                Numero = in_evento.numeroRuolo;
                // The year is an int here, so it is turned into text; a default of 0 becomes "0",
                // not an empty string.
                Anno = in_evento.annoRuolo.ToString();
                SubPro = in_evento.subProcedimento;
                // Among the WebServicesTypes records, only this one supplies principal parties to
                // the case reference.
                Attore = in_evento.attorePrincipale;
                Convenuto = in_evento.convenutoPrincipale;
            }
            else if (this is SigpTypes.EventoFascicoloAgenda)
            {
                SigpTypes.EventoFascicoloAgenda in_evento = (SigpTypes.EventoFascicoloAgenda)this;
                // Same fields as the branch above, read from the SigpTypes record whose year is a
                // string.
                Numero = in_evento.numeroRuolo;
                // The year is already a string in this record and is passed on unchanged, null
                // included.
                Anno = in_evento.annoRuolo;
                SubPro = in_evento.subProcedimento;
                Attore = in_evento.attorePrincipale;
                Convenuto = in_evento.convenutoPrincipale;
            }
            else if (this is Evento)
            {
                Evento in_evento = (Evento)this;
                // A civil event carries no principal parties, so Attore and Convenuto stay empty
                // for it.
                Numero = in_evento.numero;
                Anno = in_evento.anno;
                SubPro = in_evento.subProcedimento;
            }
            else if (this is InfoScadenze)
            {
                InfoScadenze in_scadenza = (InfoScadenze)this;
                // Deadline records keep the sub-procedure, so they are formatted the classic way
                // with year, number and sub-procedure.
                Numero = in_scadenza.numeroRuolo;
                Anno = in_scadenza.annoRuolo.ToString();
                SubPro = in_scadenza.subProcedimento;
            }
            else if (this is WebServicesTypes.InfoScadenze)
            {
                WebServicesTypes.InfoScadenze in_scadenza = (WebServicesTypes.InfoScadenze)this;
                Numero = in_scadenza.numeroRuolo;
                Anno = in_scadenza.annoRuolo.ToString();
                SubPro = in_scadenza.subProcedimento;
            }
            else if (this is EventoFascicoloRicercaAgenda)
            {
                EventoFascicoloRicercaAgenda in_evento = (EventoFascicoloRicercaAgenda)this;
                // For example, a record with annoRuolo 2 and numeroRuolo "15" yields Anno "2" and
                // Numero "15", and the case is then identified by idDfa.
                Numero = in_evento.numeroRuolo;
                Anno = in_evento.annoRuolo.ToString();
                idDfaPratica = in_evento.idDfa;
                // Agenda search results identify the case by idDfa and carry no sub-procedure, so
                // the docket number is formatted without one.
                formattazioneClassica = false;
            }
            else if (this is WebServicesTypes.InfoScadenzeEsecuzioniCivili)
            {
                WebServicesTypes.InfoScadenzeEsecuzioniCivili in_esec = (WebServicesTypes.InfoScadenzeEsecuzioniCivili)this;
                // The number and the int year are read the same way as for agenda search results.
                Numero = in_esec.numeroRuolo;
                Anno = in_esec.annoRuolo.ToString();
                // Execution deadlines may carry an empty idDfa; the record is then tied to its
                // root procedure, so idDfaRoot is used instead. A null idDfa is not equal to ""
                // and is passed through as null.
                idDfaPratica = in_esec.idDfa == "" ? in_esec.idDfaRoot : in_esec.idDfa;
                formattazioneClassica = false;
            }
            else if (this is InfoScadenzeEsecuzioniCivili)
            {
                InfoScadenzeEsecuzioniCivili in_esec = (InfoScadenzeEsecuzioniCivili)this;
                Numero = in_esec.numeroRuolo;
                Anno = in_esec.annoRuolo.ToString();
                // Same fallback as the other execution deadline type: an empty idDfa falls back to
                // idDfaRoot, a null one is kept.
                idDfaPratica = in_esec.idDfa == "" ? in_esec.idDfaRoot : in_esec.idDfa;
                formattazioneClassica = false;
            }
            else if (this is SigpTypes.InfoScadenze)
            {
                SigpTypes.InfoScadenze in_scadenza = (SigpTypes.InfoScadenze)this;
                // Unlike the WebServicesTypes deadline record, this one also supplies the
                // principal parties.
                Numero = in_scadenza.numeroRuolo;
                Anno = in_scadenza.annoRuolo;
                SubPro = in_scadenza.subProcedimento;
                Attore = in_scadenza.attorePrincipale;
                Convenuto = in_scadenza.convenutoPrincipale;
            }
            else if (this is SigpTypes.Evento)
            {
                SigpTypes.Evento in_evento = (SigpTypes.Evento)this;
                // The descdfa field of this record is not read; only number, year and
                // sub-procedure are taken.
                Numero = in_evento.numero;
                Anno = in_evento.anno;
                SubPro = in_evento.subProcedimento;
            }
            else
            {
                // An unhandled type only shows a message box and does not stop: the method goes on
                // and builds a reference from empty strings. This needs a Windows Forms message
                // loop, so a call from a non-interactive context blocks on the dialog.
                System.Windows.Forms.MessageBox.Show("ERRORE interno  GetNumeroAnnoSubPro: CASO NON GESTITO!!! Tipo: "+this.GetType().ToString());
            }

            // Overwritten in both branches below, so the initial empty value never reaches
            // CreaPratica.
            string NumRuolo = "";
            // Classic formatting combines year, number and sub-procedure; the other path ignores
            // SubPro, which the branches that clear this flag never set anyway.
            if (formattazioneClassica)
                NumRuolo = Utilities.Utilita.GetNumeroRuoloAccorpato(Anno, Numero, SubPro);
            else
                NumRuolo = PolisWeb.WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(Anno, Numero);



            // Attore and Convenuto stay empty for every type that has no principal parties, and
            // idDfaPratica stays empty for every type that uses classic formatting.
            return VarPolisWeb.CreaPratica(Anno, Numero, SubPro, NumRuolo, idDfaPratica, Attore, Convenuto, null);
        }
    }
    /// <summary>
    /// Base for service requests that are scoped to one office and one register.
    /// </summary>
    public class ParametriRichiesta : Parametri
    {
        /// <summary>
        /// Left null unless the caller sets it, since the class declares no constructor.
        /// </summary>
        public string idUfficio;
        public string registro;
    }
    /// <summary>
    /// The six DateTime bounds are value types: left unset they hold DateTime.MinValue, not null,
    /// so an unset bound cannot be told apart from an explicit minimum date.
    /// </summary>
    public class RicercaInformazioniFascicoloPerPartiGiudiceDate_params : ParametriRichiesta
    {
        public string parte;
        public string giudice;
        public DateTime dataUdienzaDal;
        public DateTime dataUdienzaAl;
        public DateTime dataIscrizioneDal;
        public DateTime dataIscrizioneAl;
        public DateTime dataTermineDal;
        public DateTime dataTermineAl;
    }
    /// <summary>
    /// Same shape as the by-number request below; numero is an int that defaults to 0, while anno
    /// is text that defaults to null.
    /// </summary>
    public class RicercaInformazioniFascicoloPerTipo_params : ParametriRichiesta
    {
        public string tipo;
        public int numero;
        public string anno;
    }
    public class RicercaInformazioniFascicoloPerNumero_params : ParametriRichiesta
    {
        public string tipo;
        public int numero;
        public string anno;
    }
    /// <summary>
    /// The date range has no ordering check here, so dal later than al is accepted as given.
    /// </summary>
    public class RicercaScadenze_params : ParametriRichiesta
    {
        public string filtroScadenza;
        public DateTime dal;
        public DateTime al;
    }
    /// <summary>
    /// Carries the same fields as RicercaAgenda_params below, but the two are separate types and
    /// cannot be used in place of each other.
    /// </summary>
    public class Agenda_params : ParametriRichiesta
    {
        public DateTime dal;
        public DateTime al;
    }
    public class RicercaAgenda_params : ParametriRichiesta
    {
        public DateTime dal;
        public DateTime al;
    }
    public class ArchivioFascicoli_params : ParametriRichiesta
    {
        public string attore;
        public string convenuto;
        public DateTime dataComparizione;
        public DateTime dataUdienza;
    }

    /// <summary>
    /// Mixes a text year with int number and sub-procedure, and adds idDfa for services that
    /// identify the case directly.
    /// </summary>
    public class StoricoFascicolo_params : ParametriRichiesta
    {
        public string anno;
        public int numero;
        public int subpro;
        public DateTime dal;
        public DateTime al;
        public DateTime dataRegistrazione;
        public string idDfa;
    }

    /// <summary>
    /// The register year and number are ints, so 0 is what an unset value looks like.
    /// </summary>
    public class DocumentiUtente_params : ParametriRichiesta
    {
        public string tipoDoc;
        public string idOggetto;
        public string testo;
        public int annoRG;
        public int numeroRG;

        public DateTime depositoDal;
        public DateTime depositoAl;
    }

    /// <summary>
    /// A request that names the case by year, number and sub-procedure rather than by idDfa.
    /// </summary>
    public class DocumentiFascicolo_params : ParametriRichiesta
    {
        public string anno;
        public int numero;
        public int subpro;
    }

    /// <summary>
    /// Has the same single field as ElencoPartiPC_params; the two differ only by type.
    /// </summary>
    public class ElencoPartiEC_params : ParametriRichiesta
    {
        public string idDfa;
    }

    public class ElencoPartiPC_params : ParametriRichiesta
    {
        public string idDfa;
    }

    /// <summary>
    /// Names one party within one case, so both identifiers are needed.
    /// </summary>
    public class ProfiloParteEC_params : ParametriRichiesta
    {
        public string idDfa;
        public string idParte;
    }

    public class ProfiloPartePC_params : ParametriRichiesta
    {
        public string idDfa;
        public string idParte;
    }

    /// <summary>
    /// Derives straight from Parametri and so carries no office or register of its own.
    /// </summary>
    public class DownloadDocumento_params : Parametri
    {
        /// <summary>
        /// Its own user identifier, since this record does not inherit any scoping fields.
        /// </summary>
        public string idUtenteCorrente;
        public string idCat;
        /// <summary>
        /// A bool that defaults to false when not set.
        /// </summary>
        public bool original;
        public string numeroRuolo;
        public string nomeFile;
        public string codicePratica;
        public string estensioneFile;
    }

    public class EstraiMasterDetailAtto_params : Parametri
    {
        /// <summary>
        /// Declares its own registro, because it derives from Parametri and not from
        /// ParametriRichiesta.
        /// </summary>
        public string idUtenteCorrente;
        public string idDoc;
        public string ruoloApplicativo;
        public string registro;
    }

    public class EstraiProfiloDocumento_params : Parametri
    {
        public string idUtenteCorrente;
        public string idDoc;
        public string ruoloApplicativo;
        public string registro;
    }

    /// <summary>
    /// Same four-field shape as the two Estrai requests above, with a case identifier in place of a
    /// document one.
    /// </summary>
    public class EstraiListaAttiFascicolo_params : Parametri
    {
        public string idUtenteCorrente;
        public string idFascicolo;
        public string ruoloApplicativo;
        public string registro;
    }

    /// <summary>
    /// Reply record in which each coded attribute comes as a code and description pair; valoreCausa
    /// is a double and dimensioneFile a long, both 0 when absent.
    /// </summary>
    public class ProfiloDocumento : Parametri
    {
        public string depositante_Cognome;
        public string depositante_Nome;
        public string gradoGiudizio;
        public string idDocumento;
        public string idFascicolo;
        public string idRegistro;
        public string materia_Codice;
        public string materia_Descrizione;
        public string oggetto_Codice;
        public string oggetto_Descrizione;
        public string ruolo_Codice;
        public string ruolo_Descrizione;
        public string statoFascicolo_Codice;
        public string statoFascicolo_Descrizione;
        public string tipoAtto_Codice;
        public string tipoAtto_Descrizione;
        public string ufficio_Codice;
        public string ufficio_Descrizione;
        public double valoreCausa;
        public long dimensioneFile;
        public string idCat;
        public string nomeFileOriginale;
    }

    /// <summary>
    /// Not among the types GetDatiFascicolo tests, so calling it on this record takes the unhandled
    /// branch.
    /// </summary>
    public class InfoFascicolo : Parametri
    {
        public string idUfficio;
        /// <summary>
        /// An int year defaults to 0 when the service does not fill it in.
        /// </summary>
        public int annoRuolo;
        public string numeroRuolo;
        public string subProcedimento;
        public DateTime dataUdienza;
        public string giudice;
        public string sezione;
        public string attorePrincipale;
        public string convenutoPrincipale;
        public int numeroAttori;
        public int numeroConvenuti;
        public DateTime dataUltimaModifica;
    }

    /// <summary>
    /// Its int annoRuolo defaults to 0, while the case identifiers idDfa and idFascicolo are kept
    /// as text.
    /// </summary>
    public class InfoFascicoloEsecuzioniCivili : Parametri
    {
        public string idDfa;
        public string idFascicolo;
        public string idUfficio;
        public string registro;
        public string registroDecode;
        public string numeroRuolo;
        public int annoRuolo;
        public string numeroEstensione;
        public string codRito;
        public string descRito;
        public string subProcedimento;
        public DateTime dataUdienza;
        public string giudice;
        public string creditori;
        public string debitori;
    }


    /// <summary>
    /// Here annoRuolo is text, unlike the int year in InfoFascicoloEsecuzioniCivili above.
    /// </summary>
    public class ProfiloFascicoloSiecic : Parametri
    {
        public string idDfa;
        public string idUfficio;
        public string idFascicolo;
        public string idRepFascicolo;
        public string registro;
        public string registroDecode;
        public string annoRuolo;
        public string numeroRuolo;
        public string numeroEstensione;
        public string descrRito;
        public string descrRitoRoot;
        public string descOggetto;
        public string giudice;
        public string descSezione;
        public DateTime dataIscrizione;
        public DateTime dataUltimaUdienza;
        public string descStato;
        public string creditori;
        public string debitori;


        /// <summary>
        /// Both lists are shared between an instance and any clone made from it, because Clone
        /// copies only the references.
        /// </summary>
        public List<SubProcedimentiALL> listaSubProcedimenti;
        public List<InfoParte> listInfoParte;

    }

    public class SubProcedimentiALL : Parametri
    {
        public string descrizioneSubProc;
        public string descrRitoSubProc;
        public string descStatoSubProc;

    }


    /// <summary>
    /// The party list and the numeroCivile object are shared by reference with any clone.
    /// </summary>
    public class ProfiloFascicolo : Parametri
    {
        public string idUfficio;
        public string idFascicolo;
        public string anno;
        public string numero;
        public string subprocedimento;
        public string attoIntroduttivo;
        public string rito;
        public string costituzione;
        public string descRuolo;
        public string descMateria;
        public string descOggetto;
        public string grado;
        public string giudice;
        public string descSezione;
        public DateTime dataIscrizione;
        public DateTime dataPrimaComparizione;
        public DateTime dataUltimaUdienza;
        public string descStato;
        public bool conservatoria;
        public string numeroSezionale;
        public string annoSezionale;
        public DateTime dataUltimaModifica;
        public string idoggetto;

        public List<InfoParte> listInfoParte;
        public NumeroCivile numeroCivile;
    }

    /// <summary>
    /// Una parte del fascicolo (riga delle subRows del profilo o dell'elenco parti).
    /// </summary>
    public class InfoParte : Parametri
    {
        /// <summary>
        /// Carries two separate tax-code fields, codiceFiscale and codiceFiscaleParte, and a
        /// HasOmonimo flag that defaults to false.
        /// </summary>
        public string idParte;
        public string tipo;
        public string descrizione;
        public string nome;
        public string cognome;
        public string codice;
        public string codiceFiscale;
        public string codiceFiscaleParte;
        public string avvocato;
        public DateTime dataNascita;
        public bool HasOmonimo;
    }

    /// <summary>
    /// A shorter party row than ProfiloParte below, which repeats these four fields and adds
    /// addresses.
    /// </summary>
    public class ElencoParti : Parametri
    {
        public string idParte;
        public string ruolo;
        public string descrizione;
        public string codice;
    }

    public class ProfiloParte : Parametri
    {
        public string idParte;
        public string ruolo;
        public string descrizione;
        public string codice;
        public string indirizzoParte;
        public string localitaParte;
        public string provinciaParte;
        public string capParte;
        /// <summary>
        /// The fields from here on describe the legal representative rather than the party itself.
        /// </summary>
        public string descrizioneLegale;
        public string indirizzoAvv;
        public string localitaAvv;
        public string provinciaAvv;
        public string capAvv;
        public string insinuato;
        public string ruoloSocietario;
        public string codiceFiscaleLegale;
    }

    public class NumeroCivile : Parametri
    {
        /// <summary>
        /// All three parts are text, so an empty or null value means a part was not supplied.
        /// </summary>
        public string numpro;
        public string anno;
        public string numero;
    }

    /// <summary>
    /// GetDatiFascicolo reads only numeroRuolo, annoRuolo and subProcedimento from this record;
    /// office, dates and judge are not part of the case reference.
    /// </summary>
    public class InfoScadenze : Parametri
    {
        public string idUfficio;
        public int annoRuolo;
        public string numeroRuolo;
        public string subProcedimento;
        public string tipoScadenza;
        public string descScadenza;
        public DateTime dataScadenza;
        public string giudice;
        public string registro;
    }

    public class InfoScadenzeEsecuzioniCivili : Parametri
    {
        /// <summary>
        /// idDfaRoot is used by GetDatiFascicolo only when idDfa is exactly the empty string.
        /// </summary>
        public string idDfa;
        public string idDfaRoot;
        public string idFascicolo;
        public string idUfficio;
        public int annoRuolo;
        public string numeroRuolo;
        public string numeroEstensione;
        public string tipoScadenza;
        public string descScadenza;
        public DateTime dataScadenza;
        public string giudice;
        public string descrRito;
        public string registro;
        public string registroDecode;
        public string flagTenuta;
    }

    /// <summary>
    /// Its annoRuolo is an int, unlike the string year in the SigpTypes record of the same name.
    /// </summary>
    public class EventoFascicoloAgenda : Parametri
    {
        //Parametri di ricerca
        public string idUfficio;
        public int annoRuolo;
        public string numeroRuolo;
        public string attorePrincipale;
        public string convenutoPrincipale;
        public string subProcedimento;
        //Oggetto
        public string tipo;
        public string desc;
        public DateTime data;
        public DateTime dataRegistrazione;
        public string idDocumento;
    }

    /// <summary>
    /// Has no subProcedimento field, which is why GetDatiFascicolo formats its docket number
    /// without one.
    /// </summary>
    public class EventoFascicoloRicercaAgenda : Parametri
    {
        //Anagrafica fascicolo
        public string idDfa;
        public string idFascicolo;
        public string idUfficio;
        public string registro;
        public string registroDecode;
        public string numeroRuolo;
        public int annoRuolo;
        public string creditori;
        public string debitori;
        public string numeroEstensione;
        public string codRito;
        public string descRito;
        //Oggetto
        public DateTime data;
        public DateTime dataRegistrazione;
        public string desc;
        public string idDocumento;
    }

    public class Evento : Parametri
    {
        public string idUfficio;
        public string anno;
        public string numero;
        public string subProcedimento;
        public string codiceEvento;
        public string codiceTipoEvento;
        public string tipo;
        public string desc;
        public DateTime data;
        public DateTime dataRegistrazione;
        public string idDocumento;
        /// <summary>
        /// Null means there are no complementary sub-events. GeneraEventiComplementari treats null
        /// the same as an empty list.
        /// </summary>
        public List<SubEventoComplementare> SubEventiComplementari=null;

        /// <summary>
        /// Expands a parent event into one record per complementary sub-event. Null or empty input
        /// gives an empty list, never null. The parent itself is not part of the result.
        /// </summary>
        public static List<Parametri> GeneraEventiComplementari(Parametri EventoPadre, List<SubEventoComplementare>  SubEventiComplementari)
        {
            // A fresh list on every call, so callers may add to or clear it without touching the
            // parent.
            List<Parametri> Out = new List<Parametri>();
            // A null list skips the loop and returns the empty list.
            if (SubEventiComplementari != null)
                foreach (SubEventoComplementare Figlio in SubEventiComplementari)
                    Out.Add(GeneraSubEventoComplementare(EventoPadre, Figlio));

            return Out;
        }
        /// <summary>
        /// The clone keeps every field of the parent (office, year, number, sub-procedure and so
        /// on) and takes only description, dates and document id from the child. This keeps each
        /// sub-event tied to the same case.
        /// </summary>
        private static Parametri GeneraSubEventoComplementare(Parametri EventoPadre, SubEventoComplementare Figlio)
        {
            // EventoPadre must not be null. The "as" cast gives null when Clone returns something
            // that is not a Parametri.
            Parametri Out = (EventoPadre.Clone() as Parametri);

            // The leading " - " marks the entry as subordinate to its parent. For example, a child
            // desc of "Deposito" becomes " - Deposito".
            string sDesc = " - " + Figlio.desc;
            // DateTime is a value type, so the clone gets its own copy of each date.
            DateTime dData = Figlio.data;
            DateTime dDataReg = Figlio.dataRegistrazione;
            string sIdDoc = Figlio.idDocumento;

            // Clearing SubEventiComplementari on the clone drops the list reference it shares with
            // the parent, so a generated child is not expanded again.
            if (EventoPadre is WebServicesTypes.Evento)
            {
                (Out as WebServicesTypes.Evento).SubEventiComplementari = null;
                (Out as WebServicesTypes.Evento).desc = sDesc;
                (Out as WebServicesTypes.Evento).data = dData;
                (Out as WebServicesTypes.Evento).dataRegistrazione = dDataReg;
                (Out as WebServicesTypes.Evento).idDocumento = sIdDoc;
            }
            else if (EventoPadre is WebServicesTypes.EventoEsecuzioniCivili)
            {
                (Out as WebServicesTypes.EventoEsecuzioniCivili).SubEventiComplementari = null;
                (Out as WebServicesTypes.EventoEsecuzioniCivili).desc = sDesc;
                (Out as WebServicesTypes.EventoEsecuzioniCivili).data = dData;
                (Out as WebServicesTypes.EventoEsecuzioniCivili).dataReg = dDataReg;
                (Out as WebServicesTypes.EventoEsecuzioniCivili).idDocumento = sIdDoc;
            }

            // A parent that is neither of the two handled event types comes back as an unchanged
            // clone of itself.
            return Out;
        }
    }

    /// <summary>
    /// Does not derive from Parametri, so it cannot be cloned through Parametri or turned into a
    /// case reference.
    /// </summary>
    public class SubEventoComplementare
    {
        public string desc;
        public DateTime data;
        public DateTime dataRegistrazione;
        public string idDocumento;

        /// <summary>
        /// Stores the four values as given; no argument is checked, so null text is kept.
        /// </summary>
        public SubEventoComplementare(string desc, DateTime data, DateTime dataRegistrazione, string idDocumento)
        {
            this.desc = desc;
            this.data = data;
            this.dataRegistrazione = dataRegistrazione;
            this.idDocumento = idDocumento;
        }

        /// <summary>
        /// Only the civil event type is accepted; any other type throws. A null Input makes the
        /// throw line fail with a NullReferenceException instead.
        /// </summary>
        public static SubEventoComplementare CreaFromParametri(Parametri Input)
        {
            // A SigpTypes.Evento or an EventoEsecuzioniCivili is not a WebServicesTypes.Evento and
            // falls through to the throw. For example, an Evento with desc "Udienza" becomes a
            // child with desc "Udienza", and expanding it back with GeneraEventiComplementari
            // gives " - Udienza".
            if (Input is WebServicesTypes.Evento)
            {
                WebServicesTypes.Evento Evento = Input as WebServicesTypes.Evento;
                return new SubEventoComplementare(Evento.desc, Evento.data, Evento.dataRegistrazione, Evento.idDocumento);
            }

            // Throws the base Exception type, so a caller has to catch Exception to handle it.
            throw new Exception("SubEventoComplementare.CreaFromParametri - tipo di input non previsto: "+Input.GetType().Name);
        }
    }

    /// <summary>
    /// Not tested by GetDatiFascicolo, so asking it for a case reference takes the unhandled
    /// branch.
    /// </summary>
    public class EventoEsecuzioniCivili : Parametri
    {
        //Anagrafica fascicolo
        public string annoRuolo;
        public string numeroRuolo;
        public string registroDecode;
        public string numeroEstensione;
        public string debitori;
        public string creditori;
        public string descRito;
        public string desc;
        public DateTime data;
        /// <summary>
        /// Named dataReg here rather than dataRegistrazione, which is why
        /// GeneraSubEventoComplementare sets it through its own branch.
        /// </summary>
        public DateTime dataReg;
        public string idDocumento;
        /// <summary>
        /// Cleared on each generated child in the same way as Evento.SubEventiComplementari.
        /// </summary>
        public List<SubEventoComplementare> SubEventiComplementari=null;
    }

    public class DocumentoUtente : Parametri
    {
        public string idAtto;
        public string tipoAtto;
        public DateTime dataDeposito;
        public string mittente;
        public string descrRito;
        public string descrStorico;
        public string numeroProcedura;
        /// <summary>
        /// The register number is an int here, while most other records keep numeroRuolo as text.
        /// </summary>
        public int numeroRuolo;
        public string subProcedimento;
        public int annoRuolo;
        public string parte;
        public string controparte;
    }

    public class DocumentoFascicolo : Parametri
    {
        public string idUfficio;
        /// <summary>
        /// The document identifiers start with a capital letter here, unlike idDocumento in the
        /// event records.
        /// </summary>
        public string IdDocumento;
        public string IdDocMittente;
        public string tipo;
        public string stato;
        public string autore;
        public string annoDocumento;
        public string numeroDocumento;
        public string annoFascicolo;
        public string numeroFascicolo;
        public string subprocedimento;
        public DateTime dataDeposito;

    }

    public class MasterDetailAtto : Parametri
    {
        public string idCat;
        public string nomeFileOriginale;
        public DateTime dataCreazione;
    }

    /// <summary>
    /// Can nest: each document may hold a list of documents of the same type as its attachments.
    /// </summary>
    public class DocumentoPolisweb : Parametri
    {
        public string IdDocumento;
        public string IdDocumentoPadre;
        public string NomeFileOriginale;
        public DateTime dataDeposito;
        /// <summary>
        /// Shared by reference with any clone, so adding an attachment through a clone also adds it
        /// to the original.
        /// </summary>
        public List<DocumentoPolisweb> ListaAllegati;
        public string VeroNomeFileOriginale;

        /// <summary>
        /// True for a main document; set it to false for an entry in ListaAllegati.
        /// </summary>
        public bool isDocumento=true;
    }
}

namespace SigpTypes
{
    //parametri in input
    public class Agenda_params : Parametri
    {
        public DateTime dal;
        public DateTime al;
    }
    /// <summary>
    /// Like every SigpTypes request record here, it derives from Parametri directly, so it has no
    /// idUfficio or registro; only TestWS_params declares its own office.
    /// </summary>
    public class RicercaScadenze_params : Parametri
    {
        public string filtroScadenza;
        public DateTime dal;
        public DateTime al;
    }
    /// <summary>
    /// All case number parts are text here, while the WebServicesTypes StoricoFascicolo_params
    /// keeps number and sub-procedure as ints; scadTermini is a bool that defaults to false.
    /// </summary>
    public class ProfiloFascicolo_params : Parametri
    {
        public string anno;
        public string numero;
        public string subpro;
        public bool scadTermini;
    }
    /// <summary>
    /// The three DateTime fields hold DateTime.MinValue when the caller leaves them unset.
    /// </summary>
    public class StoricoFascicolo_params : Parametri
    {
        public string anno;
        public string numero;
        public string subpro;
        public DateTime dal;
        public DateTime al;
        public DateTime dataRegistrazione;
    }
    public class ArchivioFascicoli_params : Parametri
    {
        public string attore;
        public string convenuto;
        public DateTime dataComparizione;
    }
    public class TestWS_params : Parametri
    {
        /// <summary>
        /// Its single office field is the only scoping value it carries.
        /// </summary>
        public string idUfficio;
    }
    public class ElencoIncarichiFascicolo_params : Parametri
    {
        //Input
        public string idFascicolo;
    }
    public class ProfiloIncaricoFascicolo_params : Parametri
    {
        public string idFascicolo;
        public string idIncarico;
    }
    public class ElencoDocumentiPubblicati_params : Parametri
    {
        //Input
        public string idFascicolo;
        public string idSentenza;
    }

    public class ElencoPartiFascicolo_params : Parametri
    {
        public string idFascicolo;
    }

    public class ProfiloParte_params : Parametri
    {
        public string idFascicolo;
        public string idParte;
    }

    public class ElencoDocumentiAG_params : Parametri
    {
        /// <summary>
        /// Register and judgment numbers and years are all text; the dal and al bounds default to
        /// DateTime.MinValue.
        /// </summary>
        public string tipoSentenza;
        public string numRuolo;
        public string annoRuolo;
        public string numSentenza;
        public string annoSentenza;
        public DateTime dal;
        public DateTime al;
        public string cognomeGiudice;
        public string ricTesto;
    }

    public class RicercaAtti_params : Parametri
    {
        public string numRuolo;
        public string annoRuolo;
    }

    public class DownloadAtto_params : Parametri
    {
        /// <summary>
        /// Identifies the act and the file name to fetch; the class has no extension or
        /// original-copy flag, unlike DownloadDocumento_params.
        /// </summary>
        public string idrepeatto;
        public string codicePratica;
        public string nomeFileOriginale;
    }

    //parametri in output
    public class InfoFascicolo : Parametri
    {
        /// <summary>
        /// Same fields as WebServicesTypes.InfoFascicolo except dataUltimaModifica, and
        /// GetDatiFascicolo does not handle this type either.
        /// </summary>
        public string idUfficio;
        public int annoRuolo;
        public string numeroRuolo;
        public string subProcedimento;
        public DateTime dataUdienza;
        public string giudice;
        public string sezione;
        public string attorePrincipale;
        public string convenutoPrincipale;
        public int numeroAttori;
        public int numeroConvenuti;
    }

    public class InfoIncaricoCTU : Parametri
    {
        //Anagrafici
        public string idIncarico;
        public string idfascicolo;
        public string idCTU;
        public string nomeCTU;
        public string quesito;
        /// <summary>
        /// Each date holds DateTime.MinValue when the service leaves it out, so a missing date
        /// reads as the minimum date.
        /// </summary>
        public DateTime dataNomina;
        public DateTime dataGiuramento;
        public DateTime dataDeposito;
        public DateTime dataLiquidazione;
        public DateTime dataChiarimento;
        public DateTime dataRevoca;
        public string tipoIncarico;
    }

    public class DocumentoPubblicato : Parametri
    {
        public string idCat;
        public string idFascicolo;
        public string idSentenza;
        
        /// <summary>
        /// The judgment number, its type and the case numbers are all text, as is importo.
        /// </summary>
        public string numSentenza;
        public string tipoSentenza;
        public string annoFascicolo;
        public string numFascicolo;
        public string subPro;
        public DateTime DataEmissione;
        public string esito;
        public string tipoSentenzaMerito; 
        public string importo;
        public string attorePrincipale;
        public string convenutoPrincipale;
        public string giudice;
        public DateTime dataIscr;
        public string descRuolo;
        public string descMateria;
        public string descOggetto;
        public string descSezione;
        
    }

    public class ProfiloParte : Parametri
    {
        /// <summary>
        /// Internal identifier, used to look the party up again and not for display.
        /// </summary>
        public string idParte; // dato tecnico
        public string cognome;
        public string nome;
        /// <summary>
        /// Holds whether the party is the plaintiff or the defendant.
        /// </summary>
        public string tipo; // attore/convenuto
        /// <summary>
        /// Defaults to DateTime.MinValue when no birth date is supplied.
        /// </summary>
        public DateTime dataNascita;
        public string cittaNascita;
        public string codicefiscale;
        public string indirizzo;
        public string citta;
        public string cap;
        public string provincia;
        public string avvocato;
    }

    public class EventoFascicoloAgenda : Parametri
    {
        //Parametri di ricerca
        public string idUfficio;
        public string numeroRuolo;
        public string annoRuolo;
        public string subProcedimento;
        public string tipo;
        //Oggetto
        public string desc;
        public DateTime data;
        public DateTime dataRegistrazione;
        public string attorePrincipale;
        public string convenutoPrincipale;
        public string idDocumento;
    }

    public class Evento : Parametri
    {
        public string idUfficio;
        public string anno;
        public string numero;
        public string subProcedimento;
        public string codiceEvento;
        public string codiceTipoEvento;
        public string tipo;
        public string desc;
        public DateTime data;
        public DateTime dataRegistrazione;
        /// <summary>
        /// The descdfa field is what this record has beyond the civil Evento.
        /// GeneraSubEventoComplementare tests only the WebServicesTypes event types, so a parent of
        /// this type comes back as a clone without the child's values.
        /// </summary>
        public string descdfa;
        public string idDocumento;
    }

    public class InfoScadenze : Parametri
    {
        public string idUfficio;
        /// <summary>
        /// The year is text here, unlike the int year in the WebServicesTypes deadline record;
        /// GetDatiFascicolo passes it on without conversion.
        /// </summary>
        public string annoRuolo;
        public string numeroRuolo;
        public string subProcedimento;
        public string tipoScadenza;
        public string descScadenza;
        public DateTime dataScadenza;
        public string giudice;
        public string attorePrincipale;
        public string convenutoPrincipale;
    }

    /// <summary>
    /// Holds a single infoParte as well as two party lists; the object and both lists are shared
    /// with any clone.
    /// </summary>
    public class ProfiloFascicolo : Parametri
    {
        public string idFascicolo;
        public string idUfficio;
        public string anno;
        public string numero;
        public string subprocedimento;
        public string attoIntroduttivo;
        public string rito;
        public string descRuolo;
        public string descMateria;
        public string descOggetto;
        public string giudice;
        public string descSezione;
        public DateTime dataIscrizione;
        public DateTime dataPrimaComparizione;
        public DateTime dataUltimaUdienza;
        public string descStato;
        public string costituzione;
        /// <summary>
        /// The two amounts are doubles that default to 0, while dtcitaz is text and not a DateTime.
        /// </summary>
        public double impcausa;
        public double contributounificato;
        public string dtcitaz;
        public WebServicesTypes.InfoParte infoParte;

        public List<WebServicesTypes.InfoParte> listInfoParte;
        public List<ProfiloParte> listProfiloParte;
    }

    /// <summary>
    /// Declares no fields of its own, so it carries only what Parametri provides.
    /// </summary>
    public class InfoAtto : Parametri
    {

    }

}

namespace SiecicTypes
{
    /// <summary>
    /// SiecicTypes requests derive from ParametriRichiesta, so each one inherits idUfficio and
    /// registro and adds the idDfa of the case.
    /// </summary>
    public class ElencoSpese_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    public class ElencoSpese : WebServicesTypes.Parametri
    {
        public DateTime data;
        public string descrizioneStato;
        public string parte;
        public string beneficiario;
        /// <summary>
        /// The total is text, not a number, so it is passed on as it comes.
        /// </summary>
        public string totaleMovimento;
    }

    public class ElencoPendenze_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    public class ElencoPendenze : WebServicesTypes.Parametri
    {
        public string registroDecode;
        public string numeroRuolo;
        public string numeroEstensione;
        /// <summary>
        /// An int year that is 0 when not supplied.
        /// </summary>
        public int annoRuolo;
        public string debitori;
        public string creditori;
        public string descrRito;
        public string idDoc;
        public DateTime dataRichiesta;
        public string provenienza;
        public string tipoDocumento;
    }

    public class ProfiloPendenza_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
        public string idDoc;
    }
    public class ProfiloPendenza : WebServicesTypes.Parametri
    {
        public string idPendenza;
        public string registroDecode;
        public string numeroRuolo;
        public string numeroEstensione;
        public int annoRuolo;
        public string debitori;
        public string creditori;
        public string descrRito;
        public DateTime dataRichiesta;
        public string provenienza;
        public string tipoDocumento;
        /// <summary>
        /// Defaults to DateTime.MinValue, as do the reminder and delivery dates below.
        /// </summary>
        public DateTime dataTermine;
        public DateTime dataSollecito;
        public DateTime dataConsegna;
    }

    public class ElencoLibretti_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    public class ElencoLibretti : WebServicesTypes.Parametri 
    {
        public string idLibretto;
        public string numero;
        public string intestazione;
        public string descrizioneStato;
    }

    public class ProfiloLibretto_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
        public string idLibretto;
    }
    public class ProfiloLibretto : WebServicesTypes.Parametri
    {
        public string idLibretto;
        public string numero;
        public string intestazione;
        public string descrizioneStato;
        public string istituto;
        public string filiale;
        public DateTime dataApertura;
        public string apertoDa;
        /// <summary>
        /// The balance comes as a separate object and the movements as a list; both are shared by
        /// reference with any clone.
        /// </summary>
        public SaldoLibretto saldoLibretto;
        public List<MovimentiXLibretto> movimentiXLibretto;
    }

    public class SaldoLibretto:WebServicesTypes.Parametri
    {
        /// <summary>
        /// The balance is held as text.
        /// </summary>
        public string saldo;
    }

    public class MovimentiXLibretto:WebServicesTypes.Parametri
    {
        public string importo;
        public DateTime dataMovimento;
        public string causale;
    }

    public class ElencoStatoPassivo_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    public class ElencoStatoPassivo : WebServicesTypes.Parametri
    {
        public string creditore;
        /// <summary>
        /// The insinuation number and type arrive together as one string.
        /// </summary>
        public string numeroEtipoInsinuazione;
        public string statoCredito;
        public string descrizioneCredito;
        public DateTime dataDecorrenzaCredito;
        public string importoCredito;
        public string capitaleCredito;
    }

    public class ElencoInsinuazioni_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    public class ElencoInsinuazioni : WebServicesTypes.Parametri
    {
        public DateTime data;
        public string numeroEtipo;
        public string creditore;
    }

    public class ElencoLotti_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    /// <summary>
    /// The same four fields open ProfiloLotto below, which adds the sale details.
    /// </summary>
    public class ElencoLotti : WebServicesTypes.Parametri
    {
        public string idLotto;
        public string descrizione;
        public string numero;
        public string tipo;
    }

    public class ProfiloLotto_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
        public string idLotto;
    }
    public class ProfiloLotto : WebServicesTypes.Parametri
    {
        public string idLotto;
        public string descrizione;
        public string numero;
        public string tipo;
        /// <summary>
        /// Stored as an int flag, while inVendita is a string.
        /// </summary>
        public int autorizzato;
        public string inVendita;
        public string stato;
        public string baseAsta;
        public string stima;
        public DateTime dataUdienza;
        public string aggiudicatario;
        public string importo;

        /// <summary>
        /// Shared by reference with any clone, like the other list fields.
        /// </summary>
        public List<ElencoBeniXLotto> elencoBeniXlotto;
    }

    public class ElencoBeniXLotto : WebServicesTypes.Parametri
    {
        public string DescrizioneBene;
        public string ClasseBene;
        public string FrazioneBene;
        public string TipoDiritto;
        public string Stima;
        /// <summary>
        /// Stored as a long, unlike the string fields around it.
        /// </summary>
        public long Immobiliare;
    }

    /// <summary>
    /// Same name and fields as WebServicesTypes.RicercaAgenda_params; inside this namespace the
    /// unqualified name resolves to this type.
    /// </summary>
    public class RicercaAgenda_params : WebServicesTypes.ParametriRichiesta
    {
        public DateTime dal;
        public DateTime al;
    }

    public class ElencoBeniImmobili_params : WebServicesTypes.ParametriRichiesta
    {
        public string idDfa;
    }
    /// <summary>
    /// Every field is text, stima included.
    /// </summary>
    public class BeniImmobili : WebServicesTypes.Parametri
    {
        public string debitori;
        public string descrizione;
        public string statoDiritto;
        public string ubicazione;
        public string frazione;
        public string tipoDiritto;
        public string stima;
    }
    public class ElencoBeniMobili_params : WebServicesTypes.ParametriRichiesta
    {
        /// <summary>
        /// Carries only the case idDfa on top of the inherited office and register.
        /// </summary>
        public string idDfa;
    }
}
