using Microsoft.VisualBasic;
using System;
namespace UpdatesWithXml
{
    static class CheckVersion
    {
        public enum RisultatoConfronto { Maggiore, Minore, Uguale, Errore }

        #region Confronta le versioni
        /// <summary>
        /// Maggiore means versione1 is newer than versione2, Minore older. Spaces are ignored and
        /// trailing zero parts do not count, so 3.2.13 equals 3.2.13.0.
        /// </summary>
        public static RisultatoConfronto confrontaVersioni(string versione1, string versione2)
        {
            RisultatoConfronto risultato = new RisultatoConfronto();

            // A null input, an empty part such as in "3..2" or "", a non-numeric part or one
            // beyond int range throws inside this block and yields Errore.
            try
            {
                //Intercetto l'errore di conversione di uno dei valori in intero genera un'eccezione.
                risultato = RisultatoConfronto.Uguale;
                //Spacca le due stringhe in array di elementi che rappresentano i rilasci del software Rilascio.ristrutturazione.Aggiornamento
                string[] arrVersioneCorrente = versione1.Replace(" ", "").Split(Convert.ToChar("."));
                string[] arrVersioneNuova = versione2.Replace(" ", "").Split(Convert.ToChar("."));

                //trasformo ogni parte delle stringhe in numero intero
                int[] arrTemp = new int[arrVersioneCorrente.Length];
                int[] arrTempNuova = new int[arrVersioneNuova.Length];

                int i = 0;
                for (; i < arrVersioneCorrente.Length; i++)
                {
                    arrTemp[i] = int.Parse(arrVersioneCorrente[i]);
                }
                //parsing della versione
                i = 0;
                for (; i < arrVersioneNuova.Length; i++)
                {
                    arrTempNuova[i] = int.Parse(arrVersioneNuova[i]);
                }


                //------------------------
                //confronto le cifre
                i = 0;
                // The loop stops at the first part that differs, so that part alone decides. Parts
                // compare as integers, so 3.10 is Maggiore than 3.9. A part missing on the shorter
                // side counts as zero.
                for (; risultato == RisultatoConfronto.Uguale && i < Math.Max(arrTemp.Length, arrTempNuova.Length); i++)
                {
                    //se siamo in un indice coperto da entrambi i vettori
                    if (i < arrTemp.Length && i < arrTempNuova.Length)
                    {
                        //versione corrente è maggiore della versione nuova
                        if (arrTemp[i] > arrTempNuova[i])
                        {
                            risultato = RisultatoConfronto.Maggiore;
                        }
                        else if (arrTemp[i] < arrTempNuova[i])
                        {
                            //Versione corrente è minore della versione nuova                      
                            risultato = RisultatoConfronto.Minore; 
                        }
                    }
                    else
                    {
                        //* elimino il caso particolare 3.2.13 == 3.2.13.0 *
                        if (arrTemp.Length > arrTempNuova.Length)
                        {
                            //tempArr2 è esaurito..… possibile che tempArr contenga cifre diverse da zero..es.. tempArr==3.2.13.1 tempArr2==3.2.13
                            if (arrTemp[i] != 0)
                            {
                                risultato = RisultatoConfronto.Maggiore;
                            }
                        }
                        else
                        {
                            //tempArr è esaurito.. es.. tempArr==3.2.13 tempArr2==3.2.13.1.5.1
                            if (arrTempNuova[i] != 0)
                            {
                                risultato = RisultatoConfronto.Minore;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                risultato = RisultatoConfronto.Errore;
            }

            return risultato;
        }
        #endregion
    }
}
