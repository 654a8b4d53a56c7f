/*
 * Keeps a case party's surname, first name and homonym flag, copied from a web-service party
 * record, for the case list form.
 */
#region Using Directives
#endregion Using Directives


namespace PolisWeb
{
	public partial class FormElencoPratiche : System.Windows.Forms.Form
	{
		internal class PartePratica  
		{
		    internal PartePratica (WebServicesTypes.InfoParte Parte, VarPolisWeb.TipoUtente TipologiaUtente)
		    {
		    	this.Cognome = Parte.cognome;
		    	this.Nome = Parte.nome;
		        // The user type is not read from Parte but given by the caller.
		        this.TipologiaUtente = TipologiaUtente;
		        this.HasOmonimo = Parte.HasOmonimo;
		    }
		    internal string Cognome;
		    internal string Nome;
		    internal VarPolisWeb.TipoUtente TipologiaUtente;
		    internal bool HasOmonimo;
		}
	}
}
