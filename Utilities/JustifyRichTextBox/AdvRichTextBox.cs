/*
 * A RichTextBox whose SelectionAlignment also offers justified alignment. On Windows NT it reads
 * and writes the native paragraph format through SendMessage. On other platforms it maps TextAlign
 * onto the three alignments that the base property supports.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JustifyRichTextBox
{
    /// <summary>RichTextBox che allinea il paragrafo anche giustificato (su Windows con PARAFORMAT2; altrove a sinistra).</summary>
    public class AdvRichTextBox : RichTextBox
    {
        /// <summary>
        /// The field order and sizes must match the native PARAFORMAT2 layout exactly, because the
        /// control reads cbSize and the fields by offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PARAFORMAT2
        {
            public int cbSize; public uint dwMask; public short wNumbering, wReserved; public int dxStartIndent, dxRightIndent, dxOffset;
            public short wAlignment, cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public int[] rgxTabs;
            public int dySpaceBefore, dySpaceAfter, dyLineSpacing; public short sStyle; public byte bLineSpacingRule, bOutlineLevel;
            public short wShadingWeight, wShadingStyle, wNumberingStart, wNumberingStyle, wNumberingTab, wBorderSpace, wBorderWidth, wBorders;
        }

        private const int EM_SETPARAFORMAT = 0x447, EM_GETPARAFORMAT = 0x43D;
        private const uint PFM_ALIGNMENT = 0x8;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref PARAFORMAT2 lParam);

        private static bool SuWindows { get { return Environment.OSVersion.Platform == PlatformID.Win32NT; } }

        public new TextAlign SelectionAlignment
        {
            get
            {
                // Reading through the handle only works once the handle exists; before that, the
                // value comes from the base property.
                if (SuWindows && IsHandleCreated)
                {
                    PARAFORMAT2 pf = NuovoFormato();
                    SendMessage(Handle, EM_GETPARAFORMAT, (IntPtr)1, ref pf);
                    // The alignment is cast directly between TextAlign and wAlignment in both
                    // directions, so TextAlign members must carry the native alignment numbers.
                    return (TextAlign)pf.wAlignment;
                }
                switch (base.SelectionAlignment)
                {
                    case HorizontalAlignment.Right: return TextAlign.Right;
                    case HorizontalAlignment.Center: return TextAlign.Center;
                    default: return TextAlign.Left;
                }
            }
            set
            {
                if (SuWindows)
                {
                    PARAFORMAT2 pf = NuovoFormato();
                    // The mask limits the change to alignment, so the other zeroed fields in the
                    // structure leave the paragraph's other formatting untouched.
                    pf.dwMask = PFM_ALIGNMENT;
                    pf.wAlignment = (short)value;
                    SendMessage(Handle, EM_SETPARAFORMAT, (IntPtr)1, ref pf);
                    return;
                }
                // Without native support, any justified value other than CenterJustify falls back
                // to left, and CenterJustify becomes centred.
                base.SelectionAlignment = value == TextAlign.Right ? HorizontalAlignment.Right
                    : (value == TextAlign.Center || value == TextAlign.CenterJustify) ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            }
        }

        private static PARAFORMAT2 NuovoFormato()
        {
            // rgxTabs must be allocated with exactly 32 entries for ByValArray marshalling. cbSize
            // is the marshalled size, so the control knows which structure version it has
            // received.
            PARAFORMAT2 pf = new PARAFORMAT2 { rgxTabs = new int[32] };
            pf.cbSize = Marshal.SizeOf(pf);
            return pf;
        }
    }
}
