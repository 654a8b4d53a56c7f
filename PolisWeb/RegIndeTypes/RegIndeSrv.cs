namespace RegIndeTypes
{
    #region ricercaSoggetto_params
    /// <summary>
    /// Request filter for a subject search. Any of the three strings may be null, and null values
    /// are still part of the request object.
    /// </summary>
    public class ricercaSoggetto_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string cognome;

        /// <remarks/>
        public string nome;

        /// <remarks/>
        public string codiceEnte;
    }

    #endregion

    #region dettagliSoggettoPerCodice_params

    /// <summary>
    /// parametri di ricerca del webservice di regionde
    /// </summary>
    /// <param name="codiceFiscale"></param>
    public class dettagliSoggettoPerCodice_params : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Null unless set by the caller.
        /// </summary>
        /// <remarks/>
        public string codiceFiscale;
    }

    #endregion
}
