/*
 * Checks two custom controls without showing them: PanelLayout resizes its named inner panels when
 * SizePanels changes, and PulsanteSecondario in slide mode swaps its image on each click.
 */
using System.Drawing;
using Xunit;

namespace Agenda.Tests
{
    public class CustomControlsTests
    {
        [Fact]
        public void PanelLayout_ChangingSizePanelsResizesTheOuterCells()
        {
            var layout = new CustomControlsDemo.PanelLayout { Size = new Size(272, 216) };
            layout.SizePanels.HeightTop = 35;
            layout.SizePanels.WidthTopLeft = 12;
            var top = layout.Controls["panelTop"];
            Assert.Equal(35, top.Height);
            Assert.Equal(12, top.Controls["panelTopL"].Width);
            // Assigning a new default SizePanels puts the top row back to 20.
            layout.SizePanels = new PanelLayout1._0.SizePanelLayoutClass();
            Assert.Equal(20, top.Height);
        }

        [Fact]
        public void PulsanteSecondario_InSlideMode_EachClickTogglesTheImage()
        {
            var first = new Bitmap(4, 4);
            var second = new Bitmap(4, 4);
            var button = new PulsanteSecondario.PulsanteSecondario { ImageNormal = first, ImageClicked = second, ImageSlide = true };
            Assert.Same(first, button.Image);
            // OnClick is protected, so it is called by reflection to run the click logic without a
            // window or a mouse.
            button.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(button, new object[] { System.EventArgs.Empty });
            Assert.Same(second, button.Image);
        }
    }
}
