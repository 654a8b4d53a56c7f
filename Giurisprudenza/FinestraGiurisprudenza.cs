using System.Windows.Forms;

namespace Giurisprudenza
{
    /// <summary>
    /// formMain è senza bordo e va ospitato: questa finestra lo contiene per la voce del menu principale
    /// </summary>
    public static class FinestraGiurisprudenza
    {
        public static Form Apri(IWin32Window proprietario, int codiceUtente)
        {
            formMain giurisprudenza = new formMain(codiceUtente) { TopLevel = false, Dock = DockStyle.Fill };
            Form finestra = new Form { Text = "Giurisprudenza", ClientSize = giurisprudenza.ClientSize, StartPosition = FormStartPosition.CenterScreen };
            finestra.Controls.Add(giurisprudenza);
            finestra.FormClosed += (s, e) => giurisprudenza.Close();
            giurisprudenza.Show();
            finestra.Show(proprietario);
            return finestra;
        }
    }
}
