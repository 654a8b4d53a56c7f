using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Utilities.UI
{
    /// <summary>
    /// Anteprima di stampa di un elenco: titolo della pagina, intestazione dell'elenco e piè di pagina.
    /// </summary>
    public static class FormStampaLista
    {
        public static void ShowDialogPrintList(ListView Elenco, string Titolo, string Intestazione, string PieDiPagina)
        {
            using (ListViewPrinter Stampa = new ListViewPrinter { ListView = Elenco, DocumentName = Titolo, Header = Intestazione, Footer = PieDiPagina })
                Stampa.PrintPreview();
        }
    }
}
