/*
 * Shows an exception's message in a dialog with a collapsible details panel that holds its type,
 * message and stack trace. The user can send those details through the mail form or close the
 * dialog. The window height is kept in step with the panel, which starts collapsed, and with a
 * message label that grows when the message needs more room. Details that contain a specific
 * grouping call set a public flag that callers can check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using Utilities.Properties;

namespace Utilities
{
  public class FormInviaErrore : MetroForm
  {
    /// <summary>
    /// This is the panel's designer height, which is added or removed each time the panel is shown
    /// or hidden.
    /// </summary>
    private int AltezzaPanelDettagli = -1;
    private Exception Eccezione;
    public bool EccezioneDaIgnorare;
    private IContainer components;
    private ButtonX BtnInviaErrore;
    private ButtonX BtnNonInviare;
    private Label LblTestoErrore;
    private Panel PnlBottom;
    private Panel PnlDettagli;
    private ButtonX BtnDettagli;
    private Label LblTitoloTop;
    private RichTextBox TxtDettaglioErrore;
    private ButtonX BtnChiudi;

    internal FormInviaErrore(Exception Exc, string TestoErrore, string Caption = "")
    {
      EccezioneDaIgnorare = false;
      InitializeComponent();
      Eccezione = Exc;
      LblTestoErrore.Text = TestoErrore;
      if (!string.IsNullOrWhiteSpace(Caption))
        LblTitoloTop.Text = Caption;
      AltezzaPanelDettagli = PnlDettagli.Height;
      TxtDettaglioErrore.Text = ComponiDettagliEccezione(Exc);
      if (TxtDettaglioErrore.Text.ContainsIgnoreCase("FastListGroupingStrategy.GetGroup"))
        EccezioneDaIgnorare = true;
      SetVisibilePanelDettagli(false);
      var existingHeight = Utilita.GetMinimumLabelHeight(LblTestoErrore, TestoErrore);
      if (existingHeight <= 0)
      {
        return;
      }
      // For example, if the message needs 100 and the label is 71 high, the form grows by 29.
      var diffHeight = existingHeight - LblTestoErrore.Height;
      if (diffHeight <= 0) return;
      Height = Height + diffHeight;
    }

    private string ComponiDettagliEccezione(Exception Exc)
    {
      // A StackTrace of null concatenates as empty, leaving only the type and message.
      return Exc.GetType().FullName + ": " + Exc.Message + Environment.NewLine + Exc.StackTrace;
    }

    private void BtnInviaErrore_Click(object sender, EventArgs e)
    {
      FormInviaErroreMail inviaErroreMail = new FormInviaErroreMail(TxtDettaglioErrore.Text);
      // The dialog stays hidden while the mail form is modal and comes back afterwards.
      Hide();
      inviaErroreMail.ShowDialog();
      Show();
      if (!inviaErroreMail.EmailInviata) return;
      // After a successful send, the two choices are replaced by a single close button at the send
      // button's position.
      BtnNonInviare.Visible = false;
      BtnInviaErrore.Visible = false;
      BtnChiudi.Location = BtnInviaErrore.Location;
      BtnChiudi.Visible = true;
    }

    private void BtnNonInviare_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void FormInviaErrore_Shown(object sender, EventArgs e)
    {
      System.Media.SystemSounds.Exclamation.Play();
      LblTitoloTop.ForeColor = Color.Red;
    }

    private void BtnDettagli_Click(object sender, EventArgs e)
    {
      SetVisibilePanelDettagli(!PnlDettagli.Visible);
    }

    /// <summary>
    /// Pass only the opposite of the current visibility; the same value would shift the height
    /// twice.
    /// </summary>
    private void SetVisibilePanelDettagli(bool Visibile)
    {
      if (Visibile)
      {
        Height = Height + AltezzaPanelDettagli;
      }
      else
      {
        Height = Height - AltezzaPanelDettagli;
      }
      PnlDettagli.Visible = Visibile;
      BtnDettagli.Image = Visibile ? Resources.Triangle_Up_12 : Resources.Triangle_Down_12;
    }

    private void BtnChiudi_Click(object sender, EventArgs e)
    {
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(FormInviaErrore));
      LblTestoErrore = new Label();
      PnlBottom = new Panel();
      BtnChiudi = new ButtonX();
      BtnDettagli = new ButtonX();
      BtnInviaErrore = new ButtonX();
      BtnNonInviare = new ButtonX();
      PnlDettagli = new Panel();
      TxtDettaglioErrore = new RichTextBox();
      LblTitoloTop = new Label();
      PnlBottom.SuspendLayout();
      PnlDettagli.SuspendLayout();
      SuspendLayout();
      LblTestoErrore.BackColor = Color.Transparent;
      LblTestoErrore.Dock = DockStyle.Fill;
      LblTestoErrore.Font = new Font("Microsoft Sans Serif", 8.25f);
      LblTestoErrore.ForeColor = Color.Black;
      LblTestoErrore.Location = new Point(0, 25);
      LblTestoErrore.Margin = new Padding(0);
      LblTestoErrore.Name = "LblTestoErrore";
      LblTestoErrore.Padding = new Padding(3);
      LblTestoErrore.Size = new Size(494, 71);
      LblTestoErrore.TabIndex = 3;
      LblTestoErrore.Text = "Testo dell'errore";
      LblTestoErrore.TextAlign = ContentAlignment.MiddleLeft;
      PnlBottom.BackColor = Color.Transparent;
      PnlBottom.Controls.Add((Control)BtnChiudi);
      PnlBottom.Controls.Add((Control)BtnDettagli);
      PnlBottom.Controls.Add((Control)BtnInviaErrore);
      PnlBottom.Controls.Add((Control)BtnNonInviare);
      PnlBottom.Dock = DockStyle.Bottom;
      PnlBottom.ForeColor = Color.Black;
      PnlBottom.Location = new Point(0, 96);
      PnlBottom.Name = "PnlBottom";
      PnlBottom.Size = new Size(494, 45);
      PnlBottom.TabIndex = 4;
      BtnChiudi.AccessibleRole = AccessibleRole.PushButton;
      BtnChiudi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      BtnChiudi.ColorTable = eButtonColor.OrangeWithBackground;
      BtnChiudi.Image = (Image)resources.GetObject("BtnChiudi.Image");
      BtnChiudi.ImageTextSpacing = 5;
      BtnChiudi.Location = new Point(116, 4);
      BtnChiudi.Margin = new Padding(0);
      BtnChiudi.Name = "BtnChiudi";
      BtnChiudi.Size = new Size(117, 33);
      BtnChiudi.Style = eDotNetBarStyle.Office2003;
      BtnChiudi.TabIndex = 4;
      BtnChiudi.Text = "   CHIUDI";
      BtnChiudi.TextAlignment = eButtonTextAlignment.Left;
      BtnChiudi.Visible = false;
      BtnChiudi.Click += BtnChiudi_Click;
      BtnDettagli.AccessibleRole = AccessibleRole.PushButton;
      BtnDettagli.ColorTable = eButtonColor.OrangeWithBackground;
      BtnDettagli.Image = (Image)resources.GetObject("BtnDettagli.Image");
      BtnDettagli.ImageTextSpacing = 5;
      BtnDettagli.Location = new Point(9, 13);
      BtnDettagli.Margin = new Padding(0);
      BtnDettagli.Name = "BtnDettagli";
      BtnDettagli.Size = new Size(80, 24);
      BtnDettagli.Style = eDotNetBarStyle.Office2003;
      BtnDettagli.TabIndex = 3;
      BtnDettagli.Text = "Dettagli";
      BtnDettagli.TextAlignment = eButtonTextAlignment.Left;
      BtnDettagli.Click += BtnDettagli_Click;
      BtnInviaErrore.AccessibleRole = AccessibleRole.PushButton;
      BtnInviaErrore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      BtnInviaErrore.ColorTable = eButtonColor.OrangeWithBackground;
      BtnInviaErrore.Image = (Image)resources.GetObject("BtnInviaErrore.Image");
      BtnInviaErrore.Location = new Point(368, 4);
      BtnInviaErrore.Margin = new Padding(0);
      BtnInviaErrore.Name = "BtnInviaErrore";
      BtnInviaErrore.Size = new Size(117, 33);
      BtnInviaErrore.Style = eDotNetBarStyle.Office2003;
      BtnInviaErrore.TabIndex = 0;
      BtnInviaErrore.Text = "   Invia errore";
      BtnInviaErrore.TextAlignment = eButtonTextAlignment.Left;
      BtnInviaErrore.Click += BtnInviaErrore_Click;
      BtnNonInviare.AccessibleRole = AccessibleRole.PushButton;
      BtnNonInviare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      BtnNonInviare.ColorTable = eButtonColor.OrangeWithBackground;
      BtnNonInviare.Image = (Image)resources.GetObject("BtnNonInviare.Image");
      BtnNonInviare.ImageTextSpacing = 5;
      BtnNonInviare.Location = new Point(242, 4);
      BtnNonInviare.Margin = new Padding(0);
      BtnNonInviare.Name = "BtnNonInviare";
      BtnNonInviare.Size = new Size(117, 33);
      BtnNonInviare.Style = eDotNetBarStyle.Office2003;
      BtnNonInviare.TabIndex = 1;
      BtnNonInviare.Text = "Non inviare";
      BtnNonInviare.TextAlignment = eButtonTextAlignment.Left;
      BtnNonInviare.Click += BtnNonInviare_Click;
      PnlDettagli.BackColor = Color.Transparent;
      PnlDettagli.BorderStyle = BorderStyle.Fixed3D;
      PnlDettagli.Controls.Add((Control)TxtDettaglioErrore);
      PnlDettagli.Dock = DockStyle.Bottom;
      PnlDettagli.ForeColor = Color.Black;
      PnlDettagli.Location = new Point(0, 141);
      PnlDettagli.Name = "PnlDettagli";
      PnlDettagli.Padding = new Padding(3);
      PnlDettagli.Size = new Size(494, 200);
      PnlDettagli.TabIndex = 9;
      TxtDettaglioErrore.BackColor = Color.White;
      TxtDettaglioErrore.BorderStyle = BorderStyle.None;
      TxtDettaglioErrore.Dock = DockStyle.Fill;
      TxtDettaglioErrore.ForeColor = Color.Black;
      TxtDettaglioErrore.Location = new Point(3, 3);
      TxtDettaglioErrore.Name = "TxtDettaglioErrore";
      TxtDettaglioErrore.ReadOnly = true;
      TxtDettaglioErrore.Size = new Size(484, 190);
      TxtDettaglioErrore.TabIndex = 1;
      TxtDettaglioErrore.Text = "";
      TxtDettaglioErrore.WordWrap = false;
      LblTitoloTop.BackColor = Color.White;
      LblTitoloTop.Dock = DockStyle.Top;
      LblTitoloTop.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      LblTitoloTop.ForeColor = Color.Black;
      LblTitoloTop.Location = new Point(0, 0);
      LblTitoloTop.Name = "LblTitoloTop";
      LblTitoloTop.Size = new Size(494, 25);
      LblTitoloTop.TabIndex = 10;
      LblTitoloTop.Text = "Agenda Legale Elettronica - Errore generico";
      LblTitoloTop.TextAlign = ContentAlignment.MiddleCenter;
      AcceptButton = BtnInviaErrore;
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.White;
      ClientSize = new Size(494, 341);
      ControlBox = false;
      Controls.Add((Control)LblTestoErrore);
      Controls.Add((Control)LblTitoloTop);
      Controls.Add((Control)PnlBottom);
      Controls.Add((Control)PnlDettagli);
      DoubleBuffered = true;
      Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Icon = (Icon)resources.GetObject("$this.Icon");
      MaximumSize = new Size(1024, 727);
      MinimumSize = new Size(500, 150);
      Name = "FormInviaErrore";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterScreen;
      Shown += FormInviaErrore_Shown;
      PnlBottom.ResumeLayout(false);
      PnlDettagli.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
