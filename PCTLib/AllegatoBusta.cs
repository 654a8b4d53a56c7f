/*
 * Holds one attachment of a filing envelope: its file, type, signing and conformity flags, MD5 and
 * SHA-256 fingerprints and notified parties. One constructor builds it from a file on disk and
 * hashes that file at once. Another rebuilds it from database rows, compares the stored SHA-256
 * with the file to set Alterato, and fills in missing fingerprints. CalcolaImprontaAllegato and
 * SetDescrizione write back to the PctAllegati row identified by IdRigaDb.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Utilities;
using System.Data.OleDb;

namespace PCTLib
{
	public class AllegatoBusta
	{
		public long IdRigaDb;
		public FileInfo file;
		public FileInfo fileFirmato;
		public TipologiaAllegato Tipologia;
		public string contentID;
		public bool DaFirmare;
		public TipoFileAllegato TipoFile;
		public bool Conformità;
		public string ImprontaSha256;
		public string ImprontaMD5;
		public bool Alterato; //potrebbe essere stato modificato su disco...
		public List<SoggettoNotificato> SoggettiNotificati;
		public string Descrizione;
		public string IdRefXml;

		/// <summary>
		/// Both fingerprints are read from the file here, so the file must exist; a later
		/// HasBeenAltered compares against these values.
		/// </summary>
		public AllegatoBusta(FileInfo file, TipologiaAllegato tipo, TipoFileAllegato TipologiaFile = TipoFileAllegato.NonSpecificato, bool AddToConformità = false, bool DaFirmare = false, List<SoggettoNotificato> SoggettiNotificati = null, string IdRefXml = "")
		{
			this.IdRigaDb = 0;
			this.file = file;
			this.fileFirmato = null;
			this.Tipologia = tipo;
			this.DaFirmare = DaFirmare;
			this.TipoFile = TipologiaFile;
			this.Conformità = AddToConformità;
			this.ImprontaMD5 = Utilita.GetHashFile_MD5(file.FullName);
			this.ImprontaSha256 = Utilita.GetHashFile_Sha256(file.FullName);
			this.Alterato = false;

			this.SoggettiNotificati = SoggettiNotificati;
			this.IdRefXml = IdRefXml;
		}
		/// <summary>
		/// Chains to the first constructor, so SoggettiNotificati stays null and IdRefXml empty;
		/// only contentID is added on top.
		/// </summary>
		public AllegatoBusta(FileInfo file, TipologiaAllegato tipo, TipoFileAllegato TipologiaFile, bool AddToConformità, bool DaFirmare, string contentID)
			: this(file, tipo, TipologiaFile, AddToConformità, DaFirmare)
		{
			this.contentID = contentID;
		}
		/// <summary>
		/// The first row supplies every attachment column; each row, the first included, whose
		/// RegistroPec is not DBNull adds one SoggettoNotificato tied to IdRigaDb.
		/// </summary>
		public AllegatoBusta(List<DataRow> RigheDb, string PathCartellaAllegati)
		{
			this.IdRigaDb = Convert.ToInt32(RigheDb[0]["ID"]);
			this.Tipologia = (TipologiaAllegato)Convert.ToInt16(RigheDb[0]["Tipologia"]);
			this.DaFirmare = Convert.ToBoolean(RigheDb[0]["DaFirmare"]);
			this.file = new FileInfo(Path.Combine(PathCartellaAllegati, RigheDb[0]["NomeFile"].ToString()));
			this.Conformità = Convert.ToBoolean(RigheDb[0]["AddToConformità"]);
			this.contentID = "";
			// A DBNull TipoFile becomes value 0 of TipoFileAllegato.
			this.TipoFile = (TipoFileAllegato)(RigheDb[0]["TipoFile"] != DBNull.Value ? Convert.ToInt16(RigheDb[0]["TipoFile"]) : 0);
			this.fileFirmato = null;
			this.ImprontaMD5 = RigheDb[0]["ImprontaMD5"].ToString();
			this.ImprontaSha256 = RigheDb[0]["ImprontaSha256"].ToString();

			if (Tipologia == TipologiaAllegato.AttestazioneConformità || Tipologia == TipologiaAllegato.DatiAtto || Tipologia == TipologiaAllegato.IndiceBustaXml)
			{
				Alterato = false;   //queste tipologie non hanno le impronte.
			}
			else
			{
				// A missing file counts as altered; otherwise the stored SHA-256 is compared with
				// a fresh one. This must run before the fingerprints are filled in below, or a
				// newly computed hash would be compared with itself.
				Alterato = !file.Exists || HasBeenAltered();
			}

			this.SoggettiNotificati = new List<SoggettoNotificato>(RigheDb.Count);
			foreach (DataRow Riga in RigheDb.Where(Riga => Riga["RegistroPec"] != DBNull.Value))
			{
				this.SoggettiNotificati.Add(new SoggettoNotificato(Riga, IdRigaDb));
			}

			if (file.Exists)
				CalcolaImprontaAllegato();  //nel database non era stato salvato.

			this.Descrizione = RigheDb[0]["Descrizione"].ToString();
			this.IdRefXml = RigheDb[0]["IdRefXml"].ToString();
		}

		/// <summary>
		/// Returns false when no SHA-256 was stored, so an attachment without a saved fingerprint
		/// is never reported as altered; the MD5 is not checked here.
		/// </summary>
		private bool HasBeenAltered()
		{
			if (string.IsNullOrEmpty(this.ImprontaSha256))
			{
				return false; //se non avevo ancora calcolato l'impronta, me la segno ora... con il primo utilizzo successivo. 
			}

			string shaNow = Utilita.GetHashFile_Sha256(this.file.FullName);

			if (this.ImprontaSha256 != shaNow)
			{
				return true;
			}

			return false;
		}

		public bool FileAllegatoEsistente()
		{
			if (file == null)
				return false;
			if (!File.Exists(file.FullName))
				return false;

			return true;
		}

		/// <summary>
		/// Returns without work when the file is missing, for AttestazioneConformità, or when both
		/// fingerprints already exist; only when one of them is empty are both recomputed and saved
		/// to the PctAllegati row whose ID is IdRigaDb.
		/// </summary>
		public void CalcolaImprontaAllegato()
		{
			if (!File.Exists(file.FullName))
				return;

			if (Tipologia == TipologiaAllegato.AttestazioneConformità)
				return;

			if (!String.IsNullOrEmpty(ImprontaMD5) && !String.IsNullOrEmpty(ImprontaSha256))
				return; //per qualsiasi allegato (anche.p7m, anche eml) dove avevo già le impronte, non devo rileggere le Impronte, dato che DataOra potrebbe essere cambiato...

			string sql = "UPDATE PctAllegati SET ImprontaMD5 = @ImprontaMD5, ImprontaSha256 = @ImprontaSha256 WHERE ID = @ID ";

			this.ImprontaMD5 = Utilita.GetHashFile_MD5(file.FullName);
			this.ImprontaSha256 = Utilita.GetHashFile_Sha256(file.FullName);

			// OleDb binds parameters by position, so this order must follow the placeholders in
			// sql; the names do not select them.
			List<OleDbParameter> parList = new List<OleDbParameter>();
			parList.Add(new OleDbParameter("ImprontaMD5", this.ImprontaMD5));
			parList.Add(new OleDbParameter("ImprontaSha256", this.ImprontaSha256));
			parList.Add(new OleDbParameter("ID", this.IdRigaDb));
			DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, parList);
		}

		/// <summary>
		/// The in-memory Descrizione changes only after the update reports success; on failure it
		/// keeps its old value and false is returned.
		/// </summary>
		public bool SetDescrizione(string Descrizione)
		{
			string sql = "UPDATE PctAllegati SET Descrizione = @Descrizione WHERE ID = @ID ";

			List<OleDbParameter> parList = new List<OleDbParameter>();
			parList.Add(new OleDbParameter("Descrizione", Descrizione));
			parList.Add(new OleDbParameter("ID", this.IdRigaDb));
			bool Success = DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, sql, parList);

			if (Success)
			{
				this.Descrizione = Descrizione;
			}

			return Success;
		}
	}
}
