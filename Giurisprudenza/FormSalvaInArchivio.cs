/*
 * Copies selected search results into the GiuriArchivio table as new entries, or changes the tag,
 * note and sharing of entries already there. The caller sets Azione, CodiceUtente and Selezione
 * before showing the form. On Load the detail labels are filled either from the current user's
 * name or, through ApriModifica, from the selected rows. Salva calls SalvaNuovo or SalvaModifica
 * depending on Azione, and Risultato tells the caller whether the dialog ended with Ok or Annulla.
 * Each database method opens its own Database on VariabiliGlobali.strPathDatabaseAgenda and closes
 * it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;

using AgendaDatabase;
using Utilities;

namespace Giurisprudenza
{
	public partial class FormSalvaInArchivio : Form
	{
		public FormSalvaInArchivio()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Only used in SalvaNuovo, to get the computer's IP, which filters the search results.
		/// </summary>
		private Libreria _lib =new Libreria();
		
		// Azione
		
		public enum AzioneEnum
		{
			Nuovo,
			Modifica
		}
		/// <summary>
		/// Not initialised, so it holds the first enum member, Nuovo, unless the caller sets it;
		/// Load and BtnSalvaClick both branch on it.
		/// </summary>
		public AzioneEnum Azione
		{
			get;set;
		}
		
		// Codice Utente
		
		public int CodiceUtente
		{
			// In Nuovo mode this is the owner of every inserted row, and also its CodiceUtente
			// when Privato is chosen; it is also used to look up the displayed owner name.
			get;set;
		}
		
		// Testo Tag
		
		public string TestoTag
		{
			get
			{
				return txtTag.Testo;
			}
			set
			{
				txtTag.Testo		= value;
			}
		}
		
		// Selezione dei valori
		
		public string Selezione
		{
			// Comma-separated ids: in Nuovo mode the Riga values of GiuriRisultatiRicerca, in
			// Modifica mode IdGiuriArchivio values.
			get;set;
		}="";
		
		// Risultato
		
		public enum RisultatoEnum
		{
			Ok,
			Annulla
		}
		/// <summary>
		/// Starts as Annulla, so closing the window any other way than Salva reports a cancel.
		/// </summary>
		public RisultatoEnum Risultato
		{
			get;set;
		} =RisultatoEnum.Annulla;
		
		// ************************************************************************
		//
		// SelezioneSicura
		//
		// ************************************************************************
		
		private string SelezioneSicura()
		{
			// Keeps only the tokens that parse as long and writes them back with ToString before
			// they go into an SQL IN list, e.g. " 12, x,007" gives "12,7"; a null or empty
			// Selezione gives an empty string.
			List<string> valori = new List<string>();
			
			foreach(string s in (Selezione ?? "").Split(','))
			{
				long n;
				if(long.TryParse(s.Trim(), out n))
				{
					valori.Add(n.ToString());
				}
			}
			
			return string.Join(",", valori);
		}
		
		// ************************************************************************
		//
		// ApriModifica
		//
		// ************************************************************************
		
		private void ApriModifica()
		{
			// Fills the form from the first selected row, then walks the remaining rows and blanks
			// any field whose value differs, so only values shared by every selected entry stay
			// visible.
			Database 					db 		=new Database();
			AnagraficaUtente 			recU =new AnagraficaUtente(db);
			GiuriArchivio 				rec  =new GiuriArchivio(db);
			
			db.Open(VariabiliGlobali.strPathDatabaseAgenda);
			
			// Seleziona il tag, nota, condivisione
			
			rec.SelectWhere(rec.CodiceUtente.Field+","+rec.Tag.Field+","
			               +rec.Nota.Field+","+rec.Proprietario.Field+","+rec.DataIns.Field+","+rec.DataMod.Field,rec.IdGiuriArchivio.Field+" IN ("+SelezioneSicura()+")","");
			
			txtTag.Testo			= rec.Tag.Value;
			txtNote.Testo			= rec.Nota.Value;
			
			// A CodiceUtente of 0 marks a public entry; any other value marks it as private.
			if(rec.CodiceUtente.Value==0)
			{
				rbPubblico.Checked	= true;
			}
			else
			{
				rbPrivato.Checked	= true;
			}
			
			lblDataArchiviazione.Text	= rec.DataIns.Value.ToLongDateString()+", "+rec.DataIns.Value.ToLongTimeString();
			lblDataUltimaModifica.Text	= rec.DataMod.Value.ToLongDateString()+", "+rec.DataMod.Value.ToLongTimeString();
			
			// Looks up the owner's surname and name by the Proprietario code.
			recU.Select(recU.Cognome.Field+","+recU.Nome.Field,(int)rec.Proprietario.Value);
			lblProprietario.Text	= recU.Cognome.Value+" "+recU.Nome.Value;
			
			// Continua
			rec.Row				+=1;
			
			// Differing tags or notes become empty, differing dates become "--", and each new
			// owner name is appended after a comma.
			while(!rec.EOF())
			{
				// Salva i dati se uguali tutti altrimenti li lascia in bianco
				
				if(txtTag.Testo!=rec.Tag.Value)
				{
					txtTag.Testo	="";
				}
				
				if(txtNote.Testo!=rec.Nota.Value)
				{
					txtNote.Testo	="";
				}
				
				if(lblDataArchiviazione.Text!=rec.DataIns.Value.ToLongDateString()+", "+rec.DataIns.Value.ToLongTimeString())
				{
					lblDataArchiviazione.Text="--";
				}
				
				if(lblDataUltimaModifica.Text!=rec.DataMod.Value.ToLongDateString()+", "+rec.DataMod.Value.ToLongTimeString())
				{
					lblDataUltimaModifica.Text="--";
				}
				
				// If this row's sharing differs from the button currently checked, that button is
				// unchecked too, so a mix of public and private rows leaves neither checked;
				// SalvaModifica relies on this state.
				if(rec.CodiceUtente.Value==0)
				{
					if(rbPubblico.Checked==false)
					{
						rbPrivato.Checked=false;
					}
				}
				else
				{
					if(rbPrivato.Checked==false)
					{
						rbPubblico.Checked=false;
					}
				}
				
				recU.Select(recU.Cognome.Field+","+recU.Nome.Field,(int)rec.Proprietario.Value);
				// The Contains check stops an owner who is already listed from being added again.
				if(!lblProprietario.Text.Contains(recU.Cognome.Value+" "+recU.Nome.Value))
				{
					lblProprietario.Text+=","+recU.Cognome.Value+" "+recU.Nome.Value;
				}
				
				rec.Row				+=1;
			}
			
			db.Close();
		}
		
		// ************************************************************************
		//
		// SalvaNuovo
		//
		// ************************************************************************
		
		private void SalvaNuovo()
		{
			// Shows the wait cursor for the whole copy loop, and resets it after the database is
			// closed.
			Application.UseWaitCursor =true;
			
			Database 					db 		=new Database();
			
			db.Open(VariabiliGlobali.strPathDatabaseAgenda);
			
			GiuriRisultatiRicerca rec = new GiuriRisultatiRicerca(db);
			
			// Selects this computer's search results, matched by its IP as IdRichiesta, whose Riga
			// is among the selected values.
			rec.SelectWhere("*",
			                rec.IdRichiesta.Field+"="+AgendaDatabase.Libreria.GetSqlString(_lib.GetIPComputer(),true)+
			                " AND "+
			                rec.Riga.Field+" IN ("+SelezioneSicura()+")","");
			
			GiuriArchivio rec2 = new GiuriArchivio(db);
			
			while(!rec.EOF())
			{
				// Clears the record each time so values from the previous insert are not carried
				// over.
				rec2.ClearFields();
				
				// Non salvare l'IdGiuriArchivio usa auto incremento
				
				// CodiceUtente
				
				if(rbPrivato.Checked==true)
				{
					rec2.CodiceUtente.Value	= CodiceUtente;
				}
				else
				{
					rec2.CodiceUtente.Value	= 0;
				}
				
				// Copia
				
				rec2.IdAtto.Value		= rec.IdAtto.Value;
				rec2.IdFasc.Value		= rec.IdFasc.Value;
				rec2.Attestazione.Value	= rec.Attestazione.Value;
				rec2.SenderId.Value		= rec.SenderId.Value;
				rec2.AnnoRuolo.Value	= rec.AnnoRuolo.Value;
				rec2.NumeroRuolo.Value	= rec.NumeroRuolo.Value;
				rec2.Ruolo.Value		= rec.Ruolo.Value;
				rec2.CodiceUfficio.Value= rec.CodiceUfficio.Value;
				rec2.DescrizioneUfficio.Value= rec.DescrizioneUfficio.Value;
				rec2.CodiceSezione.Value = rec.CodiceSezione.Value;
				rec2.AnnoSentenza.Value	= rec.AnnoSentenza.Value;
				rec2.NumeroSentenza.Value= rec.NumeroSentenza.Value;
				rec2.Sentenza.Value		= rec.Sentenza.Value;
				rec2.CodiceOggetto.Value= rec.CodiceOggetto.Value;
				rec2.CodiceStato.Value= rec.CodiceStato.Value;
				rec2.NomeGiudice.Value= rec.NomeGiudice.Value;
				rec2.Parte.Value		= rec.Parte.Value;
				rec2.Controparte.Value= rec.Controparte.Value;
				rec2.DataUltimaModifica.Value= rec.DataUltimaModifica.Value;
				rec2.CodiceRuolo.Value= rec.CodiceRuolo.Value;
				rec2.CfGiudice.Value= rec.CfGiudice.Value;
				rec2.GradoGiudizio.Value= rec.GradoGiudizio.Value;
				rec2.TipoDocumento.Value= rec.TipoDocumento.Value;
				rec2.TipoContenuto.Value= rec.TipoContenuto.Value;
				rec2.Subprocedimento.Value= rec.Subprocedimento.Value;
				rec2.SenderName.Value= rec.SenderName.Value;
				
				// Archivio
				
				rec2.Tag.Value			= txtTag.Testo;
				rec2.Nota.Value			= txtNote.Testo;
				rec2.Proprietario.Value	= CodiceUtente;
				// Both dates get the same moment, which is the save time, not the time shown on
				// the form at Load.
				rec2.DataIns.Value		= DateTime.Now;
				rec2.DataMod.Value		= DateTime.Now;
				
				// Esegui
				
				rec2.Insert();
				
				// Continua
				
				rec.Row+=1;
			}
			
			db.Close();
			
			Application.UseWaitCursor =false;
		}
		
		// ************************************************************************
		//
		// SalvaModifica
		//
		// ************************************************************************
		
		private void SalvaModifica()
		{
			// Applies the tag, note and sharing from the form to every selected archive entry,
			// updating each one by its id.
			Database 					db 		=new Database();
			
			db.Open(VariabiliGlobali.strPathDatabaseAgenda);
			
			GiuriArchivio rec1 = new GiuriArchivio(db);
			GiuriArchivio rec2 = new GiuriArchivio(db);
			
			// Salva i dati
			
			db.Open(VariabiliGlobali.strPathDatabaseAgenda);
			
			// Proprietario is read so that a private entry stays private to its original owner
			// rather than to the user doing the edit.
			rec1.SelectWhere(rec1.IdGiuriArchivio.Field+","+rec1.Proprietario.Field,
			                 rec1.IdGiuriArchivio.Field+" IN ("+SelezioneSicura()+")","");

			while(!rec1.EOF())
			{
				rec2.ClearFields();
				
				rec2.Tag.Value		= txtTag.Testo;
				rec2.Nota.Value 	= txtNote.Testo;
				
				// When neither button is checked, because the selection mixed public and private
				// rows, CodiceUtente is not assigned after ClearFields.
				if(rbPrivato.Checked==true || rbPubblico.Checked==true)
				{
					if(rbPrivato.Checked==true)
					{
						rec2.CodiceUtente.Value	= rec1.Proprietario.Value;
					}
					else
					{
						rec2.CodiceUtente.Value	= 0;
					}
				}
				
				rec2.DataMod.Value	= DateTime.Now;
				
				// Updates the row whose id was read in the select.
				rec2.Update((int)rec1.IdGiuriArchivio.Value);
				
				// Continua
				
				rec1.Row+=1;
			}
			
			db.Close();
		}
		
		// ************************************************************************
		//
		// Eventi
		//
		// ************************************************************************
		
		private void FormSalvaInArchivio_Load(object sender, EventArgs e)
		{
			Database 					db 		=new Database();
			AnagraficaUtente 			rec =new AnagraficaUtente(db);
			
			db.Open(VariabiliGlobali.strPathDatabaseAgenda);
			
			// Imposta le immagini
			
			this.rbPubblico.Image				=System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath+"/_Images/18/user-account-16.png");
			
			// Azione
			
			switch(Azione)
			{
				case AzioneEnum.Nuovo:

					// Legge il nome dell'utente
					
					rec.Select(rec.Cognome.Field+","+rec.Nome.Field,(long)CodiceUtente);
					lblProprietario.Text	=rec.Cognome.Value+" "+rec.Nome.Value;
									
					// These labels only preview the current time; SalvaNuovo stamps its own
					// DateTime.Now when it inserts.
					lblDataArchiviazione.Text	=DateTime.Now.ToLongDateString()+", "+DateTime.Now.ToLongTimeString();
					lblDataUltimaModifica.Text	=DateTime.Now.ToLongDateString()+", "+DateTime.Now.ToLongTimeString();
					
					break;
					
				case AzioneEnum.Modifica:
										
					// Legge il nome dell'utente
					
					ApriModifica();
					
					break;
			}
			
			// Chiude
			
			db.Close();
		}
		
		void BtnAnnullaClick(object sender, EventArgs e)
		{
			this.Risultato=RisultatoEnum.Annulla;
			
			this.Close();
		}
		
		/// <summary>
		/// Risultato is set to Ok only after the save returns, so an exception during saving leaves
		/// it as Annulla and the form stays open.
		/// </summary>
		void BtnSalvaClick(object sender, EventArgs e)
		{
			switch(Azione)
			{
				case AzioneEnum.Nuovo:
					
					// Salva
					
					SalvaNuovo();
					
					break;
					
				case AzioneEnum.Modifica:
					
					// Salva
					
					SalvaModifica();
					
					break;
			}
			
			// Esci
			
			this.Risultato=RisultatoEnum.Ok;
			
			this.Close();
		}
		
		void FormSalvaInArchivio_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is enabled, so Escape reaches the form even when a child control has
			// focus.
			if(e.KeyCode==Keys.Escape)
			{
				this.Risultato=RisultatoEnum.Annulla;
				
				this.Close();
			}
		}
	}
}
