// Stand-in for DevComponents DotNetBar: ButtonX, a push button with text, image and tooltip
// (a System.Windows.Forms.Button underneath; colour table and style are kept as set).
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        ToolTip toolTip;
        string tooltip;
        eButtonTextAlignment textAlignment = eButtonTextAlignment.Center;

        public ButtonX()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Space between the image and the text.</summary>
        public int ImageTextSpacing
        {
            get { return Padding.Left; }
            set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
        }

        public eButtonTextAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                textAlignment = value;
                TextAlign = value == eButtonTextAlignment.Left ? ContentAlignment.MiddleLeft
                          : value == eButtonTextAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                ImageAlign = value == eButtonTextAlignment.Center ? ContentAlignment.MiddleCenter : TextAlign;
            }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                if (toolTip == null) toolTip = new ToolTip();
                toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
