/*
 * Shows a notice that a mandatory update is required, with the current program and database
 * versions filled into the warning text and a download link that opens on click. The window has no
 * title-bar buttons, and its only exit is a button that, after a Yes/No confirmation, ends the
 * whole application.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;


namespace Utilities
{
	/// <summary>
	/// implementazione <c>Form</c> per gestire l'aggiornamento automatico obbligatorio
	/// </summary>
	/// <seealso cref="System.Windows.Forms.Form" />
	public class FormAggiornamentoObbligatorio : Form
	{
		IContainer components;
		LinkLabel LblLink;
		Label LblAvviso;
		Panel PnlBottom;
		Button BtnChiudiAgenda;
		ToolTip toolTip;
		/// <summary>
		/// costruttore della classe
		/// </summary>
		public FormAggiornamentoObbligatorio()
		{
			InitializeComponent();
			// This must run after InitializeComponent, which loads the resource text that holds
			// the @VersioneAgenda and @VersioneDB placeholders.
			LblAvviso.Text = LblAvviso.Text.ReplaceIgnoreCase("@VersioneAgenda", VariabiliGlobali.VersioneAgenda).ReplaceIgnoreCase("@VersioneDB", VariabiliGlobali.VersioneDB);
			// The link from LinkWeb replaces the designer text, and the tooltip repeats it so that
			// a truncated URL can still be read in full.
			LblLink.Text = LinkWeb.LinkAutoUpdateAgendaExe;
			toolTip.SetToolTip(LblLink, LblLink.Text);
		}

		void LblLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The label's own text is the URL that gets opened.
			UtilitaInternet.ApriUrlWeb(LblLink.Text, false);
		}

		void BtnChiudiAgenda_Click(object sender, EventArgs e)
		{
			// Only Yes exits; No leaves the form open with no other way out.
			if (MessageBox.Show("Si desidera chiudere l'agenda legale elettronica senza attendere il download dell'aggiornamento?", "Confermare chiusura", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Application.Exit();
		}
		/// <summary>
		/// Reimplementazione del <c>Dispose</c> per liberare in modo corretto le risorse
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region component


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAggiornamentoObbligatorio));
			this.LblLink = new System.Windows.Forms.LinkLabel();
			this.LblAvviso = new System.Windows.Forms.Label();
			this.PnlBottom = new System.Windows.Forms.Panel();
			this.BtnChiudiAgenda = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.PnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// LblLink
			// 
			this.LblLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LblLink.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LblLink.Location = new System.Drawing.Point(0, 112);
			this.LblLink.Name = "LblLink";
			this.LblLink.Size = new System.Drawing.Size(361, 38);
			this.LblLink.TabIndex = 298;
			this.LblLink.TabStop = true;
			this.LblLink.Text = "www.agenda-updates.example/Agenda/AutoUpdateAgenda.exe";
			this.LblLink.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.LblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLink_LinkClicked);
			// 
			// LblAvviso
			// 
			this.LblAvviso.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblAvviso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblAvviso.ForeColor = System.Drawing.Color.Red;
			this.LblAvviso.Location = new System.Drawing.Point(0, 0);
			this.LblAvviso.Name = "LblAvviso";
			this.LblAvviso.Size = new System.Drawing.Size(361, 112);
			this.LblAvviso.TabIndex = 299;
			this.LblAvviso.Text = resources.GetString("LblAvviso.Text");
			this.LblAvviso.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PnlBottom
			// 
			this.PnlBottom.Controls.Add(this.BtnChiudiAgenda);
			this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PnlBottom.Location = new System.Drawing.Point(0, 150);
			this.PnlBottom.Name = "PnlBottom";
			this.PnlBottom.Size = new System.Drawing.Size(361, 37);
			this.PnlBottom.TabIndex = 300;
			// 
			// BtnChiudiAgenda
			// 
			this.BtnChiudiAgenda.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudiAgenda.Image")));
			this.BtnChiudiAgenda.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.BtnChiudiAgenda.Location = new System.Drawing.Point(34, 6);
			this.BtnChiudiAgenda.Name = "BtnChiudiAgenda";
			this.BtnChiudiAgenda.Size = new System.Drawing.Size(372, 26);
			this.BtnChiudiAgenda.TabIndex = 293;
			this.BtnChiudiAgenda.Text = "Chiudi Agenda Legale senza attendere l\'aggiornamento";
			this.BtnChiudiAgenda.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.BtnChiudiAgenda.UseVisualStyleBackColor = true;
			this.BtnChiudiAgenda.Click += new System.EventHandler(this.BtnChiudiAgenda_Click);
			// 
			// FormAggiornamentoObbligatorio
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(440, 187);
			this.ControlBox = false;
			this.Controls.Add(this.LblAvviso);
			this.Controls.Add(this.LblLink);
			this.Controls.Add(this.PnlBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAggiornamentoObbligatorio";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.PnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
