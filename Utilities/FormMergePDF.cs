/*
 * Lets the user collect PDF files in a list, put them in order and merge them into one new file.
 * Each row is a PdfDaUnire that pairs a FileInfo with OrdinePdf, a 1-based position that decides
 * the merge order. Adding gives a file the next number. Moving a row swaps its number with its
 * neighbour's and re-sorts the list. Removing rows renumbers the rest from 1. The merge button
 * reads the rows sorted by OrdinePdf, so the numbers matter more than the on-screen order.
 */
using BrightIdeasSoftware;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
	/// <summary>
	/// Description of FormMergePDF.
	/// </summary>
	public partial class FormMergePDF : Form
	{
		public FormMergePDF()
		{
			InitializeComponent();

			// Both columns have AspectName "FilePdf", so each converter receives the row's
			// FileInfo and shows its size or its name.
			ColDimensioneFile.AspectToStringConverter = new AspectToStringConverterDelegate(FormattaDimensioneInBytes);
			ColNomeFile.AspectToStringConverter = new AspectToStringConverterDelegate(GetNomeFile);

			// Puts the merge button's trimmed caption in place of the placeholder in the hint, so
			// the hint always names the real button.
			LblSuggerimento.Text = LblSuggerimento.Text.ReplaceIgnoreCase("@BtnUnisci", BtnUnisciPdf.Text.Trim());

			this.AllowDrop = true;
		}

		private void BtnChiudi_Click(object sender, EventArgs e)
		{
			Close();
		}
		void BtnUnisciPdf_Click(object sender, EventArgs e)
		{

			// A merge needs at least two rows; with fewer the user is warned and nothing else
			// happens.
			if (OlvPdf.Items.Count < 2)
			{
				MessageBox.Show("Inserire almeno due file pdf da unire!", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			SaveFileDialog Salvataggio = new SaveFileDialog();
			Salvataggio.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
			Salvataggio.AddExtension = true;
			Salvataggio.Filter = "File PDF (*.pdf)|*.pdf";
			Salvataggio.DefaultExt = "pdf";
			Salvataggio.Title = "Scegliere dove salvare il file pdf unito";
			Salvataggio.ShowDialog();
			// A cancelled dialog leaves FileName empty, so nothing is merged.
			if (!string.IsNullOrWhiteSpace(Salvataggio.FileName))
			{
				this.Cursor = Cursors.WaitCursor;
				// Files are passed in OrdinePdf order. MergePDFs returns a bool that picks the
				// message below.
				var FilePdfUnione = Utilita.MergePDFs(Salvataggio.FileName, OlvPdf.Objects.Cast<PdfDaUnire>().OrderBy(pdf => pdf.OrdinePdf).Select(pdf => pdf.FilePdf).ToList());
				this.Cursor = Cursors.Default;
				if (FilePdfUnione)
				{
					MessageBox.Show("Unione di pdf completata!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show("Unione di pdf fallita!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
		void BtnAggiungiFile_Click(object sender, EventArgs e)
		{
			// permessi solo file specifici
			List<OpenFileDialogFast.TipoFile> ListaFileSelezionabili = new List<OpenFileDialogFast.TipoFile>() { OpenFileDialogFast.TipoFile.Pdf };

			// scelta di un solo file
			bool SingoloFile = true;

			// titolo della finestra di scelta file
			string TitoloFinestra = "Selezionare i file PDF da unire";

			// stringa iniziale che viene inserita di base nel filename
			string StringaIniziale = "";

			var OpenDialogFileScegli = OpenFileDialogFast.Create(ListaFileSelezionabili, SingoloFile, TitoloFinestra, StringaIniziale, 0, "");

			OpenDialogFileScegli.ShowDialog();
			// The chosen files become FileInfo objects and are added after the existing rows.
			var DaAggiungere = Utilita.GetFileInfos(OpenDialogFileScegli);
			AggiungiFilesInGriglia(DaAggiungere);
		}
		void BtnRimuoviFile_Click(object sender, EventArgs e)
		{
			OlvPdf.RemoveObjects(OlvPdf.SelectedObjects);
			// The rows left are renumbered 1, 2, ... in their merge order, which the list may not show.
			int Ordine = 1;
			foreach (PdfDaUnire Pdf in OlvPdf.Objects.Cast<PdfDaUnire>().OrderBy(pdf => pdf.OrdinePdf))
				Pdf.OrdinePdf = Ordine++;
			OlvPdf.BuildList(true);
		}
		void BtnSpostaSu_Click(object sender, EventArgs e)
		{
			if (OlvPdf.SelectedObjects.Count == 1)
			{
				int Indice = OlvPdf.SelectedIndex;
				// The top row cannot move up.
				if (Indice > 0)
				{
					PdfDaUnire DaSpostareInSu = OlvPdf.GetItem(Indice - 1).RowObject as PdfDaUnire;
					PdfDaUnire DaSpostareInGiu = OlvPdf.GetItem(Indice).RowObject as PdfDaUnire;
					// The selected row is passed as the one that moves up. For example, orders 3
					// and 2 become 2 and 3.
					ModificaOrdinamento(DaSpostareInGiu, DaSpostareInSu);
				}
			}
		}
		void BtnSpostaGiu_Click(object sender, EventArgs e)
		{
			if (OlvPdf.SelectedObjects.Count == 1)
			{
				int Indice = OlvPdf.SelectedIndex;
				// The last row cannot move down.
				if (Indice < OlvPdf.Items.Count - 1)
				{
					PdfDaUnire DaSpostareInSu = OlvPdf.GetItem(Indice + 1).RowObject as PdfDaUnire;
					PdfDaUnire DaSpostareInGiu = OlvPdf.GetItem(Indice).RowObject as PdfDaUnire;
					// The row below is passed as the one that moves up, and the selected row gets
					// the higher number.
					ModificaOrdinamento(DaSpostareInSu, DaSpostareInGiu);
				}
			}
		}
		/// <summary>
		/// Adds 1 to one row's order and subtracts 1 from the other's. This is a swap only if the
		/// two orders are consecutive, which adding and renumbering keep. Sorting by the order
		/// column then brings the display back in line with the numbers.
		/// </summary>
		private void ModificaOrdinamento(PdfDaUnire DaSpostareInSu, PdfDaUnire DaSpostareInGiu)
		{
			DaSpostareInGiu.OrdinePdf += 1;
			DaSpostareInSu.OrdinePdf -= 1;
			OlvPdf.RefreshObject(DaSpostareInGiu);
			OlvPdf.RefreshObject(DaSpostareInSu);
			OlvPdf.Sort(ColOrdinePdf, SortOrder.Ascending);
		}
		void AggiungiFilesInGriglia(List<System.IO.FileInfo> DaAggiungere)
		{
			if (DaAggiungere.Count > 0)
			{
				foreach (var fileaggiunto in DaAggiungere)
				{
					// The new row is numbered after the current row count, so with 3 rows the new
					// file gets 4.
					PdfDaUnire PdfDaAggiungere = new PdfDaUnire(fileaggiunto, OlvPdf.Items.Count + 1);
					OlvPdf.AddObject(PdfDaAggiungere);
				}
			}
		}
		public class PdfDaUnire
		{
			public System.IO.FileInfo FilePdf;
			public int OrdinePdf;

			public PdfDaUnire(System.IO.FileInfo FilePdf, int OrdinePdf)
			{
				this.FilePdf = FilePdf;
				this.OrdinePdf = OrdinePdf;
			}
		}
		string FormattaDimensioneInBytes(object CellValue)
		{
			if (CellValue != null)
			{
				return Utilita.FormattaDimensioneFile((CellValue as System.IO.FileInfo).Length);
			}
			return "";
		}
		string GetNomeFile(object CellValue)
		{
			if (CellValue != null)
			{
				return (CellValue as System.IO.FileInfo).Name;
			}
			return "";
		}
		void OlvPdf_SelectionChanged(object sender, EventArgs e)
		{
			// Moving needs exactly one selected row; removing works with any number of selected
			// rows.
			BtnSpostaGiu.Enabled = OlvPdf.SelectedObjects.Count == 1;
			BtnSpostaSu.Enabled = BtnSpostaGiu.Enabled;
			BtnRimuoviFile.Enabled = OlvPdf.SelectedObjects.Count > 0;
		}
		void OlvPdf_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete) BtnRimuoviFile.PerformClick();
		}
		void OlvPdf_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-clicking a single selected row opens that PDF through Utilita.ApriFile.
			if (OlvPdf.SelectedObjects.Count == 1)
			{
				Utilita.ApriFile((OlvPdf.SelectedObject as PdfDaUnire).FilePdf, true, true, VarUtilities.LogType.Generico, false);
			}
		}
		void OlvPdf_DragDrop(object sender, DragEventArgs e)
		{
		}
		void OlvPdf_DragEnter(object sender, DragEventArgs e)
		{
		}
		void FormMergePDF_Load(object sender, EventArgs e)
		{
			this.AllowDrop = true;
		}
	}
}
