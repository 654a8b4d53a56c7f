namespace RegIndeTypes
{
    #region ricercaSoggetto_params
    /// <summary>
    /// Request filter for a subject search. Any of the three strings may be null, and null values
    /// are still part of the request object.
    /// </summary>
    public class ricercaSoggetto_params : WebServicesTypes.Parametri
    {
        private string cognomeField;

        private string nomeField;

        private string codiceEnteField;

        /// <remarks/>
        public string cognome
        {
            get
            {
                return this.cognomeField;
            }
            set
            {
                this.cognomeField = value;
            }
        }

        /// <remarks/>
        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public string codiceEnte
        {
            get
            {
                return this.codiceEnteField;
            }
            set
            {
                this.codiceEnteField = value;
            }
        }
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
        private string codiceFiscaleField;

        /// <remarks/>
        public string codiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
            }
        }
    }

    #endregion
}
