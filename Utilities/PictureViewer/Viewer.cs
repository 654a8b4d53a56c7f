/*
 * A Panel that hosts a single PictureBox at its origin and rearranges it whenever the image, the
 * mode or the panel size changes. Each change goes through AggiornaLayout, which sets the
 * scrolling and sizing together for the current mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PictureViewer
{
    /// <summary>
    /// Mostra un'immagine: in RatioStretch adattata al controllo senza deformarla, in Scrollable a grandezza
    /// reale con le barre di scorrimento.
    /// </summary>
    public class Viewer : Panel
    {
        private readonly PictureBox Riquadro = new PictureBox();
        private SizeMode _ImageSizeMode = SizeMode.RatioStretch;

        public Viewer()
        {
            Riquadro.Location = Point.Empty;
            Controls.Add(Riquadro);
            AggiornaLayout();
        }

        public Image Image
        {
            get { return Riquadro.Image; }
            set { Riquadro.Image = value; AggiornaLayout(); }
        }

        public SizeMode ImageSizeMode
        {
            get { return _ImageSizeMode; }
            set { _ImageSizeMode = value; AggiornaLayout(); }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AggiornaLayout();
        }

        /// <summary>
        /// Dock, SizeMode and AutoScroll are always set together so that switching modes does not
        /// leave settings from the other mode.
        /// </summary>
        private void AggiornaLayout()
        {
            if (_ImageSizeMode == SizeMode.Scrollable)
            {
                // The box grows to the image's real size and is not docked, which lets the panel's
                // scroll bars cover any overflow.
                AutoScroll = true;
                Riquadro.Dock = DockStyle.None;
                Riquadro.SizeMode = PictureBoxSizeMode.AutoSize;
            }
            else
            {
                AutoScroll = false;
                // The box fills the panel, and Zoom scales the image to fit while keeping its
                // aspect ratio, so no scrolling is needed.
                Riquadro.Dock = DockStyle.Fill;
                Riquadro.SizeMode = PictureBoxSizeMode.Zoom;
            }
        }
    }
}
