/*
 * Handles the Cassazione part of the PolisWeb form: one click handler per civil or penal lookup,
 * the practice search with its filters, and the toolbar that turns search results into Agenda
 * practices. Each lookup handler records the current service in ErrorManager, builds a new
 * CassServices from the general SOAP parameters and queryCorrente, calls one service method, and
 * writes every returned record into RTxtRispostaCASS as name:value lines. The search opens the
 * Agenda database, shows a wait form while the civil or penal search fills dgvCassazioneRisultati,
 * and closes both in nested finally blocks. Grid colouring and button enabling share one rule,
 * where an empty codpratica means the row has no Agenda practice yet. Two methods write or clear
 * sentence columns in Pratica through the shared DBManager command.
 */
namespace PolisWeb
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection; 

    public partial class formPolisWeb : Form
    {

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivDifensoriRicorso_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_DIFENSORI_RICORSO);

            // Work is done only for the Cassazione sector. Under any other sector the handler
            // returns silently and RTxtRispostaCASS keeps its previous output, because the Clear
            // below is never reached.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.DifensoriRicorso> difensoriRicorso;

                // A new CassServices is built on every click from the current general SOAP
                // parameters and queryCorrente, so a change of query between clicks is picked up
                // without extra steps.
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                difensoriRicorso = servCass.ServQCDifensoriRicorso(GetParamRequestQC_DifensoriRicorso());

                // The box is cleared only after the service call has returned, so if the call
                // throws, the previous output stays on screen. An empty list leaves the box blank.
                RTxtRispostaCASS.Clear();
                foreach (CassTypes.DifensoriRicorso difensori in difensoriRicorso)
                {
                    // The field order follows reflection and is not guaranteed.
                    System.Reflection.FieldInfo[] myFields = difensori.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        // Each public field becomes one line. For example, a field numero holding
                        // 12 gives "numero:12". A null value gives "numero:", because
                        // concatenating null with a string yields an empty string. Properties are
                        // not listed, because GetFields returns fields only.
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(difensori) + System.Environment.NewLine);
                    }
                    // The extra newline leaves a blank line between records, so with two records
                    // the second one's first field starts after an empty line.
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivElencoMemorie_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_ELENCO_MEMORIE);

            // This uses the same pattern as the handler above: only the JPW_CASS sector calls the
            // service, and other sectors leave the output box unchanged.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.MemorieRicorso> memorieRicorso;


                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                memorieRicorso = servCass.ServQCElencoMemorie(GetParamRequestQC_ElencoMemorie());

                RTxtRispostaCASS.Clear();
                // Each returned memoria is dumped field by field in reflection order, with a blank
                // line between records.
                foreach (CassTypes.MemorieRicorso singMemRic in memorieRicorso)
                {
                    System.Reflection.FieldInfo[] myFields = singMemRic.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(singMemRic) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivControricorso_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_CONTRORICORSO);

            // Only the Cassazione sector triggers the controricorso lookup. Otherwise nothing
            // happens and no message is shown.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.Controricorso> controricorso;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                controricorso = servCass.ServQCControricorso(GetParamRequestQC_Controricorso());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.Controricorso controricorsoSing in controricorso)
                {
                    System.Reflection.FieldInfo[] myFields = controricorsoSing.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(controricorsoSing) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivNotificheDaRitirare_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_NOTIFICHE_DA_RITIRARE);

            // The civil notifications lookup builds its request with
            // GetParamRequestNotificheDaRitirareCass, the same builder the penal notifications
            // handler uses. Only the service method differs between the two.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.NotificaDaRitiro> notificheDaRitirare;

                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);
                
                //chiamata al servizio
                notificheDaRitirare = servCass.ServQCNotificheDaRitirare(GetParamRequestNotificheDaRitirareCass());

                RTxtRispostaCASS.Clear();
                // Any field holding null prints as an empty value after the colon.
                foreach (CassTypes.NotificaDaRitiro notifDaRitiro in notificheDaRitirare)
                {
                    System.Reflection.FieldInfo[] myFields = notifDaRitiro.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(notifDaRitiro) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivRicorsi105Giorni_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_RICORSI_105GG);

            // The 105-day lookup follows the common flow: set the service in ErrorManager, check
            // the sector, call the service, then dump the fields.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.Ricorso105> ricorsi105;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                ricorsi105 = servCass.ServQCRicorsi105Giorni(GetParamRequestQC_Ricorsi105Giorni());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.Ricorso105 ricorso105 in ricorsi105)
                {
                    System.Reflection.FieldInfo[] myFields = ricorso105.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(ricorso105) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivSezioni_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_SEZIONI);

            // The civil sections lookup is gated on the Cassazione sector like every other lookup
            // in this file.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.Sezioni> sezioni;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                sezioni = servCass.ServQCSezioni(GetParamRequestQC_Sezioni());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.Sezioni sezione in sezioni)
                {
                    System.Reflection.FieldInfo[] myFields = sezione.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(sezione) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivLocalita_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_LOCALITA);

            // Civil localities are fetched with GetParamRequestQC_Localita and shown as raw field
            // dumps. Nothing is stored.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.Localita> localita;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                localita = servCass.ServQCLocalita(GetParamRequestQC_Localita());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.Localita localitaSin in localita)
                {
                    System.Reflection.FieldInfo[] myFields = localitaSin.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(localitaSin) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassCivAutorita_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_AUTORITA);

            // The civil authorities lookup sets CASS_CIVILE_AUTORITA before the sector check, so
            // the current service changes even when the lookup is skipped.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.Autorita> autorita;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                autorita = servCass.ServQCAutorita(GetParamRequestQC_Autorita());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.Autorita singAut in autorita)
                {
                    System.Reflection.FieldInfo[] myFields = singAut.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(singAut) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenRicorsi_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_RICORSO);

            // The penal lookups below use QP_ request builders and QP_ record types but the same
            // display loop as the civil ones.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_Ricorso> qpRicorsi;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpRicorsi = servCass.ServQPRicorsi(GetParamRequestQP_Ricorsi());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_Ricorso ricorso in qpRicorsi)
                {
                    System.Reflection.FieldInfo[] myFields = ricorso.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(ricorso) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenProvvedimentiImpugnati_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_PROVVEDIMENTI_IMPUGNATI);

            // The list of appealed measures is shown one record per block of name:value lines.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_ProvvedimentoImpugnato> qpProvvedimentiImp;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpProvvedimentiImp = servCass.ServQPProvvedimentiImpugnati(GetParamRequestQP_ProvvedimentiImpugnati());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_ProvvedimentoImpugnato provvedimentoImp in qpProvvedimentiImp)
                {
                    System.Reflection.FieldInfo[] myFields = provvedimentoImp.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(provvedimentoImp) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenPartiDifensori_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_PARTI_DIFENSORI);

            // The parties and defenders lookup dumps every public field of each QP_PartiDifensori
            // record.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_PartiDifensori> qpPartiDifensori;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpPartiDifensori = servCass.ServQPPartiDifensori(GetParamRequestQP_PartiDifensori());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_PartiDifensori partiDifensori in qpPartiDifensori)
                {
                    System.Reflection.FieldInfo[] myFields = partiDifensori.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(partiDifensori) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenUdienzeRicorso_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_UDIENZE_RICORSO);

            // Hearings for the appeal are fetched and written in reflection order. Field order is
            // not guaranteed.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_UdienzeRicorso> qpUdienzeRicorso;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpUdienzeRicorso = servCass.ServQPUdienzeRicorso(GetParamRequestQP_UdienzeRicorso());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_UdienzeRicorso udienzeRicorso in qpUdienzeRicorso)
                {
                    System.Reflection.FieldInfo[] myFields = udienzeRicorso.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(udienzeRicorso) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenEsitoRicorso_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_ESITO_RICORSO);

            // The appeal outcome lookup replaces any earlier output in RTxtRispostaCASS once the
            // call returns.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_EsitoRicorso> qpEsitoRicorsi;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpEsitoRicorsi = servCass.ServQPEsitoRicorso(GetParamRequestQP_EsitoRicorso());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_EsitoRicorso esitoRicorso in qpEsitoRicorsi)
                {
                    System.Reflection.FieldInfo[] myFields = esitoRicorso.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(esitoRicorso) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenElencoRestituzioni_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_ELENCO_RESTITUZIONI);

            // The list of restitutions is shown raw. An empty result leaves the box empty.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_Restituzione> qpRestituzioni;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpRestituzioni = servCass.ServQPElencoRestituzioni(GetParamRequestQP_ElencoRestituzioni());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_Restituzione restituzione in qpRestituzioni)
                {
                    System.Reflection.FieldInfo[] myFields = restituzione.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(restituzione) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenNotificheDaRitirare_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_NOTIFICHE_DA_RITIRARE);

            // This handler shares its request builder with the civil notifications handler but
            // calls ServQPNotificheDaRitirare and sets the penal service in ErrorManager.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.NotificaDaRitiro> notificheDaRitirare;

                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                notificheDaRitirare = servCass.ServQPNotificheDaRitirare(GetParamRequestNotificheDaRitirareCass());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.NotificaDaRitiro notifDaRitiro in notificheDaRitirare)
                {
                    System.Reflection.FieldInfo[] myFields = notifDaRitiro.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(notifDaRitiro) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenSezioni_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_SEZIONI);

            // Penal sections come back as QP_Sezioni records, a different type from the civil
            // Sezioni.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_Sezioni> sezioni;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                sezioni = servCass.ServQPSezioni(GetParamRequestQP_Sezioni());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_Sezioni sezione in sezioni)
                {
                    System.Reflection.FieldInfo[] myFields = sezione.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(sezione) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenLocalita_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_LOCALITA);

            // Penal localities come back as QP_Localita records and are displayed in the same
            // name:value form.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_Localita> localita;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                localita = servCass.ServQPLocalita(GetParamRequestQP_Localita());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_Localita localitaSing in localita)
                {
                    System.Reflection.FieldInfo[] myFields = localitaSing.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(localitaSing) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// BottoneClick
        /// Metodo che intercetta l'evento click sul bottone indicato
        /// in base al risultato dell'interrogazione svolge delle azioni corrispondenti
        /// </summary>
        private void BtnCassPenAutorita_Click(object sender, EventArgs e)
        {
            //imposto il servizio corrente
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_AUTORITA);

            // The penal authorities lookup is the last of the lookup handlers and has the same
            // gate on the sector and the same output layout.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                CassServices servCass;
                List<CassTypes.QP_Autorita> qpAutorita;
                servCass = new CassServices(GetParamGeneraliSOAP(), queryCorrente);

                //chiamata al servizio
                qpAutorita = servCass.ServQPAutorita(GetParamRequestQP_Autorita());

                RTxtRispostaCASS.Clear();
                foreach (CassTypes.QP_Autorita autoritaSing in qpAutorita)
                {
                    System.Reflection.FieldInfo[] myFields = autoritaSing.GetType().GetFields();
                    foreach (System.Reflection.FieldInfo field in myFields)
                    {
                        RTxtRispostaCASS.AppendText(field.Name + ":" + field.GetValue(autoritaSing) + System.Environment.NewLine);
                    }
                    RTxtRispostaCASS.AppendText(System.Environment.NewLine);
                }
            }
        }


        /// <summary>
        /// Runs the practice search. It validates the filters, opens the Agenda database, runs the
        /// civil or penal search under a wait form, shows the results tab when rows were found, and
        /// can then offer the automatic insert or update.
        /// </summary>
        private void btnCassazioneRicerca_Click(object sender, EventArgs e)
        {
            // This flag turns false only when the selected query is not in the Cassazione sector.
            // It stops the results tab and the prompt from showing after the error message.
            bool isValid = true;

            // A failed field check returns before the database is opened, so there is nothing to
            // close on that path.
            if (!CassazioneControllaCampi())
                return;

            // The database stays open for the whole search and for the optional automatic
            // execution below. The outer finally closes it on every path after this point,
            // including when an exception is thrown.
            _database.Open(Utilities.VariabiliGlobali.strPathDatabaseAgenda);

            try
            {
            AgendaDatabase.Pratica pra = new AgendaDatabase.Pratica(this._database);

            Application.UseWaitCursor = true;
            // The wait form and wait cursor are shown before the remote search, which can take
            // minutes. The inner finally removes them even if the search throws.
            formWait = Utilities.UI.SimpleWait.startWaitingForm(this, "Consultazione del Polisweb in corso." + "\n" + "L'operazione potrebbe richiedere alcuni minuti. Attendere prego...",
                                                    false);
            try
            {
            

            //CASSAZIONE
            //in funzione del registro selezionato richiamo uno dei due metodi
            ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_RICERCA_PRATICA);

            // The sector is checked again here because queryCorrente can point at any sector.
            if (queryCorrente.settore.Jpw == "JPW_CASS")
            {
                // DataSource is cleared before Rows.Clear because clearing the rows of a bound
                // DataGridView throws InvalidOperationException. The grid therefore starts empty
                // for either search.
                this.dgvCassazioneRisultati.DataSource = null;
                this.dgvCassazioneRisultati.Rows.Clear();
                // Only the exact registry URN urn:CONS-CASSCI counts as civil. Any other registry
                // inside the Cassazione sector goes to the penal search.
                if (queryCorrente.registro.Urn == @"urn:CONS-CASSCI")
                {
                    ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_CIVILE_RICERCA_PRATICA);
                    RicercaCassazioneCivile();
                }
                else
                {
                    // In the penal branch this replaces the civil search service set earlier, so
                    // errors raised during the penal search are attributed to CASS_PENALE_RICORSO.
                    ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.CASS_PENALE_RICORSO);
                    RicercaCassazionePenale();
                }
            }
            else
            {
                MessageBox.Show(this, "Selezionare una interrogazione con settore Cassazione." + Environment.NewLine + "Impossible eseguire la ricerca.", "Agenda", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                isValid = false;
            }

            }
            finally
            {
                Utilities.UI.SimpleWait.closeWaitingForm(this, formWait);
                Application.UseWaitCursor = false;
            }

            // This block runs only after the wait form has closed. If either search threw, it is
            // skipped and the exception propagates after both finally blocks run.
            if (isValid)
                if (dgvCassazioneRisultati.Rows.Count > 0)
                {
                    // When at least one row was found, the view switches to the results tab. With
                    // zero rows, the parameters tab stays selected and no prompt is shown.
                    tabCassazioneRicerca.SelectedTab = tabpCassazioneRisultati;

                    dgvCassazioneRisultati.ClearSelection();
                    
                    //devo forzare il repaint perchè altrimenti non vengono colorate le righe
                    dgvCassazioneRisultati.PerformLayout();
                    // The automatic insert or update is offered only for a search by number and
                    // year, where a hit identifies a single practice. Difensore or date searches
                    // never prompt.
                    if (txtCassazioneFiltroNumero.Text.Trim().Length > 0 &&
                        txtCassazioneFiltroAnno.Text.Trim().Length > 0)
                    {
                        DialogResult dr = MessageBox.Show("La pratica è stata trovata nel database della cassazione." + Environment.NewLine + "Vuoi procedere con l'inserimento/aggiornamento della pratica?", "Agenda", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        // Only Yes runs the automatic execution. No and Cancel both leave the
                        // results on screen for manual action.
                        if (dr == DialogResult.Yes)
                        {
                            CassazioneEsecuzioneAutomatica();
                        }
                    }
                }
            }
            finally
            {
                _database.Close();
            }

        }

        /// <summary>
        /// The hearing date range and the deposit date range are mutually exclusive. Checking one
        /// unchecks the other, whose own handler then disables its pickers. The chain stops there
        /// because that handler only acts when its box is checked.
        /// </summary>
        private void chkDataUdienza_CheckedChanged(object sender, EventArgs e)
        {
            dtpCassazioneFiltroDataUdienzaDal.Enabled = chkDataUdienza.Checked;
            dtpCassazioneFiltroDataUdienzaAl.Enabled = chkDataUdienza.Checked;
            
            if (chkDataUdienza.Checked)
                chkDataDeposito.Checked = false;
            
        }

        /// <summary>
        /// This mirrors the hearing date handler: the deposit pickers follow the checkbox, and
        /// checking it clears the hearing date filter.
        /// </summary>
        private void chkDataDeposito_CheckedChanged(object sender, EventArgs e)
        {
            dtpCassazioneFiltroDataDepositoDal.Enabled = chkDataDeposito.Checked;
            dtpCassazioneFiltroDataDepositoAl.Enabled = chkDataDeposito.Checked; 
            
            if (chkDataDeposito.Checked)
                chkDataUdienza.Checked = false;
        }

        /// <summary>
        /// Binds every table wrapper to the shared _database, loads the toolbar images and two-line
        /// captions, sizes the toolbars and top panel, and then formats the results grid.
        /// </summary>
        private void formPolisWeb_Load(object sender, EventArgs e)
        {
            // All table wrappers share the one _database instance, so opening or closing it in the
            // search affects every one of them.
            _tablePratica.Database = _database;
            _tablePraticaDati.Database = _database;

            _tableAnagraficaUtente.Database = _database;
            _tableAliasUtenti.Database = _database;

            _tableLinkParti.Database = _database;
            _tableForoPratica.Database = _database;
            _tablePraticaDiritti.Database = _database;

            _tableEventi.Database = _database;
            _tableScadenza.Database = _database;
            _tableUdienza.Database = _database;

            _tableFasePratica.Database = _database; 

            //FRECCIA BACK
            this.tsbCassazioneBackRicerca.Image = Utilities.Utilita.ImageFromFile("back-arrow-24");

            this.tsbCassazioneNuovaPratica.Image = Utilities.Utilita.ImageFromFile("save-24");
            this.tsbCassazioneNuovaPratica.Text = @"Crea nuova" + Environment.NewLine + @"pratica";

            this.tsbCassazioneAggiornaPratica.Image = Utilities.Utilita.ImageFromFile("below-24-g");
            this.tsbCassazioneAggiornaPratica.Text = @"Aggiorna" + Environment.NewLine + @"pratica";
            // Mono does not size a toolbar to its buttons, so the two-line captions (these and
            // tsMain's) fit only in a bar as tall as the button, and tsMain in a panel that holds it.
            this.tsRisultati.Height = this.tsbCassazioneNuovaPratica.GetPreferredSize(Size.Empty).Height + 3;
            this.tsMain.Height = this.tsbAggiornaTutto.GetPreferredSize(Size.Empty).Height + 3;
            // The top panel is sized from tsMain's bottom edge, so tsMain's height must be set
            // first, on the line above.
            this.PnlTopPolisweb.Height = this.tsMain.Bottom + 3;


            //FORMATTAZIONE DELLA GRIGLIA DEI RISULTATI DELLA RICERCA
            this.SetGridViewCassazioneRisultati();
        }

        /// <summary>
        /// Returns from the results tab to the search parameters without clearing the results.
        /// </summary>
        private void tsbCassazioneBackRicerca_Click(object sender, EventArgs e)
        {
            tabCassazioneRicerca.SelectedTab = tabpCassazioneParametriRicerca;
        }

        /// <summary>
        /// Creates an Agenda practice from the selected result row. It does nothing without a
        /// selection or when the selected service check fails.
        /// </summary>
        private void tsbCassazioneCreaNuovaPratica_Click(object sender, EventArgs e)
        {
            if (dgvCassazioneRisultati.SelectedRows.Count == 0)
                return;
            if (!this.ControlloServizioCassazioneSelezionato())
                return;

            //CASSAZIONE
            //in funzione del registro selezionato richiamo uno dei due metodi
            if (_cassazione.Registro == Cassazione.TipoRegistro.Civile)
            {
                CassazioneInserisciPraticaCivile();
            }
            else
            {
                CassazioneInserisciPraticaPenale();
            }
        }

        /// <summary>
        /// Keeps the two toolbar buttons in step with the selected row. With no selection, both are
        /// disabled.
        /// </summary>
        private void dgvCassazioneRisultati_SelectionChanged(object sender, EventArgs e)
        {
            if (dgvCassazioneRisultati.SelectedRows.Count == 0)
            {
                tsbCassazioneNuovaPratica.Enabled = false;
                tsbCassazioneAggiornaPratica.Enabled = false;
                return;
            }
            // Only the first selected row is checked. A null, empty or whitespace-only codpratica
            // means the result has no Agenda practice yet, so only creation is allowed. Any other
            // value allows only update.
            if (dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value == null ||
                dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value.ToString().Trim().Length == 0)
            {
                tsbCassazioneNuovaPratica.Enabled = true;
                tsbCassazioneAggiornaPratica.Enabled = false;
            }
            else
            {
                tsbCassazioneNuovaPratica.Enabled = false;
                tsbCassazioneAggiornaPratica.Enabled = true;
            }
        }

        /// <summary>
        /// Updates the Agenda practice linked to the selected row, with the same guards and the
        /// same civil-or-penal branch as creation.
        /// </summary>
        private void tsbCassazioneAggiornaPratica_Click(object sender, EventArgs e)
        {
            if (dgvCassazioneRisultati.SelectedRows.Count == 0)
                return;

            if (!this.ControlloServizioCassazioneSelezionato())
                return;

            //CASSAZIONE
            //in funzione del registro selezionato richiamo uno dei due metodi
            if (_cassazione.Registro == Cassazione.TipoRegistro.Civile)
            {
                CassazioneAggiornaPraticaCivile();
            }
            else
            {
                CassazioneAggiornaPraticaPenale();
            }
        }

        /// <summary>
        /// Writes the sentence data of the first published document into Pratica. The target row is
        /// matched by the eight-digit roll number, the roll year and the issuing office
        /// certificate. The method reports failure by message box and returns false in every case.
        /// </summary>
        private bool AggiornaDatiSentenza()
        {
            // With no published document there is nothing to write, and the method returns false
            // without touching the database.
            if (this.infoDocumentoPubblicato.Count > 0)
            {
                try
                {
                    // DBManager.Command is shared, so the text and parameters are replaced on
                    // every call.
                    DBManager.Command.CommandText = @"UPDATE Pratica SET NumeroSentenza = @NumeroSentenza,
                                                        DepositoSentenza = @DepositoSentenza, TipoSentenza = @TipoSentenza,
                                                        ProvvedimentoSentenza = @ProvvedimentoSentenza,
                                                        EsitoSentenza = @EsitoSentenza, ImportoSentenza = @ImportoSentenza
                                                WHERE   numeroRuoloImportPW = @numeroRuoloImportPW AND
                                                        annoRuoloImportPW = @annoRuoloImportPW AND
                                                        EnteImportPW = @EnteImportPW";
                    // The parameters are cleared so that parameters from an earlier statement on
                    // the shared command are not sent with this UPDATE.
                    DBManager.Command.Parameters.Clear();
                    DBManager.Command.Parameters.AddWithValue(@"@NumeroSentenza", this.infoDocumentoPubblicato[0].numSentenza);
                    try
                    {
                        // If reading DataEmissione throws, the deposit date parameter is added
                        // with null instead.
                        DBManager.Command.Parameters.AddWithValue(@"@DepositoSentenza", this.infoDocumentoPubblicato[0].DataEmissione);
                    }
                    catch
                    {
                        DBManager.Command.Parameters.AddWithValue(@"@DepositoSentenza", null);
                    }
                    // The columns take their values from differently named fields: TipoSentenza
                    // gets esito, ProvvedimentoSentenza gets tipoSentenza, and EsitoSentenza gets
                    // tipoSentenzaMerito.
                    DBManager.Command.Parameters.AddWithValue(@"@TipoSentenza", this.infoDocumentoPubblicato[0].esito);
                    DBManager.Command.Parameters.AddWithValue(@"@ProvvedimentoSentenza", this.infoDocumentoPubblicato[0].tipoSentenza);
                    DBManager.Command.Parameters.AddWithValue(@"@EsitoSentenza", this.infoDocumentoPubblicato[0].tipoSentenzaMerito);
                    try
                    {
                        DBManager.Command.Parameters.AddWithValue(@"@ImportoSentenza", Convert.ToDouble(this.infoDocumentoPubblicato[0].importo.Replace(".", ",")));
                    }
                    catch
                    {
                        DBManager.Command.Parameters.AddWithValue(@"@ImportoSentenza", DBNull.Value);
                    }
                    // The roll number is normalised to eight digits before the match, so the
                    // stored numeroRuoloImportPW must use the same format.
                    DBManager.Command.Parameters.AddWithValue(@"@numeroRuoloImportPW", Utilities.Utilita.GetNumeroRuolo8Cifre(this.infoDocumentoPubblicato[0].numFascicolo));
                    DBManager.Command.Parameters.AddWithValue(@"@annoRuoloImportPW", this.infoDocumentoPubblicato[0].annoFascicolo);
                    DBManager.Command.Parameters.AddWithValue(@"@EnteImportPW", this.queryCorrente.ufficio.Certificato);
                    // The UPDATE runs through ExecuteReader, and the reader is kept in
                    // DBManager.Dr so the finally block can close it.
                    DBManager.Dr = DBManager.Command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user and not rethrown, so callers cannot tell
                    // success from failure by the return value.
                    MessageBox.Show("Errore durante l'aggiornamento della sentenza.\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    DBManager.Dr.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Clears all six sentence columns on every Pratica row whose Registro is 'GP' and whose
        /// sentence number and issuing office match the first published document. It returns false
        /// in every case.
        /// </summary>
        public bool CancellaSentenzePresenti()
        {
            if (this.infoDocumentoPubblicato.Count > 0)
            {
                try
                {
                    // Rows in other registries keep their sentence data even when the number and
                    // office match.
                    DBManager.Command.CommandText = @"UPDATE Pratica SET NumeroSentenza = null, DepositoSentenza = null, TipoSentenza = null, ProvvedimentoSentenza = null, EsitoSentenza = null, ImportoSentenza = null
                                                    WHERE Registro = 'GP' and NumeroSentenza = @NumeroSentenza AND EnteImportPW = @EnteImportPW";
                    DBManager.Command.Parameters.Clear();
                    DBManager.Command.Parameters.AddWithValue(@"@NumeroSentenza", this.infoDocumentoPubblicato[0].numSentenza);
                    DBManager.Command.Parameters.AddWithValue(@"@EnteImportPW", this.queryCorrente.ufficio.Certificato);
                    // Like the update, this statement runs through ExecuteReader into
                    // DBManager.Dr, which the finally block closes.
                    DBManager.Dr = DBManager.Command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore durante la cancellazione della sentenza.\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    DBManager.Dr.Close();
                }
            }
            return false;
        }


        /// <summary>
        /// Colours each result row after binding: light green when codpratica holds any text,
        /// meaning a linked Agenda practice, and orange red otherwise.
        /// </summary>
        private void dgvCassazioneRisultati_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow riga in dgvCassazioneRisultati.Rows)
            {
                object codPratica = riga.Cells["codpratica"].Value;
                if (codPratica != null && codPratica.ToString().Length > 0)
                    riga.DefaultCellStyle.BackColor = Color.LightGreen;
                else
                    riga.DefaultCellStyle.BackColor = Color.OrangeRed;
            }
        }

      

        /// <summary>
        /// Selects the whole year on entry so typing replaces it instead of appending to it.
        /// </summary>
        private void txtCassazioneFiltroAnno_Enter(object sender, EventArgs e)
        {
            this.txtCassazioneFiltroAnno.SelectAll();
        }


        private void datePickerDalAgenda_ValueChanged(object sender, EventArgs e)
        {
        }

       
        /// <summary>
        /// A difensore search excludes a number and year search. Typing a difensore clears both
        /// boxes, and clearing the number box to empty does not trigger any further clearing.
        /// </summary>
        private void txtCassazioneFiltroDifensore_TextChanged(object sender, EventArgs e)
        {
            if (txtCassazioneFiltroDifensore.Text.Trim().Length > 0)
            {
                txtCassazioneFiltroNumero.Text = "";
                txtCassazioneFiltroAnno.Text = "";
            }
        }

        /// <summary>
        /// Resets every filter. Unchecking the two boxes also disables their date pickers through
        /// their CheckedChanged handlers, and all four dates go back to today.
        /// </summary>
        private void btnCassazioneNuovaRicerca_Click(object sender, EventArgs e)
        {
            txtCassazioneFiltroNumero.Text = "";
            txtCassazioneFiltroAnno.Text = "";
            txtCassazioneFiltroDifensore.Text = "";
            chkDataDeposito.Checked = false;
            chkDataUdienza.Checked = false;

            dtpCassazioneFiltroDataUdienzaDal.Value = DateTime.Today;
            dtpCassazioneFiltroDataUdienzaAl.Value = DateTime.Today;

            dtpCassazioneFiltroDataDepositoDal.Value = DateTime.Today;
            dtpCassazioneFiltroDataDepositoAl.Value = DateTime.Today;
        }

        /// <summary>
        /// A number search excludes the difensore and date filters. Because the check uses trimmed
        /// text, typing only spaces clears nothing.
        /// </summary>
        private void txtCassazioneFiltroNumero_TextChanged(object sender, EventArgs e)
        {
            if (txtCassazioneFiltroNumero.Text.Trim().Length > 0)
            {
                txtCassazioneFiltroDifensore.Text = "";
                chkDataDeposito.Checked = false;
                chkDataUdienza.Checked = false;
            }
        }

        private void txtCassazioneFiltroAnno_TextChanged(object sender, EventArgs e)
        {
            // This tests the number box, not the year box, so typing a year while the number is
            // empty leaves the difensore and date filters as they are.
            if (txtCassazioneFiltroNumero.Text.Trim().Length > 0)
            {
                txtCassazioneFiltroDifensore.Text = "";
                chkDataDeposito.Checked = false;
                chkDataUdienza.Checked = false;
            }
        }

        //bottone per aprire il form di sincronizzazione delle pratiche
        private void TsbAggiornaTutto_Click(object sender, EventArgs e)
       {
            // valid stays false if the connection fails, so the sync dialog opens only when both
            // the connection and the parameter check succeed.
            bool valid = false;
            try
            {
                if (DBManager.ConnectToDatabase())
                    valid = ParametriConnessioneOK();
            }
            finally
            {
                // The connection is needed only for the check. It is closed in every case before
                // the dialog opens.
                DBManager.DisconnectFromDatabase();
            }

            if (valid)
            {
                // A new sync form is created for each click and shown modally. The code after
                // ShowDialog runs only once it has closed.
                formSincronizzaPratiche = new FormSincronizzaPratiche(this);
                formSincronizzaPratiche.Activate();
                formSincronizzaPratiche.ShowDialog();
                // AggiornaQueryCorrente is called after every closing of the sync dialog, whatever
                // action it returns.
                AggiornaQueryCorrente();

                // When the dialog asks to open a practice, its parameter is passed to
                // ApriPraticaDelegate. This must happen before the form reference is cleared on
                // the next line.
                if (formSincronizzaPratiche.DaFareAllaChisura.AzioneDaFare == Utilities.VarUtilities.ActionToDo.ApriPratica)
                    ApriPraticaDelegate.Invoke(formSincronizzaPratiche.DaFareAllaChisura.Parametro);

                formSincronizzaPratiche = null;
                
            }
        }
    }
}
