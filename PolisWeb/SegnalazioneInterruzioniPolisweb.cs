/*
 * Before a batch of queries runs, warns the user about outages stored for the districts those
 * queries touch, and lets them cancel. VerificaSegnalazioneInterruzioni reads the stored outage
 * list and builds one AvvisoUfficio per distinct district among the queried offices. It keeps only
 * the districts with notices active today and lists them in a single OK/Cancel dialog. It returns
 * false only when the user presses Cancel; with no stored outages, or none active today, it
 * returns true without showing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PolisWeb.Interrogazioni;
using Utilities;

namespace PolisWeb
{
    public static class SegnalazioneInterruzioniPolisweb
    {
        /// <summary>
        /// Returns true when the queries may go ahead; it blocks on a modal MessageBox only when
        /// there is something to show.
        /// </summary>
        public static bool VerificaSegnalazioneInterruzioni(List<PolisWeb.Interrogazioni.Polisquery> Interrogazioni)
        {
            List<Utilities.DisservizioDistretto> ElencoAvvisiDistretti = Utilities.SegnalazioneInterruzioni.GetDisserviziArchiviati();

            DateTime Oggi = DateTime.Today;

            // An empty stored list returns true straight away, without looking at the queries.
            if (ElencoAvvisiDistretti.Count > 0)
            {
                List<AvvisoUfficio> ElencoAvvisiUffici = new List<AvvisoUfficio>();

                List<Utilities.Codifica.UfficioGiudiziario> UfficiDaIerrogare = Interrogazioni.Select((PolisWeb.Interrogazioni.Polisquery query) => query.ufficio).Distinct().ToList();

                foreach (Utilities.Codifica.UfficioGiudiziario Ufficio in UfficiDaIerrogare)
                {
                    // Several offices can share a district, and the case-insensitive sigla check
                    // keeps one AvvisoUfficio per district; for example, offices in districts "MI"
                    // and "mi" give a single entry.
                    if (!ElencoAvvisiUffici.Any((AvvisoUfficio avv) => avv.SiglaDistretto.EqualsIgnoreCase(Ufficio.Distretto)))
                    {
                        ElencoAvvisiUffici.Add(new AvvisoUfficio(Ufficio.Distretto, ElencoAvvisiDistretti, Oggi));
                    }
                }

                // Districts with no stored outage, or only with notices outside today, have an
                // empty list and are dropped here; if none remain, no dialog appears.
                List<AvvisoUfficio> AvvisiDaMostrare = ElencoAvvisiUffici.Where((AvvisoUfficio avv) => avv.AvvisiDaMostrare.Count > 0).ToList();

                if (AvvisiDaMostrare.Count > 0)
                {
                    System.Text.StringBuilder Messaggio = new System.Text.StringBuilder("ATTENZIONE: il ministero ha segnalato dei potenziali disservizi su uno o più distretti che si sta per interrogare:");
                    Messaggio.AppendLine();
                    Messaggio.AppendLine();

                    foreach (AvvisoUfficio Avviso in AvvisiDaMostrare)
                    {
                        // NomeDistretto is empty when the sigla is not among DistrettiGiudiziari,
                        // and then the notices are listed without a heading.
                        if (!string.IsNullOrWhiteSpace(Avviso.NomeDistretto))
                        {
                            Messaggio.AppendLine(Avviso.NomeDistretto);
                        }
                        foreach (Utilities.AvvisoDisservizio Emisso in Avviso.AvvisiDaMostrare)
                        {
                            // A notice with no end date is shown as ending "sconosciuta".
                            Messaggio.AppendLine("Inizio: " + Emisso.DataInizio.ToString("dd/MM/yyyy  HH:mm") + "    Fine: " + (!Emisso.DataFineDisservizio.HasValue ? "sconosciuta" : Emisso.DataFineDisservizio.Value.ToString("dd/MM/yyyy  HH:mm")));
                            Messaggio.AppendLine("Sistema: " + Emisso.Sistema + (!string.IsNullOrWhiteSpace(Emisso.Note) ? "    Note: " + Emisso.Note : ""));
                        }
                        Messaggio.AppendLine();
                    }
                    Messaggio.AppendLine();
                    // The singular or plural wording follows the number of queries, not the number
                    // of districts listed.
                    Messaggio.AppendLine("Si desidera proseguire comunque ed eseguire " + (Interrogazioni.Count == 1 ? "la consultazione scelta?" : "le consultazioni scelte?"));

                    if (MessageBox.Show(Messaggio.ToString(), "SEGNALAZIONE INTERRUZIONI", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Pairs one district sigla with its display name and the outage notices active on the
        /// given day.
        /// </summary>
        internal class AvvisoUfficio
        {
            public string SiglaDistretto;
            public string NomeDistretto;
            public Utilities.DisservizioDistretto Disservizio;
            public List<Utilities.AvvisoDisservizio> AvvisiDaMostrare;

            public AvvisoUfficio(string SiglaDistretto, List<Utilities.DisservizioDistretto> ElencoAvvisiDistretti, DateTime Oggi)
            {
                this.SiglaDistretto = SiglaDistretto;
                // Only the first stored outage entry whose sigla matches, ignoring case, is used.
                this.Disservizio = ElencoAvvisiDistretti.FirstOrDefault((Utilities.DisservizioDistretto problema) => problema.SiglaDistretto.EqualsIgnoreCase(SiglaDistretto));
                Utilities.Codifica.DistrettoGiudiziario Distretto = Utilities.Codifica.DistrettoGiudiziario.DistrettiGiudiziari.FirstOrDefault((Utilities.Codifica.DistrettoGiudiziario dis) => dis.Sigla.EqualsIgnoreCase(SiglaDistretto));
                this.NomeDistretto = Distretto != null ? Distretto.Nome : "";
                if (this.Disservizio != null)
                {
                    // The comparison uses dates only: a notice is active if it started on or
                    // before today and has no end, or ends today or later. For example, a notice
                    // from yesterday 22:00 to today 06:00 is still shown at 15:00 today.
                    this.AvvisiDaMostrare = this.Disservizio.Avvisi.Where((Utilities.AvvisoDisservizio Avviso) => Avviso.DataInizio.Date <= Oggi.Date && (!Avviso.DataFineDisservizio.HasValue || Avviso.DataFineDisservizio.Value.Date >= Oggi.Date)).ToList();
                }
                else
                {
                    // An empty list rather than null, so the caller's Count check also works for
                    // districts with no outage.
                    this.AvvisiDaMostrare = new List<Utilities.AvvisoDisservizio>();
                }
            }
        }
    }
}
