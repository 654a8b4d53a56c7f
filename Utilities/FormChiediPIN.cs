/*
 * A modal PIN dialog. The caller sets up the error line through the constructor, calls ShowDialog,
 * and reads PinInserito only when the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>Chiede il PIN del dispositivo di firma; con MostraErrorePin avverte che il PIN precedente era errato.</summary>
    public class FormChiediPIN : Form
    {
        /// <summary>
        /// The text box masks what is typed, and PinInserito returns its text unchanged, with no
        /// trimming.
        /// </summary>
        private readonly TextBox TxtPin = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 52), Width = 260 };

        public string PinInserito { get { return TxtPin.Text; } }

        public FormChiediPIN(bool MostraErrorePin)
        {
            Text = "Inserimento PIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(284, 130);
            Label LblPin = new Label { Text = "Inserire il PIN del dispositivo di firma:", Location = new Point(12, 12), AutoSize = true };
            // The red line is created in every case and only shown when the constructor is told
            // the last PIN was rejected.
            Label LblErrore = new Label { Text = "PIN errato: riprovare.", Location = new Point(12, 30), AutoSize = true, ForeColor = Color.Red, Visible = MostraErrorePin };
            // The buttons' DialogResult values close the form and become ShowDialog's result;
            // AcceptButton and CancelButton link them to Enter and Esc.
            Button BtnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 90) };
            Button BtnAnnulla = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Location = new Point(197, 90) };
            Controls.AddRange(new Control[] { LblPin, LblErrore, TxtPin, BtnOk, BtnAnnulla });
            AcceptButton = BtnOk;
            CancelButton = BtnAnnulla;
        }
    }
}
