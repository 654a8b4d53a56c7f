// Stand-in for DevComponents DotNetBar: TextBoxX, a System.Windows.Forms.TextBox with a watermark
// text shown while it is empty and unfocused, and a custom button (ButtonCustom) at its right that
// raises ButtonCustomClick.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
        readonly Label watermark = new Label();
        Button customButton;
        ToolTip toolTip;

        public TextBoxX()
        {
            ButtonCustom = new InputButtonSettings(UpdateCustomButton);
            watermark.AutoSize = false;
            watermark.Visible = false;
            watermark.ForeColor = SystemColors.GrayText;
            watermark.Click += (s, e) => Focus();
            Controls.Add(watermark);
        }

        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; }
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }

        /// <summary>Raised when the custom button is clicked.</summary>
        public event EventHandler ButtonCustomClick;

        public string WatermarkText
        {
            get { return watermark.Text; }
            set { watermark.Text = value; UpdateWatermark(); }
        }

        public Color WatermarkColor
        {
            get { return watermark.ForeColor; }
            set { watermark.ForeColor = value; }
        }

        protected virtual void OnButtonCustomClick(EventArgs e) => ButtonCustomClick?.Invoke(this, e);

        void UpdateCustomButton()
        {
            if (customButton == null && ButtonCustom.Visible)
            {
                customButton = new Button { FlatStyle = FlatStyle.Flat, Padding = Padding.Empty, Cursor = Cursors.Default, TabStop = false };
                customButton.FlatAppearance.BorderSize = 0;
                customButton.Click += (s, e) => OnButtonCustomClick(e);
                Controls.Add(customButton);
            }
            if (customButton == null) return;
            UpdateWatermark();
            customButton.Visible = ButtonCustom.Visible;
            customButton.Enabled = ButtonCustom.Enabled;
            // The symbol is drawn as the button's image; one of an icon font (private use area)
            // shows as a plain cross.
            string symbol = ButtonCustom.Symbol ?? "";
            if (symbol.Length > 0 && symbol[0] >= '\uE000' && symbol[0] <= '\uF8FF') symbol = "×";
            if (symbol.Length == 0) symbol = ButtonCustom.Text ?? "…";
            customButton.Image = ButtonCustom.Image ?? Markup.Glyph(symbol, ButtonCustom.SymbolColor.IsEmpty ? ForeColor : ButtonCustom.SymbolColor);
            if (toolTip == null) toolTip = new ToolTip();
            toolTip.SetToolTip(customButton, ButtonCustom.Tooltip);
        }

        void UpdateWatermark()
        {
            if (customButton != null)
            {
                int side = Math.Max(0, ClientSize.Height);
                customButton.Bounds = new Rectangle(ClientSize.Width - side, 0, side, side);
            }
            watermark.Bounds = new Rectangle(1, 1, Math.Max(0, ClientSize.Width - (customButton != null && customButton.Visible ? customButton.Width : 0) - 2), Font.Height + 2);
            watermark.BackColor = BackColor;
            watermark.Font = Font;
            watermark.Visible = !string.IsNullOrEmpty(watermark.Text) && TextLength == 0 && !Focused;
        }

        protected override void OnTextChanged(EventArgs e) { UpdateWatermark(); base.OnTextChanged(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); UpdateWatermark(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); UpdateWatermark(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateWatermark(); }
        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); UpdateWatermark(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); UpdateWatermark(); }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (PreventEnterBeep && !Multiline && e.KeyChar == '\r') e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Settings of a TextBoxX's custom button; each change updates the button.</summary>
    public class InputButtonSettings
    {
        readonly Action changed;
        bool visible, enabled = true;
        string symbol, text, tooltip;
        Color symbolColor = Color.Empty;
        Image image;

        internal InputButtonSettings(Action changed) { this.changed = changed; }

        public bool Visible { get { return visible; } set { visible = value; changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; changed(); } }
        public string Symbol { get { return symbol; } set { symbol = value; changed(); } }
        public Color SymbolColor { get { return symbolColor; } set { symbolColor = value; changed(); } }
        public string Text { get { return text; } set { text = value; changed(); } }
        public string Tooltip { get { return tooltip; } set { tooltip = value; changed(); } }
        public Image Image { get { return image; } set { image = value; changed(); } }
    }
}
