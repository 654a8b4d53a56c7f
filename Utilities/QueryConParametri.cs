/*
 * Pairs an OleDb SQL text with its parameter list, both starting empty, not null.
 */
using System.Collections.Generic;
using System.Data.OleDb;

namespace Utilities
{
  public class QueryConParametri
  {
    public string Query;
    public List<OleDbParameter> Parametri;

    public QueryConParametri()  {
      Query = "";
      Parametri = new List<OleDbParameter>();
    }
  }
}
