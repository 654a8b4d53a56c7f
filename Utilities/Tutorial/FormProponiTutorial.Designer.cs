using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Tutorial
{
	public partial class FormProponiTutorial : DevComponents.DotNetBar.Metro.MetroForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region InizializzazioneComponenti
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProponiTutorial));
            this.BtnAvviaTutorial = new DevComponents.DotNetBar.ButtonX();
            this.BtnRimandaTutorial = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BtnAvviaTutorial
            // 
            this.BtnAvviaTutorial.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAvviaTutorial.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BtnAvviaTutorial.Image = ((System.Drawing.Image)(resources.GetObject("BtnAvviaTutorial.Image")));
            this.BtnAvviaTutorial.Location = new System.Drawing.Point(59, 142);
            this.BtnAvviaTutorial.Margin = new System.Windows.Forms.Padding(0);
            this.BtnAvviaTutorial.Name = "BtnAvviaTutorial";
            this.BtnAvviaTutorial.Size = new System.Drawing.Size(117, 40);
            this.BtnAvviaTutorial.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAvviaTutorial.TabIndex = 0;
            this.BtnAvviaTutorial.Text = "Avvia tutorial";
            this.BtnAvviaTutorial.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.BtnAvviaTutorial.Click += new System.EventHandler(this.BtnAvviaTutorial_Click);
            // 
            // BtnRimandaTutorial
            // 
            this.BtnRimandaTutorial.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRimandaTutorial.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.BtnRimandaTutorial.Image = ((System.Drawing.Image)(resources.GetObject("BtnRimandaTutorial.Image")));
            this.BtnRimandaTutorial.ImageTextSpacing = 5;
            this.BtnRimandaTutorial.Location = new System.Drawing.Point(198, 142);
            this.BtnRimandaTutorial.Margin = new System.Windows.Forms.Padding(0);
            this.BtnRimandaTutorial.Name = "BtnRimandaTutorial";
            this.BtnRimandaTutorial.Size = new System.Drawing.Size(117, 40);
            this.BtnRimandaTutorial.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnRimandaTutorial.TabIndex = 1;
            this.BtnRimandaTutorial.Text = "Non ora";
            this.BtnRimandaTutorial.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.BtnRimandaTutorial.Tooltip = "Ricordamelo al prossimo avvio di Agenda";
            this.BtnRimandaTutorial.Click += new System.EventHandler(this.BtnRimandaTutorial_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(369, 102);
            this.label1.TabIndex = 2;
            this.label1.Text = "Sono presenti alcuni tutorial che riguardano nuove funzionalità di Agenda Legale " +
    "Elettronica.\r\n\r\nGuardarli richiede solo qualche minuto.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // FormProponiTutorial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(369, 196);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnRimandaTutorial);
            this.Controls.Add(this.BtnAvviaTutorial);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormProponiTutorial";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

		}
		private ButtonX BtnAvviaTutorial;
		private ButtonX BtnRimandaTutorial;
		private Label label1;
		#endregion
	}
}
