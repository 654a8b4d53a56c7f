namespace PolisWeb.Utils
{
    /// <summary>
    /// Posizioni processuali delle parti di un ricorso in Cassazione (codici della tabella
    /// PosizioneProcessuale).
    /// </summary>
    public enum PosizioneProcessuale : long
    {
        Ricorrente = 7,
        Intimato = 8
    }
}
