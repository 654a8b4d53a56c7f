/*
 * Identifies a case party either by numeric code plus legal nature or by a party change record;
 * the fields of the unused route stay empty.
 */
#region Using Directives
using Utilities;
#endregion Using Directives


namespace PolisWeb
{
    struct IdentificazioneParte
    {
		public readonly Utilities.StoricoPw.PartePratica.ModificheParte parteIdentificata;
        public readonly int CodUtente;
	    public readonly Utilities.NaturaGiuridica naturaGiuridica;

		/// <summary>L'identificazione è eseguita parte componente la pratica attraverso il codParte</summary>
		public IdentificazioneParte(int idParte, NaturaGiuridica naturaGiuridica)
		{
			this.CodUtente = idParte;
			this.naturaGiuridica = naturaGiuridica;
			parteIdentificata = null;
		}

		public IdentificazioneParte(Utilities.StoricoPw.PartePratica.ModificheParte parteIdentificata)
		{ 
			// Code -1 and null nature mark that the change record carries the identification.
			CodUtente = -1;
			naturaGiuridica = null; 
			this.parteIdentificata = parteIdentificata;
		}
	}
}
