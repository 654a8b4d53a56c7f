using System.Windows.Forms;

namespace Utilities
{
    public partial class FormProgressBar : Form
    {
        public FormProgressBar(string Title, string Message)
        {
            InitializeComponent();
            this.Cursor = Cursors.WaitCursor;

            // imposto il titolo iniziale
            this.Text = Title;
            // setto il messaggio di form durante l'esecuzione del processo
            lTestoForm.Text = Message;
        }

        /// <summary>
        /// Undoes the wait cursor set in the constructor.
        /// </summary>
        private void FormProgressBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
    }
}
