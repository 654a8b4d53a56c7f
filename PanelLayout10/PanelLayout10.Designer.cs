using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace PanelLayout1._0
{
    public partial class PanelLayout10 : System.Windows.Forms.Panel
    {
        //Panel overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelTopL = new System.Windows.Forms.Panel();
            this.pictureTopL = new System.Windows.Forms.PictureBox();
            this.panelTopR = new System.Windows.Forms.Panel();
            this.pictureTopR = new System.Windows.Forms.PictureBox();
            this.panelTopC = new System.Windows.Forms.Panel();
            this.pictureTopC = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelBottomL = new System.Windows.Forms.Panel();
            this.pictureBottomL = new System.Windows.Forms.PictureBox();
            this.panelBottomR = new System.Windows.Forms.Panel();
            this.pictureBottomR = new System.Windows.Forms.PictureBox();
            this.panelBottomC = new System.Windows.Forms.Panel();
            this.pictureBottomC = new System.Windows.Forms.PictureBox();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelCenterL = new System.Windows.Forms.Panel();
            this.pictureCenterL = new System.Windows.Forms.PictureBox();
            this.panelCenterR = new System.Windows.Forms.Panel();
            this.pictureCenterR = new System.Windows.Forms.PictureBox();
            this.panelCenterC = new System.Windows.Forms.Panel();
            this.pictureCenterC = new System.Windows.Forms.PictureBox();
            this.panelTopL.SuspendLayout();
            this.panelTopR.SuspendLayout();
            this.panelTopC.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelBottomL.SuspendLayout();
            this.panelBottomR.SuspendLayout();
            this.panelBottomC.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.panelCenterL.SuspendLayout();
            this.panelCenterR.SuspendLayout();
            this.panelCenterC.SuspendLayout();
            this.SuspendLayout();
            //
            //panelTop
            //
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelCenter);
            this.panelTop.Controls.Add(this.panelTopL);
            this.panelTop.Controls.Add(this.panelTopR);
            this.panelTop.Controls.Add(this.panelTopC);
            this.panelTopL.Controls.Add(this.pictureTopL);
            this.panelTopR.Controls.Add(this.pictureTopR);
            this.panelTopC.Controls.Add(this.pictureTopC);
            this.panelCenter.Controls.Add(this.panelCenterL);
            this.panelCenter.Controls.Add(this.panelCenterR);
            this.panelCenter.Controls.Add(this.panelCenterC);
            this.panelCenterC.Controls.Add(this.pictureCenterC);
            this.panelCenterR.Controls.Add(this.pictureCenterR);
            this.panelCenterL.Controls.Add(this.pictureCenterL);
            this.panelBottom.Controls.Add(this.panelBottomL);
            this.panelBottom.Controls.Add(this.panelBottomR);
            this.panelBottom.Controls.Add(this.panelBottomC);
            this.panelBottomL.Controls.Add(this.pictureBottomL);
            this.panelBottomR.Controls.Add(this.pictureBottomR);
            this.panelBottomC.Controls.Add(this.pictureBottomC);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(200, 10);
            this.panelTop.TabIndex = 0;
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.SendToBack();
            //
            //panelTopL
            //
            this.panelTopL.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelTopL.Location = new System.Drawing.Point(203, 116);
            this.panelTopL.Name = "panelTopL";
            this.panelTopL.Size = new System.Drawing.Size(10, 100);
            this.panelTopL.TabIndex = 0;
            this.panelTopL.BackColor = System.Drawing.Color.Gray;
            this.panelTopL.SendToBack();
            //
            //pictureTopL
            //
            this.pictureTopL.BackColor = System.Drawing.Color.Transparent;
            this.pictureTopL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureTopL.Name = "pictureTopL";
            this.pictureTopL.Size = new System.Drawing.Size(10, 100);
            this.pictureTopL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureTopL.TabIndex = 0;
            this.pictureTopL.TabStop = false;
            //
            //panelTopR
            //
            this.panelTopR.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTopR.Location = new System.Drawing.Point(215, 81);
            this.panelTopR.Name = "panelTopR";
            this.panelTopR.Size = new System.Drawing.Size(10, 100);
            this.panelTopR.TabIndex = 0;
            this.panelTopR.SendToBack();
            //
            //pictureTopR
            //
            this.pictureTopR.BackColor = System.Drawing.Color.Transparent;
            this.pictureTopR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureTopR.Name = "pictureTopR";
            this.pictureTopR.Size = new System.Drawing.Size(10, 100);
            this.pictureTopR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureTopR.TabIndex = 0;
            this.pictureTopR.TabStop = false;
            //
            //panelTopC
            //
            this.panelTopC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTopC.Location = new System.Drawing.Point(306, 116);
            this.panelTopC.Name = "panelTopC";
            this.panelTopC.TabIndex = 0;
            this.panelTopC.BackColor = System.Drawing.Color.Black;
            this.panelTopC.SendToBack();
            //
            //pictureTopC
            //
            this.pictureTopC.BackColor = System.Drawing.Color.Transparent;
            this.pictureTopC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureTopC.Location = new System.Drawing.Point(97, 0);
            this.pictureTopC.Name = "pictureTopC";
            this.pictureTopC.Size = new System.Drawing.Size(200, 100);
            this.pictureTopC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureTopC.TabIndex = 0;
            this.pictureTopC.TabStop = false;
            //
            //panelBottom
            //
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 206);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(272, 10);
            this.panelBottom.TabIndex = 0;
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.SendToBack();
            //
            //panelBottomL
            //
            this.panelBottomL.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBottomL.Location = new System.Drawing.Point(114, 166);
            this.panelBottomL.Name = "panelBottomL";
            this.panelBottomL.Size = new System.Drawing.Size(10, 100);
            this.panelBottomL.TabIndex = 0;
            this.panelBottomL.BackColor = System.Drawing.Color.Gray;
            this.panelBottomL.SendToBack();
            //
            //pictureBottomL
            //
            this.pictureBottomL.BackColor = System.Drawing.Color.Transparent;
            this.pictureBottomL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBottomL.Name = "pictureBottomL";
            this.pictureBottomL.Size = new System.Drawing.Size(10, 100);
            this.pictureBottomL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBottomL.TabIndex = 0;
            this.pictureBottomL.TabStop = false;
            //
            //panelBottomR
            //
            this.panelBottomR.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelBottomR.Location = new System.Drawing.Point(576, 168);
            this.panelBottomR.Name = "panelBottomR";
            this.panelBottomR.Size = new System.Drawing.Size(10, 100);
            this.panelBottomR.TabIndex = 0;
            this.panelBottomR.SendToBack();
            //
            //pictureBottomR
            //
            this.pictureBottomR.BackColor = System.Drawing.Color.Transparent;
            this.pictureBottomR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBottomR.Name = "pictureBottomR";
            this.pictureBottomR.Size = new System.Drawing.Size(10, 100);
            this.pictureBottomR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBottomR.TabIndex = 0;
            this.pictureBottomR.TabStop = false;
            //
            //panelBottomC
            //
            this.panelBottomC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottomC.Location = new System.Drawing.Point(306, 116);
            this.panelBottomC.Name = "panelBottomC";
            this.panelBottomC.TabIndex = 0;
            this.panelBottomC.SendToBack();
            //
            //pictureBottomC
            //
            this.pictureBottomC.BackColor = System.Drawing.Color.Transparent;
            this.pictureBottomC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBottomC.Name = "pictureBottomC";
            this.pictureBottomC.Size = new System.Drawing.Size(200, 100);
            this.pictureBottomC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBottomC.TabIndex = 0;
            this.pictureBottomC.TabStop = false;
            //
            //panelCenter
            //
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(272, 216);
            this.panelCenter.TabIndex = 0;
            this.panelCenter.BackColor = System.Drawing.Color.Transparent;
            this.panelCenter.SendToBack();
            //
            //panelCenterL
            //
            this.panelCenterL.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCenterL.Location = new System.Drawing.Point(17, 205);
            this.panelCenterL.Name = "panelCenterL";
            this.panelCenterL.Size = new System.Drawing.Size(10, 100);
            this.panelCenterL.TabIndex = 0;
            this.panelCenterL.SendToBack();
            //
            //pictureCenterL
            //
            this.pictureCenterL.BackColor = System.Drawing.Color.Transparent;
            this.pictureCenterL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureCenterL.Name = "pictureCenterL";
            this.pictureCenterL.Size = new System.Drawing.Size(10, 100);
            this.pictureCenterL.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCenterL.TabIndex = 0;
            this.pictureCenterL.TabStop = false;
            //
            //panelCenterR
            //
            this.panelCenterR.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCenterR.Location = new System.Drawing.Point(134, 205);
            this.panelCenterR.Name = "panelCenterR";
            this.panelCenterR.Size = new System.Drawing.Size(10, 100);
            this.panelCenterR.TabIndex = 0;
            this.panelCenterR.SendToBack();
            //
            //pictureCenterR
            //
            this.pictureCenterR.BackColor = System.Drawing.Color.Transparent;
            this.pictureCenterR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureCenterR.Name = "pictureCenterR";
            this.pictureCenterR.Size = new System.Drawing.Size(10, 100);
            this.pictureCenterR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCenterR.TabIndex = 0;
            this.pictureCenterR.TabStop = false;
            //
            //panelCenterC
            //
            this.panelCenterC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenterC.Location = new System.Drawing.Point(292, 272);
            this.panelCenterC.Name = "panelCenterC";
            this.panelCenterC.TabIndex = 0;
            this.panelCenterC.SendToBack();
            //
            //pictureCenterC
            //
            this.pictureCenterC.BackColor = System.Drawing.Color.Transparent;
            this.pictureCenterC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureCenterC.Name = "pictureCenterC";
            this.pictureCenterC.Size = new System.Drawing.Size(200, 100);
            this.pictureCenterC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureCenterC.TabIndex = 0;
            this.pictureCenterC.TabStop = false;
            //
            //PanelLayout10
            //
            this.Size = new System.Drawing.Size(272, 216);
            this.panelTopL.ResumeLayout(false);
            this.panelTopR.ResumeLayout(false);
            this.panelTopC.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottomL.ResumeLayout(false);
            this.panelBottomR.ResumeLayout(false);
            this.panelBottomC.ResumeLayout(false);
            this.panelCenter.ResumeLayout(false);
            this.panelCenterL.ResumeLayout(false);
            this.panelCenterR.ResumeLayout(false);
            this.panelCenterC.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        internal virtual PictureBox pictureBottomC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureBottomC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureBottomC != null)
                {
                }
                _pictureBottomC = value;
                if (_pictureBottomC != null)
                {
                }
            }
        }
        private PictureBox _pictureBottomC;
        internal virtual PictureBox pictureBottomR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureBottomR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureBottomR != null)
                {
                }
                _pictureBottomR = value;
                if (_pictureBottomR != null)
                {
                }
            }
        }
        private PictureBox _pictureBottomR;
        internal virtual PictureBox pictureBottomL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureBottomL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureBottomL != null)
                {
                }
                _pictureBottomL = value;
                if (_pictureBottomL != null)
                {
                }
            }
        }
        private PictureBox _pictureBottomL;
        internal virtual PictureBox pictureCenterC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureCenterC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureCenterC != null)
                {
                }
                _pictureCenterC = value;
                if (_pictureCenterC != null)
                {
                }
            }
        }
        private PictureBox _pictureCenterC;
        internal virtual PictureBox pictureCenterR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureCenterR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureCenterR != null)
                {
                }
                _pictureCenterR = value;
                if (_pictureCenterR != null)
                {
                }
            }
        }
        private PictureBox _pictureCenterR;
        internal virtual PictureBox pictureCenterL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureCenterL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureCenterL != null)
                {
                }
                _pictureCenterL = value;
                if (_pictureCenterL != null)
                {
                }
            }
        }
        private PictureBox _pictureCenterL;
        internal virtual PictureBox pictureTopC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureTopC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureTopC != null)
                {
                }
                _pictureTopC = value;
                if (_pictureTopC != null)
                {
                }
            }
        }
        private PictureBox _pictureTopC;
        internal virtual PictureBox pictureTopR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureTopR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureTopR != null)
                {
                }
                _pictureTopR = value;
                if (_pictureTopR != null)
                {
                }
            }
        }
        private PictureBox _pictureTopR;
        internal virtual PictureBox pictureTopL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pictureTopL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_pictureTopL != null)
                {
                }
                _pictureTopL = value;
                if (_pictureTopL != null)
                {
                }
            }
        }
        private PictureBox _pictureTopL;
        internal virtual Panel panelCenterC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelCenterC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelCenterC != null)
                {
                }
                _panelCenterC = value;
                if (_panelCenterC != null)
                {
                }
            }
        }
        private Panel _panelCenterC;
        internal virtual Panel panelCenterR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelCenterR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelCenterR != null)
                {
                }
                _panelCenterR = value;
                if (_panelCenterR != null)
                {
                }
            }
        }
        private Panel _panelCenterR;
        internal virtual Panel panelCenterL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelCenterL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelCenterL != null)
                {
                }
                _panelCenterL = value;
                if (_panelCenterL != null)
                {
                }
            }
        }
        private Panel _panelCenterL;
        internal virtual Panel panelBottomC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelBottomC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelBottomC != null)
                {
                }
                _panelBottomC = value;
                if (_panelBottomC != null)
                {
                }
            }
        }
        private Panel _panelBottomC;
        internal virtual Panel panelBottomR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelBottomR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelBottomR != null)
                {
                }
                _panelBottomR = value;
                if (_panelBottomR != null)
                {
                }
            }
        }
        private Panel _panelBottomR;
        internal virtual Panel panelBottomL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelBottomL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelBottomL != null)
                {
                }
                _panelBottomL = value;
                if (_panelBottomL != null)
                {
                }
            }
        }
        private Panel _panelBottomL;
        internal virtual Panel panelTopC
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelTopC;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelTopC != null)
                {
                }
                _panelTopC = value;
                if (_panelTopC != null)
                {
                }
            }
        }
        private Panel _panelTopC;
        internal virtual Panel panelTopR
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelTopR;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelTopR != null)
                {
                }
                _panelTopR = value;
                if (_panelTopR != null)
                {
                }
            }
        }
        private Panel _panelTopR;
        internal virtual Panel panelTopL
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelTopL;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelTopL != null)
                {
                }
                _panelTopL = value;
                if (_panelTopL != null)
                {
                }
            }
        }
        private Panel _panelTopL;
        internal virtual Panel panelCenter
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelCenter;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelCenter != null)
                {
                }
                _panelCenter = value;
                if (_panelCenter != null)
                {
                }
            }
        }
        private Panel _panelCenter;
        internal virtual Panel panelBottom
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelBottom;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelBottom != null)
                {
                }
                _panelBottom = value;
                if (_panelBottom != null)
                {
                }
            }
        }
        private Panel _panelBottom;
        internal virtual Panel panelTop
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _panelTop;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_panelTop != null)
                {
                }
                _panelTop = value;
                if (_panelTop != null)
                {
                }
            }
        }
        private Panel _panelTop;

    }
}
