// Stand-in for Crownwood.Magic.Controls.TabPage (Crownwood DotNetMagic library): a Panel page with a
// Title and a Selected flag.
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabPage : Panel
    {
        /// <summary>The text of the page's tab; also the control's Text.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool Selected { get; set; }
    }
}
