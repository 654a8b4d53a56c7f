/*
 * Lists three attestation kinds with implicit values 0 to 2; DepositoCartaceo is the default.
 */
namespace Utilities
{
    public enum TipologiaAttestazione
    {
        DepositoCartaceo, DepositoInformaticoDaFascicolo, DepositoInformaticoPerImmagine
    }
}
