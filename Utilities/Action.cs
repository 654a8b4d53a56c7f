/*
 * Declares a short-backed enum numbered 1 to 3, so default zero matches no member.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Utilities
{
    public enum Funzionalità : short
    {
        RicezioneAndInvio = 1, SoloRicezione = 2, SoloInvio = 3
    }
}
