/*
 * Holds one district's notices under its code, always uppercased, together with the last-modified
 * time of its XML file. The code and the file name convert into each other by adding or stripping
 * ".xml", so "abc.xml" gives "ABC" and "ABC" gives "ABC.xml".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    public class DisservizioDistretto
    {
        public string SiglaDistretto;
        public DateTime UltimaModifica;
        public List<AvvisoDisservizio> Avvisi;

        public DisservizioDistretto(string SiglaDistretto, DateTime UltimaModifica)
        {
            this.SiglaDistretto = SiglaDistretto.ToUpper();
            this.UltimaModifica = UltimaModifica;
            this.Avvisi = new List<AvvisoDisservizio>();
        }

        public string GetNomeFileXml()
        {
            return SiglaDistretto + ".xml";
        }

        public static string GetSiglaDistretto(string NomeFileXml)
        {
            return NomeFileXml.ReplaceIgnoreCase(".xml", "").ToUpper();
        }

        /// <summary>
        /// Collects the system names of every notice in the districts passed in, drops duplicates
        /// and sorts them.
        /// </summary>
        public List<string> GetElencoSistemi(List<DisservizioDistretto> ElencoDisserviziDistretti)
        {
            List<string> ElencoSistemi = new List<string>();

            foreach (DisservizioDistretto distretto in ElencoDisserviziDistretti)
            {
                ElencoSistemi.AddRange(distretto.Avvisi.Select(avviso => avviso.Sistema).ToList());
            }

            ElencoSistemi = ElencoSistemi.Distinct().ToList();
            ElencoSistemi.Sort();
            return ElencoSistemi;
        }
    }
}
