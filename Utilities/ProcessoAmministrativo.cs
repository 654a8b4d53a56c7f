/*
 * Derives from ProcessoTelematico without adding members; the constructor passes its DataRow to
 * the base.
 */
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;

namespace Utilities
{
    public class ProcessoAmministrativo : ProcessoTelematico
    {
        public ProcessoAmministrativo(DataRow Record)
           : base(Record)
        {
        }
    }
}
