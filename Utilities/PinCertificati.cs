using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
  public class PinCertificati {
    /// <summary>
    /// One remembered PIN for one certificate serial number.
    /// </summary>
    public class PinMemorizzato {
      public string SerialeCertificato;
      public string PIN;
      public PinMemorizzato(string SerialeCertificato, string Pin) {
        this.SerialeCertificato = SerialeCertificato;
        PIN = Pin;
      }
    }

    /// <summary>
    /// Elenco di tutti i PIN già memorizzati (fino a 5)
    /// </summary>
    static List<PinMemorizzato> PinMemorizzati = new List<PinMemorizzato>(5);

    /// <summary>
    /// L'ultimo PIN che è stato inserito, allo scopo di poter riproporlo come default
    /// </summary>
    public static string UltimoPinInserito = "";
    
    /// <summary>
    /// Exact, case-sensitive match on the serial; returns null when none is stored.
    /// </summary>
    private static PinMemorizzato CercaPinMemorizzato(string SerialeCertificato) {
      return PinMemorizzati.FirstOrDefault(elemento => elemento.SerialeCertificato.Equals(SerialeCertificato));
    }

    /// <summary>
    /// Restituisce il PIN per il certificato selezionato.
    /// </summary>
    public static string GetPinCertificato(string SerialeCertificato) {
      // Il caso più facile è quello che il PIN sia già stato memorizzato
      PinMemorizzato pin = CercaPinMemorizzato(SerialeCertificato);
      if (pin != null) return pin.PIN;

      // Altrimenti, non resta che chiedere 
      string NuovoPin = ChiediPin(false);
      // A cancelled or blank entry is returned as an empty string and never stored, so the next
      // call asks again.
      if (string.IsNullOrWhiteSpace(NuovoPin)) return "";
      
      // Memorizzo il nuovo PIN
      MemorizzaPin(SerialeCertificato, NuovoPin);
      return NuovoPin;
    }

    /// <summary>
    /// Adds a new entry or overwrites the PIN of an existing serial, so each serial is held at most
    /// once.
    /// </summary>
    public static void MemorizzaPin(string SerialeCertificato, string Pin) {
      PinMemorizzato pin = CercaPinMemorizzato(SerialeCertificato);
      if (pin == null) PinMemorizzati.Add(new PinMemorizzato(SerialeCertificato, Pin));
      else pin.PIN = Pin;
      UltimoPinInserito = Pin;
    }
        
    /// <summary>
    /// Restituisce un pin da usare per la firma
    /// </summary>
    public static string ChiediPin(bool MostraErrorePin) {
      // Devo chiedere all'utente di indicare il PIN. 
      FormChiediPIN frm = new FormChiediPIN(MostraErrorePin);
      // Blocks until the dialog closes; any result other than OK yields an empty string.
      frm.ShowDialog();
      if (frm.DialogResult == DialogResult.OK) return frm.PinInserito;

      // L'utente non ha indicato alcun PIN
      return "";
    }
  }
}
