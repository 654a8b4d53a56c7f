/*
 * Presents one panel as three stacked rows, each split into a left edge, a middle and a right
 * edge, with all nine cells sized, colored and given images from outside. The designer half builds
 * the nested panels, and each cell holds a PictureBox that fills the cell and stretches its image.
 * The properties here read and write those child controls directly, so there is no separate state
 * to keep in sync. The constructor must call InitializeComponent before touching any property,
 * because every property dereferences a child control that InitializeComponent creates.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PanelLayout1._0
{
    public partial class PanelLayout10
    {
        public PanelLayout10()
        {
            // Builds every child panel and picture box; each property below dereferences these
            // fields, so using any of them earlier would throw a NullReferenceException.
            InitializeComponent();

            // Each edge band and edge column starts 10 pixels thick, matching the designer sizes.
            // The nine colors alternate gray and black in a checkerboard and replace the colors
            // the designer set, so the center cell ends up gray.
            HeightB = 10;
            HeightT = 10;
            WidthTL = 10;
            WidthTR = 10;
            WidthCL = 10;
            WidthCR = 10;
            WidthBL = 10;
            WidthBR = 10;
            BackColorTL = Color.Gray;
            BackColorTC = Color.Black;
            BackColorTR = Color.Gray;
            BackColorCL = Color.Black;
            BackColorCC = Color.Gray;
            BackColorCR = Color.Black;
            BackColorBL = Color.Gray;
            BackColorBC = Color.Black;
            BackColorBR = Color.Gray;
            // Clearing every image leaves each transparent picture box showing only its cell's
            // back color.
            BackgroundImageTL = null;
            BackgroundImageTC = null;
            BackgroundImageTR = null;
            BackgroundImageCL = null;
            BackgroundImageCC = null;
            BackgroundImageCR = null;
            BackgroundImageBL = null;
            BackgroundImageBC = null;
            BackgroundImageBR = null;
        }

        /// <summary>
        /// Thickness of the band docked to the top edge; docking makes its width follow this
        /// control, so only the height matters here.
        /// </summary>
        public int HeightT
        {
            get
            {
                return this.panelTop.Height;
            }
            set
            {
                this.panelTop.Height = value;
            }
        }
        /// <summary>
        /// Same as HeightT, for the band docked to the bottom edge.
        /// </summary>
        public int HeightB
        {
            get
            {
                return this.panelBottom.Height;
            }
            set
            {
                this.panelBottom.Height = value;
            }
        }

        /// <summary>
        /// Width of panelTopL, which the designer docks to the right edge of the top row, so this
        /// value sizes the right-hand column of that row; its height follows the row.
        /// </summary>
        public int WidthTL
        {
            get
            {
                return this.panelTopL.Width;
            }
            set
            {
                this.panelTopL.Width = value;
            }
        }
        /// <summary>
        /// Width of panelTopR, which the designer docks to the left edge of the top row.
        /// </summary>
        public int WidthTR
        {
            get
            {
                return this.panelTopR.Width;
            }
            set
            {
                this.panelTopR.Width = value;
            }
        }

        /// <summary>
        /// Center-row counterpart of WidthTL and WidthTR, with the same docking: panelCenterL sits
        /// on the right edge and panelCenterR on the left.
        /// </summary>
        public int WidthCL
        {
            get
            {
                return this.panelCenterL.Width;
            }
            set
            {
                this.panelCenterL.Width = value;
            }
        }
        public int WidthCR
        {
            get
            {
                return this.panelCenterR.Width;
            }
            set
            {
                this.panelCenterR.Width = value;
            }
        }

        /// <summary>
        /// Bottom-row counterpart, again with panelBottomL docked right and panelBottomR docked
        /// left.
        /// </summary>
        public int WidthBL
        {
            get
            {
                return this.panelBottomL.Width;
            }
            set
            {
                this.panelBottomL.Width = value;
            }
        }
        public int WidthBR
        {
            get
            {
                return this.panelBottomR.Width;
            }
            set
            {
                this.panelBottomR.Width = value;
            }
        }

        /// <summary>
        /// Back color of a cell panel. Its picture box has a transparent background, so this color
        /// shows wherever no image is drawn, for instance after the image is set to null.
        /// </summary>
        public Color BackColorTR
        {
            get
            {
                return this.panelTopR.BackColor;
            }
            set
            {
                this.panelTopR.BackColor = value;
            }
        }
        public Color BackColorTL
        {
            get
            {
                return this.panelTopL.BackColor;
            }
            set
            {
                this.panelTopL.BackColor = value;
            }
        }
        public Color BackColorTC
        {
            get
            {
                return this.panelTopC.BackColor;
            }
            set
            {
                this.panelTopC.BackColor = value;
            }
        }

        public Color BackColorCL
        {
            get
            {
                return this.panelCenterL.BackColor;
            }
            set
            {
                this.panelCenterL.BackColor = value;
            }
        }
        public Color BackColorCR
        {
            get
            {
                return this.panelCenterR.BackColor;
            }
            set
            {
                this.panelCenterR.BackColor = value;
            }
        }
        public Color BackColorCC
        {
            get
            {
                return this.panelCenterC.BackColor;
            }
            set
            {
                this.panelCenterC.BackColor = value;
            }
        }

        public Color BackColorBL
        {
            get
            {
                return this.panelBottomL.BackColor;
            }
            set
            {
                this.panelBottomL.BackColor = value;
            }
        }
        public Color BackColorBR
        {
            get
            {
                return this.panelBottomR.BackColor;
            }
            set
            {
                this.panelBottomR.BackColor = value;
            }
        }
        public Color BackColorBC
        {
            get
            {
                return this.panelBottomC.BackColor;
            }
            set
            {
                this.panelBottomC.BackColor = value;
            }
        }

        /// <summary>
        /// Image of a cell's picture box, which fills the cell and uses StretchImage, so any image
        /// is scaled to the cell's current size without keeping its aspect ratio; null shows the
        /// cell's back color.
        /// </summary>
        public Image BackgroundImageTL
        {
            get
            {
                return this.pictureTopL.Image;
            }
            set
            {
                this.pictureTopL.Image = value;
            }
        }
        public Image BackgroundImageTC
        {
            get
            {
                return this.pictureTopC.Image;
            }
            set
            {
                this.pictureTopC.Image = value;
            }
        }
        public Image BackgroundImageTR
        {
            get
            {
                return this.pictureTopR.Image;
            }
            set
            {
                this.pictureTopR.Image = value;
            }
        }

        public Image BackgroundImageCL
        {
            get
            {
                return this.pictureCenterL.Image;
            }
            set
            {
                this.pictureCenterL.Image = value;
            }
        }
        public Image BackgroundImageCC
        {
            get
            {
                return this.pictureCenterC.Image;
            }
            set
            {
                this.pictureCenterC.Image = value;
            }
        }
        public Image BackgroundImageCR
        {
            get
            {
                return this.pictureCenterR.Image;
            }
            set
            {
                this.pictureCenterR.Image = value;
            }
        }

        public Image BackgroundImageBL
        {
            get
            {
                return this.pictureBottomL.Image;
            }
            set
            {
                this.pictureBottomL.Image = value;
            }
        }
        public Image BackgroundImageBC
        {
            get
            {
                return this.pictureBottomC.Image;
            }
            set
            {
                this.pictureBottomC.Image = value;
            }
        }
        public Image BackgroundImageBR
        {
            get
            {
                return this.pictureBottomR.Image;
            }
            set
            {
                this.pictureBottomR.Image = value;
            }
        }

        /// <summary>
        /// Runs for controls added directly to this panel, including the three row panels added in
        /// InitializeComponent, before the designer's later SendToBack calls reorder them. Each new
        /// control is moved to the front of the z-order, so WinForms docking lays it out after its
        /// siblings and draws it above them. Focus is also requested for it, which does nothing if
        /// the control cannot take focus yet.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.BringToFront();
            e.Control.Focus();
        }
    }
}
