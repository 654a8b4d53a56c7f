/*
 * Supplies a square file-type icon at one fixed size, chosen when the object is built. On Windows
 * NT it asks the shell for the icon registered for the extension. If that is not possible or
 * fails, it draws a white sheet with a folded corner in GDI+ and adds either the extension text or
 * a coloured bar. Every image returned is a new Bitmap that belongs to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;

namespace Utilities
{
    /// <summary>
    /// Le icone dei tipi di file a una dimensione (16, 32 o 48 pixel): quella di sistema su Windows,
    /// altrove un foglio con l'estensione scritta sopra.
    /// </summary>
    public class IconReader
    {
        /// <summary>
        /// The enum values are pixel side lengths and are cast straight to int to size the bitmaps.
        /// </summary>
        public enum IconSize { Small = 16, Large = 32, XLarge = 48 }

        private readonly IconSize Dimensione;

        public IconReader(IconSize Dimensione)
        {
            this.Dimensione = Dimensione;
        }

        /// <summary>L'icona per i file con questa estensione (con o senza punto).</summary>
        public Image GetIcona(string Estensione)
        {
            // ".PDF", "pdf" and null all become "pdf" or "", so lookups do not depend on case or
            // on a leading dot.
            string Ext = (Estensione ?? "").TrimStart('.').ToLowerInvariant();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Image DiSistema = GetIconaDiSistema("." + Ext);
                if (DiSistema != null) return DiSistema;
            }
            return DisegnaIcona(Ext);
        }

        private Bitmap DisegnaIcona(string Ext)
        {
            int Lato = (int)Dimensione;
            Bitmap Immagine = new Bitmap(Lato, Lato);
            using (Graphics g = Graphics.FromImage(Immagine))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // For 32 px, Piega is 8 and the points are (4,0), (23,0), (27,8), (27,31), (4,31).
                // This gives a sheet with a diagonal cut at the top right.
                int Piega = Lato / 4;
                Point[] Foglio = { new Point(Lato / 8, 0), new Point(Lato - Piega - 1, 0), new Point(Lato - Lato / 8 - 1, Piega),
                                   new Point(Lato - Lato / 8 - 1, Lato - 1), new Point(Lato / 8, Lato - 1) };
                g.FillPolygon(Brushes.White, Foglio);
                g.DrawPolygon(Pens.DimGray, Foglio);
                // Text is drawn only from 32 px up, using at most four characters in a font Lato/5
                // pixels high (6.4 px at 32). At 16 px a bar stands in for the text, and an empty
                // extension gives a blank sheet.
                if (Ext.Length > 0 && Lato >= 32)
                    using (Font Carattere = new Font(FontFamily.GenericSansSerif, Lato / 5f, FontStyle.Bold, GraphicsUnit.Pixel))
                        TextRenderer_DisegnaCentrato(g, Ext.Length > 4 ? Ext.Substring(0, 4) : Ext, Carattere, new Rectangle(0, Lato / 3, Lato, Lato / 2));
                else if (Ext.Length > 0)
                    g.FillRectangle(Brushes.SteelBlue, Lato / 4, Lato / 2, Lato / 2, Lato / 4);
            }
            return Immagine;
        }

        private static void TextRenderer_DisegnaCentrato(Graphics g, string Testo, Font Carattere, Rectangle Area)
        {
            using (StringFormat Formato = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Testo.ToUpperInvariant(), Carattere, Brushes.SteelBlue, Area, Formato);
        }

        #region Shell (Windows)

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon; public int iIcon; public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
        }

        private const uint SHGFI_ICON = 0x100, SHGFI_LARGEICON = 0x0, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private Image GetIconaDiSistema(string Ext)
        {
            try
            {
                SHFILEINFO Info = new SHFILEINFO();
                uint Flag = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (Dimensione == IconSize.Small ? SHGFI_SMALLICON : SHGFI_LARGEICON);
                // Because SHGFI_USEFILEATTRIBUTES is set, the shell resolves the icon from the
                // made-up name "file.ext" and the given attributes, so no real file is needed.
                SHGetFileInfo("file" + Ext, FILE_ATTRIBUTE_NORMAL, ref Info, (uint)Marshal.SizeOf(Info), Flag);
                // A zero handle means the shell has no icon for this type, and the caller falls
                // back to drawing one.
                if (Info.hIcon == IntPtr.Zero) return null;
                using (Icon Icona = Icon.FromHandle(Info.hIcon))
                {
                    // Large and XLarge both request the 32 px shell icon, so XLarge is scaled up
                    // to 48. The pixels are copied into an independent Bitmap before DestroyIcon
                    // releases the native handle, which Icon.FromHandle does not release.
                    Bitmap Immagine = new Bitmap(Icona.ToBitmap(), (int)Dimensione, (int)Dimensione);
                    DestroyIcon(Info.hIcon);
                    return Immagine;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
