using System.Drawing;
using Xunit;

namespace Agenda.Tests
{
    public class CustomControlsTests
    {
        [Fact]
        public void PulsanteSecondario_InSlideMode_EachClickTogglesTheImage()
        {
            var first = new Bitmap(4, 4);
            var second = new Bitmap(4, 4);
            var button = new PulsanteSecondario.PulsanteSecondario { ImageNormal = first, ImageClicked = second, ImageSlide = true };
            Assert.Same(first, button.Image);
            button.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(button, new object[] { System.EventArgs.Empty });
            Assert.Same(second, button.Image);
        }
    }
}
