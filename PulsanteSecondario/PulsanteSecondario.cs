namespace PulsanteSecondario
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Drawing;
    using global::System.Windows.Forms;

    /// <summary>
    /// Classe per la definizione di un pulsante su cui poter applicare sottoimmagini e controllare lo stato del pulsante
    /// </summary>
    public partial class PulsanteSecondario : PictureBox
    {
        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public PulsanteSecondario()
        {
            PulsanteSecondario _Me = this;
            // Subscribing to the base Click routes every click through the state switch below.
            base.Click += new System.EventHandler(this.PulsanteSecondario_Click);
            // The control starts in state 1, so the first click in slide mode moves it to the
            // pressed image.
            this.ImageAct = 1;
            this.ImageSl = false;

            // This call is required by the Windows Form Designer.
            _Me.InitializeComponent();
        }

        /// <summary>
        /// Rilascia le risorse in uso.
        /// </summary>
        /// <param name="disposing">true se le risorse gestite devono essere eliminate; false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            Cursor = Cursors.Hand;
            SizeMode = PictureBoxSizeMode.AutoSize;
        }

        /// <summary>
        /// Permette di aggiungere la prima immagine
        /// </summary>
        public System.Drawing.Image ImageNormal
        {
            get { return Image1; }
            set
            {
                Image1 = value;
                // Assigning the normal image shows it at once, whatever ImageAct currently holds.
                Image = value;
            }
        }

        /// <summary>
        /// Permette di aggiungere la seconda immagine
        /// </summary>
        public System.Drawing.Image ImageClicked
        {
            get { return Image2; }
            // Only the stored image changes here. The display picks it up on the next click or the
            // next ImageActive = 2.
            set { Image2 = value; }
        }

        /// <summary>
        /// Indica l'immagine attiva, 1 per ImageNormal (default), 2 per ImageClicked, questa proprietà è inutile se ImageSlide è su true
        /// </summary>
        public int ImageActive
        {
            get { return ImageAct; }
            set
            {
                ImageAct = value;

                // Any int is stored, but only 1 and 2 change the displayed image. For example, 3
                // leaves the current picture as it is.
                switch (value)
                {
                    case 1:
                        Image = Image1;
                        break;
                    case 2:
                        Image = Image2;
                        break;
                }
            }
        }

        /// <summary>
        /// Indica se il pulsante apparirà premuto o no dopo essere stato premuto
        /// </summary>
        public bool ImageSlide
        {
            get { return ImageSl; }
            set { ImageSl = value; }
        }

        /// <summary>
        /// Sub chiamata dalla classe ogni qual vota che il pulsante viene premuto
        /// </summary>
        private void PulsanteSecondario_Click(System.Object sender, System.EventArgs e)
        {
            // In slide mode each click swaps between the two images. If ImageAct holds any value
            // other than 1 or 2, the click changes nothing.
            if (ImageSl == true)
            {
                switch (ImageAct)
                {
                    case 1:
                        Image = Image2;
                        ImageAct = 2;
                        break;
                    case 2:
                        Image = Image1;
                        ImageAct = 1;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Without slide mode a click always shows the pressed image and sets the state to
                // 2. Later clicks keep it there until ImageActive is set from code.
                Image = Image2;
                ImageAct = 2;
            }
        }
    }
}
