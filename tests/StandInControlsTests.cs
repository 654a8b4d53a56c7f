using System.Windows.Forms;
using Xunit;

namespace Agenda.Tests
{
    public class StandInControlsTests
    {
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
