/*
 * A ProcessoTelematico subclass with no members of its own; its constructor forwards the DataRow
 * to the base.
 */
using System.Security.Cryptography;
using System.Data;
using System.Data.OleDb;


namespace Utilities
{
    public class ProcessoTributario : ProcessoTelematico
    {
        public ProcessoTributario(DataRow Record)
           : base(Record)
        {
        }
    }
}
