using System.Xml.Serialization;

namespace ReleaseNotes
{
    /// <summary>Una nota di rilascio: di che tipo è e che cosa dice.</summary>
    public class Nota
    {
        [XmlAttribute] public TipologiaNota Tipologia;
        [XmlText] public string Testo;
    }
}
