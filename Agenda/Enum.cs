/*
 * Two parallel compensation kinds sharing values 0–4; the client variant adds AttivitaDiverse (5)
 * and names value 4 NoteDiCredito.
 */
namespace Agenda
{
    public enum TipoCompenso
    {
        Compenso = 0,
        CompensoOrario = 1,
        Spesa = 2,
        GratuitoPatrocinio = 3,
        NotaDiCredito = 4,
    }

    public enum TipoCompensoCliente
    {
        Compenso = 0,
        CompensoOrario = 1,
        Spesa = 2,
        GratuitoPatrocinio = 3,
        NoteDiCredito = 4,
        AttivitaDiverse = 5
    }
}
