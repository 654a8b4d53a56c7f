/*
 * Builds a WinForms panel split into a three-by-three grid: three docked rows (top, centre,
 * bottom), each split into a left cell, a right cell and a filling centre cell, with a stretched
 * picture box filling every cell. Three layout objects supply the outer sizes, the back colours
 * and the images. The panel subscribes to each object's PropertyChanged through the internal
 * properties and reapplies that whole group on any change. The public SizePanels, BackcolorPanels
 * and BackgroundImagePanels properties expose the same objects to the property grid and reapply at
 * once when an object is replaced. Every refresh needs a non-null layout object and the child
 * controls created by InitializeComponent, and the constructor's order of calls meets both needs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using CustomControlsDemo;
using PanelLayout1._0;

namespace CustomControlsDemo
{
	/// <summary>
	/// ParentControlDesigner makes this panel a container in the designer, so child controls can be
	/// dropped onto it.
	/// </summary>
	[System.ComponentModel.DesignerAttribute(typeof(System.Windows.Forms.Design.ParentControlDesigner))]
	public class PanelLayout : Panel
	{

		/// <summary>
		/// Order matters here. The three layout objects are created before InitializeComponent, but
		/// the Refresh calls must come after it, because they dereference the cell panels and
		/// picture boxes that InitializeComponent creates.
		/// </summary>
		public PanelLayout()
		{
			ContextMenuChanged += PanelLayout_ContextMenuChanged;

			// Assigning through the properties, not the fields, subscribes this panel to each
			// object's PropertyChanged.
			SizePanelLayout = new SizePanelLayoutClass();
			BackcolorPanelLayout = new BackColorPanelLayoutClass();
			BackgroundImagePanelLayout = new BackgroundImagePanelLayoutClass();
			InitializeComponent();
			// Each refresh reads only its layout object, so these three calls overwrite the sizes
			// and colours written in InitializeComponent. For example, panelTop's height of 10
			// becomes HeightTop, and panelTopL's Gray back colour becomes the TopLeft colour.
			RefreshSize();
			RefreshBackColor();
			RefreshBackgroundImage();
		}

		protected override void Dispose(bool disposing)
		{
			// Nothing shown assigns components, so it stays null and only base.Dispose runs.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// With disposing true, base.Dispose also disposes the controls in this panel's
			// Controls collection, which holds the three rows and, through them, all the cells and
			// picture boxes.
			base.Dispose(disposing);
		}


		/// <summary>
		/// Backing field for the sizes object. It is written only through SizePanelLayout, so the
		/// PropertyChanged subscription always matches the object held here.
		/// </summary>
		private SizePanelLayoutClass _SizePanelLayout;

		private BackgroundImagePanelLayoutClass _BackgroundImagePanelLayout;

		/// <summary>
		/// Image source read by RefreshBackgroundImage. The getter reads the field without taking
		/// the lock that the setter holds.
		/// </summary>
		internal virtual BackgroundImagePanelLayoutClass BackgroundImagePanelLayout
		{
			get
			{
				return _BackgroundImagePanelLayout;
			}
			// The old object is unsubscribed before the field is replaced, so a layout object that
			// has been swapped out no longer triggers refreshes on this panel. Synchronized locks
			// on this instance for the duration of the setter.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_BackgroundImagePanelLayout != null)
				{
					_BackgroundImagePanelLayout.PropertyChanged -= BackgroundImagePanelLayoutClass_PropertyChanged;
				}
				_BackgroundImagePanelLayout = value;
				if (_BackgroundImagePanelLayout != null)
				{
					_BackgroundImagePanelLayout.PropertyChanged += BackgroundImagePanelLayoutClass_PropertyChanged;
				}
			}

		}

		/// <summary>
		/// Backing field for the colours object, written through BackcolorPanelLayout for the same
		/// reason as the sizes field.
		/// </summary>
		private BackColorPanelLayoutClass _BackcolorPanelLayout;

		internal virtual BackColorPanelLayoutClass BackcolorPanelLayout
		{
			get
			{
				return _BackcolorPanelLayout;
			}
			// Same swap as the image property: detach from the old object, store the new one,
			// attach to it. A null value leaves nothing subscribed, and any later RefreshBackColor
			// needs a non-null object again.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_BackcolorPanelLayout != null)
				{
					_BackcolorPanelLayout.PropertyChanged -= BackColorPanelLayoutClass_PropertyChanged;
				}
				_BackcolorPanelLayout = value;
				if (_BackcolorPanelLayout != null)
				{
					_BackcolorPanelLayout.PropertyChanged += BackColorPanelLayoutClass_PropertyChanged;
				}
			}

		}

		internal virtual SizePanelLayoutClass SizePanelLayout
		{
			get
			{
				return _SizePanelLayout;
			}
			// Same swap again for the sizes object. Because the old object is detached first,
			// assigning the object that is already held does not add a second handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_SizePanelLayout != null)
				{
					_SizePanelLayout.PropertyChanged -= SizePanelLayoutClass_PropertyChanged;
				}
				_SizePanelLayout = value;
				if (_SizePanelLayout != null)
				{
					_SizePanelLayout.PropertyChanged += SizePanelLayoutClass_PropertyChanged;
				}
			}

		}

		/// <summary>
		/// The twenty-one control properties that follow each store their value under the instance
		/// lock. No events are attached to any of these controls.
		/// </summary>
		private System.Windows.Forms.PictureBox _pictureBottomC;

		internal virtual System.Windows.Forms.PictureBox pictureBottomC
		{
			get
			{
				return _pictureBottomC;
			}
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

		private System.Windows.Forms.PictureBox _pictureBottomR;

		internal virtual System.Windows.Forms.PictureBox pictureBottomR
		{
			get
			{
				return _pictureBottomR;
			}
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

		/// <summary>
		/// Top row, docked Top. Its height comes from HeightTop, and it holds panelTopL, panelTopR
		/// and panelTopC.
		/// </summary>
		private System.Windows.Forms.Panel _panelTop;

		internal virtual System.Windows.Forms.Panel panelTop
		{
			get
			{
				return _panelTop;
			}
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

		/// <summary>
		/// Bottom row, docked Bottom. Its height comes from HeightBottom, and it holds the three
		/// bottom cells.
		/// </summary>
		private System.Windows.Forms.Panel _panelBottom;

		internal virtual System.Windows.Forms.Panel panelBottom
		{
			get
			{
				return _panelBottom;
			}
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

		private System.Windows.Forms.PictureBox _pictureBottomL;

		internal virtual System.Windows.Forms.PictureBox pictureBottomL
		{
			get
			{
				return _pictureBottomL;
			}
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

		/// <summary>
		/// Centre row, docked Fill. Its height is whatever the top and bottom rows leave, and it
		/// holds the three centre cells.
		/// </summary>
		private System.Windows.Forms.Panel _panelCenter;

		internal virtual System.Windows.Forms.Panel panelCenter
		{
			get
			{
				return _panelCenter;
			}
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

		private System.Windows.Forms.Panel _panelTopL;

		internal virtual System.Windows.Forms.Panel panelTopL
		{
			get
			{
				return _panelTopL;
			}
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

		private System.Windows.Forms.Panel _panelTopR;

		internal virtual System.Windows.Forms.Panel panelTopR
		{
			get
			{
				return _panelTopR;
			}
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

		private System.Windows.Forms.PictureBox _pictureCenterC;

		internal virtual System.Windows.Forms.PictureBox pictureCenterC
		{
			get
			{
				return _pictureCenterC;
			}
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

		/// <summary>
		/// Centre cell of the top row, docked Fill, so its width is derived rather than set. At a
		/// width of 272 with side cells of 10 each, it is 272 − 10 − 10 = 252 wide.
		/// </summary>
		private System.Windows.Forms.Panel _panelTopC;

		internal virtual System.Windows.Forms.Panel panelTopC
		{
			get
			{
				return _panelTopC;
			}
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

		private System.Windows.Forms.Panel _panelBottomL;

		internal virtual System.Windows.Forms.Panel panelBottomL
		{
			get
			{
				return _panelBottomL;
			}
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

		private System.Windows.Forms.Panel _panelBottomR;

		internal virtual System.Windows.Forms.Panel panelBottomR
		{
			get
			{
				return _panelBottomR;
			}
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

		private System.Windows.Forms.PictureBox _pictureCenterR;

		internal virtual System.Windows.Forms.PictureBox pictureCenterR
		{
			get
			{
				return _pictureCenterR;
			}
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

		private System.Windows.Forms.Panel _panelBottomC;

		internal virtual System.Windows.Forms.Panel panelBottomC
		{
			get
			{
				return _panelBottomC;
			}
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

		private System.Windows.Forms.Panel _panelCenterL;

		internal virtual System.Windows.Forms.Panel panelCenterL
		{
			get
			{
				return _panelCenterL;
			}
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

		private System.Windows.Forms.Panel _panelCenterR;

		internal virtual System.Windows.Forms.Panel panelCenterR
		{
			get
			{
				return _panelCenterR;
			}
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

		private System.Windows.Forms.Panel _panelCenterC;

		internal virtual System.Windows.Forms.Panel panelCenterC
		{
			get
			{
				return _panelCenterC;
			}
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

		private System.Windows.Forms.PictureBox _pictureCenterL;

		internal virtual System.Windows.Forms.PictureBox pictureCenterL
		{
			get
			{
				return _pictureCenterL;
			}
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

		private System.Windows.Forms.PictureBox _pictureTopL;

		internal virtual System.Windows.Forms.PictureBox pictureTopL
		{
			get
			{
				return _pictureTopL;
			}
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

		private System.Windows.Forms.PictureBox _pictureTopR;

		internal virtual System.Windows.Forms.PictureBox pictureTopR
		{
			get
			{
				return _pictureTopR;
			}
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

		private System.Windows.Forms.PictureBox _pictureTopC;

		internal virtual System.Windows.Forms.PictureBox pictureTopC
		{
			get
			{
				return _pictureTopC;
			}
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

		//Required by the Component Designer
		private System.ComponentModel.IContainer components;

		//NOTE: Required by the Component Designer
		//It can be modified using the Component Designer
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			panelTop = new Panel();
			panelTopL = new Panel();
			pictureTopL = new PictureBox();
			panelTopR = new Panel();
			pictureTopR = new PictureBox();
			panelTopC = new Panel();
			pictureTopC = new PictureBox();
			panelBottom = new Panel();
			panelBottomL = new Panel();
			pictureBottomL = new PictureBox();
			panelBottomR = new Panel();
			pictureBottomR = new PictureBox();
			panelBottomC = new Panel();
			pictureBottomC = new PictureBox();
			panelCenter = new Panel();
			panelCenterL = new Panel();
			pictureCenterL = new PictureBox();
			panelCenterR = new Panel();
			pictureCenterR = new PictureBox();
			panelCenterC = new Panel();
			pictureCenterC = new PictureBox();
			panelTopL.SuspendLayout();
			panelTopR.SuspendLayout();
			panelTopC.SuspendLayout();
			panelBottom.SuspendLayout();
			panelBottomL.SuspendLayout();
			panelBottomR.SuspendLayout();
			panelBottomC.SuspendLayout();
			panelCenter.SuspendLayout();
			panelCenterL.SuspendLayout();
			panelCenterR.SuspendLayout();
			panelCenterC.SuspendLayout();
			SuspendLayout();
			//
			//panelTop
			//
			Controls.Add(panelTop);
			Controls.Add(panelBottom);
			Controls.Add(panelCenter);
			panelTop.Controls.Add(panelTopL);
			panelTop.Controls.Add(panelTopR);
			panelTop.Controls.Add(panelTopC);
			panelTopL.Controls.Add(pictureTopL);
			panelTopR.Controls.Add(pictureTopR);
			panelTopC.Controls.Add(pictureTopC);
			panelCenter.Controls.Add(panelCenterL);
			panelCenter.Controls.Add(panelCenterR);
			panelCenter.Controls.Add(panelCenterC);
			panelCenterC.Controls.Add(pictureCenterC);
			panelCenterR.Controls.Add(pictureCenterR);
			panelCenterL.Controls.Add(pictureCenterL);
			panelBottom.Controls.Add(panelBottomL);
			panelBottom.Controls.Add(panelBottomR);
			panelBottom.Controls.Add(panelBottomC);
			panelBottomL.Controls.Add(pictureBottomL);
			panelBottomR.Controls.Add(pictureBottomR);
			panelBottomC.Controls.Add(pictureBottomC);

			panelTop.Dock = DockStyle.Top;
			panelTop.Name = "panelTop";
			panelTop.Size = new Size(200, 10);
			panelTop.TabIndex = 0;
			panelTop.BackColor = Color.Transparent;

			panelTopL.Dock = DockStyle.Left;
			panelTopL.Location = new Point(203, 116);
			panelTopL.Name = "panelTopL";
			panelTopL.Size = new Size(10, 100);
			panelTopL.TabIndex = 0;
			panelTopL.BackColor = Color.Gray;

			pictureTopL.BackColor = Color.Transparent;
			pictureTopL.Dock = DockStyle.Fill;
			pictureTopL.Name = "pictureTopL";
			pictureTopL.Size = new Size(10, 100);
			pictureTopL.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureTopL.TabIndex = 0;
			pictureTopL.TabStop = false;

			panelTopR.Dock = DockStyle.Right;
			panelTopR.Location = new Point(215, 81);
			panelTopR.Name = "panelTopR";
			panelTopR.Size = new Size(10, 100);
			panelTopR.TabIndex = 0;

			pictureTopR.BackColor = Color.Transparent;
			pictureTopR.Dock = DockStyle.Fill;
			pictureTopR.Name = "pictureTopR";
			pictureTopR.Size = new Size(10, 100);
			pictureTopR.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureTopR.TabIndex = 0;
			pictureTopR.TabStop = false;

			panelTopC.Dock = DockStyle.Fill;
			panelTopC.Location = new Point(306, 116);
			panelTopC.Name = "panelTopC";
			panelTopC.TabIndex = 0;
			panelTopC.BackColor = Color.Black;

			pictureTopC.BackColor = Color.Transparent;
			pictureTopC.Dock = DockStyle.Fill;
			pictureTopC.Location = new Point(97, 0);
			pictureTopC.Name = "pictureTopC";
			pictureTopC.Size = new Size(200, 100);
			pictureTopC.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureTopC.TabIndex = 0;
			pictureTopC.TabStop = false;

			panelBottom.Dock = DockStyle.Bottom;
			panelBottom.Location = new Point(0, 206);
			panelBottom.Name = "panelBottom";
			panelBottom.Size = new Size(272, 10);
			panelBottom.TabIndex = 0;
			panelBottom.BackColor = Color.Transparent;

			panelBottomL.Dock = DockStyle.Left;
			panelBottomL.Location = new Point(114, 166);
			panelBottomL.Name = "panelBottomL";
			panelBottomL.Size = new Size(10, 100);
			panelBottomL.TabIndex = 0;
			panelBottomL.BackColor = Color.Gray;

			pictureBottomL.BackColor = Color.Transparent;
			pictureBottomL.Dock = DockStyle.Fill;
			pictureBottomL.Name = "pictureBottomL";
			pictureBottomL.Size = new Size(10, 100);
			pictureBottomL.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBottomL.TabIndex = 0;
			pictureBottomL.TabStop = false;

			panelBottomR.Dock = DockStyle.Right;
			panelBottomR.Location = new Point(576, 168);
			panelBottomR.Name = "panelBottomR";
			panelBottomR.Size = new Size(10, 100);
			panelBottomR.TabIndex = 0;

			pictureBottomR.BackColor = Color.Transparent;
			pictureBottomR.Dock = DockStyle.Fill;
			pictureBottomR.Name = "pictureBottomR";
			pictureBottomR.Size = new Size(10, 100);
			pictureBottomR.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBottomR.TabIndex = 0;
			pictureBottomR.TabStop = false;

			panelBottomC.Dock = DockStyle.Fill;
			panelBottomC.Location = new Point(306, 116);
			panelBottomC.Name = "panelBottomC";
			panelBottomC.TabIndex = 0;

			pictureBottomC.BackColor = Color.Transparent;
			pictureBottomC.Dock = DockStyle.Fill;
			pictureBottomC.Name = "pictureBottomC";
			pictureBottomC.Size = new Size(200, 100);
			pictureBottomC.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBottomC.TabIndex = 0;
			pictureBottomC.TabStop = false;

			panelCenter.Dock = DockStyle.Fill;
			panelCenter.Name = "panelCenter";
			panelCenter.Size = new Size(272, 216);
			panelCenter.TabIndex = 0;
			panelCenter.BackColor = Color.Transparent;

			panelCenterL.Dock = DockStyle.Left;
			panelCenterL.Location = new Point(17, 205);
			panelCenterL.Name = "panelCenterL";
			panelCenterL.Size = new Size(10, 100);
			panelCenterL.TabIndex = 0;

			pictureCenterL.BackColor = Color.Transparent;
			pictureCenterL.Dock = DockStyle.Fill;
			pictureCenterL.Name = "pictureCenterL";
			pictureCenterL.Size = new Size(10, 100);
			pictureCenterL.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureCenterL.TabIndex = 0;
			pictureCenterL.TabStop = false;

			panelCenterR.Dock = DockStyle.Right;
			panelCenterR.Location = new Point(134, 205);
			panelCenterR.Name = "panelCenterR";
			panelCenterR.Size = new Size(10, 100);
			panelCenterR.TabIndex = 0;

			pictureCenterR.BackColor = Color.Transparent;
			pictureCenterR.Dock = DockStyle.Fill;
			pictureCenterR.Name = "pictureCenterR";
			pictureCenterR.Size = new Size(10, 100);
			pictureCenterR.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureCenterR.TabIndex = 0;
			pictureCenterR.TabStop = false;

			panelCenterC.Dock = DockStyle.Fill;
			panelCenterC.Location = new Point(292, 272);
			panelCenterC.Name = "panelCenterC";
			panelCenterC.TabIndex = 0;

			pictureCenterC.BackColor = Color.Transparent;
			pictureCenterC.Dock = DockStyle.Fill;
			pictureCenterC.Name = "pictureCenterC";
			pictureCenterC.Size = new Size(200, 100);
			pictureCenterC.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureCenterC.TabIndex = 0;
			pictureCenterC.TabStop = false;

			Size = new System.Drawing.Size(272, 216);
			panelTopL.ResumeLayout(false);
			panelTopR.ResumeLayout(false);
			panelTopC.ResumeLayout(false);
			panelBottom.ResumeLayout(false);
			panelBottomL.ResumeLayout(false);
			panelBottomR.ResumeLayout(false);
			panelBottomC.ResumeLayout(false);
			panelCenter.ResumeLayout(false);
			panelCenterL.ResumeLayout(false);
			panelCenterR.ResumeLayout(false);
			panelCenterC.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// The property name is ignored. Any change reapplies every size.
		/// </summary>
		public void SizePanelLayoutClass_PropertyChanged(string propertyName)
		{
			// Called through the subscription made in the SizePanelLayout setter, so it runs only
			// for the object currently held.
			RefreshSize();
		}

		/// <summary>
		/// Only the outer sizes are set here: the row heights and the side cell widths. The centre
		/// row and the centre column use Fill and take the rest. For example, at 272x216 with a top
		/// and bottom height of 10, the centre row is 196 high. With a centre left and right width
		/// of 10, the centre cell is 252 wide.
		/// </summary>
		private void RefreshSize()
		{
			panelTop.Height = SizePanelLayout.HeightTop;
			panelBottom.Height = SizePanelLayout.HeightBottom;
			// Each row's side widths are set on their own, so the columns need not line up. With
			// WidthTopLeft at 10 and WidthCenterLeft at 20, the top-centre cell starts 10 pixels
			// further left than the centre cell below it.
			panelTopL.Width = SizePanelLayout.WidthTopLeft;
			panelTopR.Width = SizePanelLayout.WidthTopRight;
			panelCenterL.Width = SizePanelLayout.WidthCenterLeft;
			panelCenterR.Width = SizePanelLayout.WidthCenterRight;
			panelBottomL.Width = SizePanelLayout.WidthBottomLeft;
			panelBottomR.Width = SizePanelLayout.WidthBottomRight;
		}

		/// <summary>
		/// The property name is ignored. Any change reapplies all twelve colours.
		/// </summary>
		public void BackColorPanelLayoutClass_PropertyChanged(string propertyName)
		{
			// Reached through the subscription made in the BackcolorPanelLayout setter.
			RefreshBackColor();
		}

		/// <summary>
		/// The row panels get colours too, as well as the nine cells.
		/// </summary>
		private void RefreshBackColor()
		{
			// A row's three cells cover the whole row, so a row colour is seen only through a cell
			// whose own colour is Transparent.
			panelTop.BackColor = BackcolorPanelLayout.Top;
			panelCenter.BackColor = BackcolorPanelLayout.Center;
			panelBottom.BackColor = BackcolorPanelLayout.Bottom;
			panelTopL.BackColor = BackcolorPanelLayout.TopLeft;
			panelTopR.BackColor = BackcolorPanelLayout.TopRight;
			panelTopC.BackColor = BackcolorPanelLayout.TopCenter;
			panelCenterL.BackColor = BackcolorPanelLayout.CenterLeft;
			panelCenterR.BackColor = BackcolorPanelLayout.CenterRight;
			panelCenterC.BackColor = BackcolorPanelLayout.CenterCenter;
			panelBottomL.BackColor = BackcolorPanelLayout.BottomLeft;
			panelBottomR.BackColor = BackcolorPanelLayout.BottomRight;
			panelBottomC.BackColor = BackcolorPanelLayout.BottomCenter;
		}

		/// <summary>
		/// The property name is ignored. Any change reassigns all nine images.
		/// </summary>
		public void BackgroundImagePanelLayoutClass_PropertyChanged(string propertyName)
		{
			// Reached through the subscription made in the BackgroundImagePanelLayout setter.
			RefreshBackgroundImage();
		}

		/// <summary>
		/// Each picture box uses StretchImage, so the image is scaled to the cell's current size.
		/// The picture boxes have a Transparent back colour, so where there is no image, the colour
		/// set by RefreshBackColor shows.
		/// </summary>
		private void RefreshBackgroundImage()
		{
			// Each picture box fills its cell, so the stretched image always spans the full cell.
			// A 10x10 bitmap in a 252-wide centre cell is drawn 252 pixels wide.
			pictureTopL.Image = BackgroundImagePanelLayout.TopLeft;
			pictureTopR.Image = BackgroundImagePanelLayout.TopRight;
			pictureTopC.Image = BackgroundImagePanelLayout.TopCenter;
			pictureCenterL.Image = BackgroundImagePanelLayout.CenterLeft;
			pictureCenterR.Image = BackgroundImagePanelLayout.CenterRight;
			pictureCenterC.Image = BackgroundImagePanelLayout.CenterCenter;
			pictureBottomL.Image = BackgroundImagePanelLayout.BottomLeft;
			pictureBottomR.Image = BackgroundImagePanelLayout.BottomRight;
			pictureBottomC.Image = BackgroundImagePanelLayout.BottomCenter;
		}



		//DESIGNER:

		[System.ComponentModel.TypeConverterAttribute(typeof(SizePanelLayoutClassTypeConverter))]
		public SizePanelLayoutClass SizePanels
		{
			// The type converter named in the attribute decides how the property grid shows and
			// edits this object.
			get
			{
				// This returns the held object itself, so edits made through it reach this panel
				// only when the object raises PropertyChanged.
				return SizePanelLayout;
			}
			// Replacing the whole object raises no PropertyChanged, so the refresh is called
			// explicitly. The value must not be null, because RefreshSize reads it immediately.
			set
			{
				SizePanelLayout = value;
				RefreshSize();
			}
		}

		/// <summary>
		/// Unlike SizePanels, this property names no type converter.
		/// </summary>
		public BackColorPanelLayoutClass BackcolorPanels
		{
			get
			{
				// This returns the held object, so changing one of its colours refreshes the panel
				// through the PropertyChanged subscription.
				return BackcolorPanelLayout;
			}
			// Replacing the whole object raises no PropertyChanged, so the refresh is called
			// explicitly. The value must not be null, because RefreshBackColor reads it
			// immediately.
			set
			{
				BackcolorPanelLayout = value;
				RefreshBackColor();
			}
		}

		/// <summary>
		/// Unlike SizePanels, this property names no type converter.
		/// </summary>
		public BackgroundImagePanelLayoutClass BackgroundImagePanels
		{
			get
			{
				// This returns the held object, so changing one of its images reassigns all nine
				// images through the subscription.
				return BackgroundImagePanelLayout;
			}
			// Replacing the whole object raises no PropertyChanged, so the refresh is called
			// explicitly. The value must not be null, because RefreshBackgroundImage reads it
			// immediately.
			set
			{
				BackgroundImagePanelLayout = value;
				RefreshBackgroundImage();
			}
		}

		/// <summary>
		/// Runs for every control added directly to this panel, which includes the three rows added
		/// in InitializeComponent and any control dropped onto the panel in the designer.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			this.Controls.Add(e.Control);
			// Every control added directly to this panel is moved to the front of the z-order, and
			// WinForms docks front-most controls last. Because InitializeComponent adds panelTop,
			// panelBottom and panelCenter in that order, panelCenter is docked last, and its Fill
			// takes only the space left between the top and bottom rows.
			e.Control.BringToFront();
		}

		private void PanelLayout_ContextMenuChanged(object sender, EventArgs e)
		{

		}
	}

}
