using System;
using System.Windows.Forms;

namespace AgendaSharp
{
    /// <summary>
    /// The main window: a menu with one entry per screen of the program.
    /// </summary>
    public class FormMain : Form
    {
        private readonly MenuStrip menu = new MenuStrip();

        public FormMain()
        {
            Text = "Agenda";
            Width = 900;
            Height = 600;
            MainMenuStrip = menu;
            Controls.Add(menu);
        }
    }
}
