/*
 * Opens a single window with three custom controls in a row, 10 pixels from the top: a PanelLayout
 * with its top height and centre colour set, a PanelLayout10 with BackColorCC set, and a
 * PulsanteSecondario given two solid-colour images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// A window with a PanelLayout, a PanelLayout10 and a PulsanteSecondario (a click switches its image).
static class Program
{
    /// <summary>
    /// Returns a 48×48 bitmap of one colour. The caller owns it, and the button keeps it.
    /// </summary>
    static Bitmap Filled(Color color)
    {
        var bitmap = new Bitmap(48, 48);
        using (var g = Graphics.FromImage(bitmap)) g.Clear(color);
        return bitmap;
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment for clipboard, drag-and-drop and common
    /// dialogs.
    /// </summary>
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "CustomControls", ClientSize = new Size(640, 300) };
        var layout = new CustomControlsDemo.PanelLayout { Location = new Point(10, 10), Size = new Size(200, 200) };
        layout.SizePanels.HeightTop = 30;
        layout.BackcolorPanels.CenterCenter = Color.LightYellow;
        layout.Controls.Add(new Label { Text = "PanelLayout", AutoSize = true });
        var layout10 = new PanelLayout1._0.PanelLayout10 { Location = new Point(220, 10), Size = new Size(200, 200), BackColorCC = Color.LightBlue };
        var button = new PulsanteSecondario.PulsanteSecondario
        {
            Location = new Point(440, 10), ImageNormal = Filled(Color.Green), ImageClicked = Filled(Color.Red), ImageSlide = true
        };
        form.Controls.AddRange(new Control[] { layout, layout10, button });
        Application.Run(form);
    }
}
