/*
 * Lists four note kinds with implicit values 0 to 3; NuovaFunzione is the default.
 */
using System.Xml.Serialization;

namespace ReleaseNotes
{
    public enum TipologiaNota
    {
        NuovaFunzione, Correzione, Eliminazione, Modifica
    }
}
