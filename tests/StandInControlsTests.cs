using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Xunit;

namespace Agenda.Tests
{
    // The Crownwood, LiveSwitch and CoolPrintPreview stand-ins, used as the program's forms use them.
    public class StandInControlsTests
    {
        [Fact]
        public void HtmlEditor_KeepsTheDocumentUntilEdited_ThenRewritesTheBodyFromTheText()
        {
            var form = new Form { Size = new Size(600, 400) };
            var pagina = new Crownwood.Magic.Controls.TabPage { Title = "Documenti Personali", Dock = DockStyle.Top };
            var editor = new LiveSwitch.TextControl.Editor { Dock = DockStyle.Fill };
            // As FormInvioEmailGenerica's designer and its draft loading set it.
            editor.BodyHtml = null;
            editor.DocumentText = "<html><body></body></html>";
            editor.Html = null;
            form.Controls.Add(editor);
            form.Controls.Add(pagina);
            using (form)
            {
                form.Show();
                Assert.True(pagina.Visible && editor.Visible);
                Assert.Equal("Documenti Personali", pagina.Text);

                string bozza = "<html><head><title>x</title></head><body style=\"x\"><p>Gentile <b>Avv.</b> Rossi,</p>in allegato l&#39;atto.</body></html>";
                editor.Document.Write(string.Empty);
                editor.DocumentText = bozza;
                Assert.Equal(bozza, editor.DocumentText);
                Assert.Equal("Gentile Avv. Rossi,\nin allegato l'atto.", editor.BodyText);

                ((TextBoxBase)editor.WebBrowser).AppendText("\nCordiali saluti <Avv. Bianchi>");
                Assert.Equal("<html><head><title>x</title></head><body style=\"x\">Gentile Avv. Rossi,<br>in allegato l&#39;atto.<br>Cordiali saluti &lt;Avv. Bianchi&gt;</body></html>",
                    editor.DocumentText);
            }
        }

        [Fact]
        public void PrintPreview_DrawsEveryPageOfTheDocument()
        {
            int pagine = 0;
            var documento = new PrintDocument();
            documento.BeginPrint += (s, e) => pagine = 0;
            documento.PrintPage += (s, e) =>
            {
                e.Graphics.DrawString("Pagina " + ++pagine, SystemFonts.DefaultFont, Brushes.Black, e.MarginBounds.Location);
                e.HasMorePages = pagine < 3;
            };
            using (var anteprima = new CoolPrintPreview.CoolPrintPreviewDialog(null, FormWindowState.Normal))
            {
                anteprima.Document = documento;
                anteprima.Show();
                Application.DoEvents();
                Assert.Equal(3, pagine);
            }
        }

        // Under Mono a form with AutoSize = true never lays out its docked children: the update notice's bottom panel
        // with its only way out ("Chiudi Agenda", no close box) fell past the client area.
        [Fact]
        public void FormsWithoutAutoSize_KeepTheirButtonsInsideTheClientArea()
        {
            Utilities.VariabiliGlobali.VersioneAgenda = "3.0.0";
            Utilities.VariabiliGlobali.VersioneDB = "3.1.0";
            using (var avviso = new Utilities.FormAggiornamentoObbligatorio())
            {
                avviso.Show();
                Application.DoEvents();
                Control pannello = avviso.Controls.Find("BtnChiudiAgenda", true)[0].Parent;
                Assert.True(avviso.ClientRectangle.Contains(pannello.Bounds), pannello.Bounds + " in " + avviso.ClientRectangle);
            }
        }
    }
}
