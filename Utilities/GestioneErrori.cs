/*
 * Writes error and warning text files into the error-log folder, and installs process-wide
 * handlers that log unhandled exceptions and show an error dialog. Both writers follow the same
 * path: make sure the folder exists, prune old logs with the same prefix, read a calling method
 * from the current stack, then append a header and body to a file named by prefix and time to the
 * second. The exception handlers pass through WriteLogError and then MostraFormInviaErrore.
 * CatchAllUnhandledException must be called at startup for them to take effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Utilities
{
	public static class GestioneErrori
	{
		#region WriteLog

		/// <summary>
		/// NoInlining keeps this overload as its own stack frame, which the index depends on: seen
		/// from the int overload, frame 1 is this method, 2 is its caller and 3 is the caller's
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string WriteLogError(VarUtilities.LogType TipoLog, Exception exc, bool LoggaIlMetodoCheHaChiamatoIlChiamante = false)
		{
			return WriteLogError(TipoLog, exc, LoggaIlMetodoCheHaChiamatoIlChiamante ? 3 : 2);
		}

		/// <summary>
		/// Returns the path of the written file, or an empty string if building or writing the log
		/// throws. Folder creation and pruning run before any try, so failures there reach the
		/// caller. IndexStackFrame counts from this method's own frame, which is 0.
		/// </summary>
		public static string WriteLogError(VarUtilities.LogType TipoLog, Exception exc, int IndexStackFrame)
		{
			CreaCartellaLogsSeNonEsiste();

			//elimino i file di log più vecchi di 10
			String strPrefixLog = VarUtilities.GetLogPrefix(TipoLog);
			DeleteOldLogs(strPrefixLog);

			//prendo il metodo chiamante
			String strMetodoLogger = "";

			try
			{
				StackTrace st = new StackTrace(true);
				// Example: with only 3 frames and an index of 3, frame 1 is used instead.
				int indexSF = st.FrameCount > IndexStackFrame ? IndexStackFrame : 1;  //Quando il log è fatto nei costruttori di form, il chianate che mi serve è al livello superiore
				StackFrame sf = st.GetFrame(indexSF);

				MethodBase MetodoChePrimaStavaLogando = sf.GetMethod();
				// A null ReflectedType or any other error lands in the catch and leaves the name
				// empty, so the header below is skipped. The row is 0 when no symbol file is
				// available.
				strMetodoLogger = MetodoChePrimaStavaLogando.ReflectedType.Name + "." + MetodoChePrimaStavaLogando.Name + " - Row: " + sf.GetFileLineNumber();
			}
			catch
			{
				//non riuscivo a prendere il metodo chiamante
			}

			try
			{
				// The name has one-second resolution and the writer appends, so two logs
				// of the same type in the same second end up in the same file.
				String fileName = strPrefixLog + "_" +
					String.Format("{0:yyyy.MM.dd_HH.mm.ss}", DateTime.Now) + ".txt";

				String strPathFile = Path.Combine(VariabiliGlobali.strPathErrorLogs, fileName);

				using (StreamWriter outfile = new StreamWriter(strPathFile, true))
				{
					if (!String.IsNullOrEmpty(strMetodoLogger))
					{
						outfile.WriteLine("Metodo chiamante: '" + strMetodoLogger + "'");
						outfile.WriteLine();
						outfile.WriteLine("----------------------");
						outfile.WriteLine();
					}

					outfile.WriteLine("Exception Message:");
					outfile.WriteLine();
					outfile.WriteLine(exc.GetType().FullName + ": " + exc.Message);
					outfile.WriteLine();
					outfile.WriteLine("----------------------");
					outfile.WriteLine();
					outfile.WriteLine("Inner Exception:");
					outfile.WriteLine();
					// A null inner exception prints just an empty line.
					outfile.WriteLine(exc.InnerException);
					outfile.WriteLine();
					outfile.WriteLine("----------------------");
					outfile.WriteLine();
					outfile.WriteLine("Stack trace:");
					outfile.WriteLine();
					outfile.WriteLine(exc.StackTrace);

					return strPathFile;
				}//using

			}
			catch (Exception)
			{
			}

			return "";
		}

		/// <summary>
		/// Writes Messaggio under a Warning heading. Frames count from this method, so frame 1 is
		/// the direct caller and frame 2 is its caller. The write is not inside a try, so an I/O
		/// error propagates to the caller instead of producing an empty result.
		/// </summary>
		public static string WriteMessageToLog(VarUtilities.LogType TipoLog, String Messaggio, bool LoggaIlMetodoCheHaChiamatoIlChiamante = false)
		{
			CreaCartellaLogsSeNonEsiste();

			//elimino i file di log più vecchi di 10
			String strPrefixLog = VarUtilities.GetLogPrefix(TipoLog);
			DeleteOldLogs(strPrefixLog);

			//prendo il metodo chiamante
			String strMetodoLogger = "";

			try
			{
				StackTrace st = new StackTrace(true);
				int IndexStackFrameDaLoggare = LoggaIlMetodoCheHaChiamatoIlChiamante ? 2 : 1;  //Quando il log è fatto nei costruttori di form, il chianate che mi serve è al livello superiore
				int indexSF = st.FrameCount > IndexStackFrameDaLoggare ? IndexStackFrameDaLoggare : 1;  
				StackFrame sf = st.GetFrame(indexSF);

				MethodBase MetodoChePrimaStavaLogando = sf.GetMethod();
				strMetodoLogger = MetodoChePrimaStavaLogando.ReflectedType.Name + "." + MetodoChePrimaStavaLogando.Name + " - Row: " + sf.GetFileLineNumber();
			}
			catch
			{
				//non riuscivo a prendere il metodo chiamante
			}

			String fileName = strPrefixLog + "_" +
				String.Format("{0:yyyy.MM.dd_HH.mm.ss}", DateTime.Now) + ".txt";

			String strPathFile = Path.Combine(VariabiliGlobali.strPathErrorLogs, fileName);

			using (StreamWriter outfile = new StreamWriter(strPathFile, true))
			{
				if (!String.IsNullOrEmpty(strMetodoLogger))
				{
					outfile.WriteLine("Metodo chiamante: '" + strMetodoLogger + "'");
					outfile.WriteLine();
					outfile.WriteLine("----------------------");
					outfile.WriteLine();
				}

				outfile.WriteLine("Warning:");
				outfile.WriteLine();
				outfile.WriteLine(Messaggio);
				outfile.WriteLine();
				outfile.WriteLine("----------------------");
				outfile.WriteLine();

				return strPathFile;
			}//using

		}

		private static void CreaCartellaLogsSeNonEsiste()
		{
			if (!String.IsNullOrWhiteSpace(VariabiliGlobali.strPathErrorLogs))
				if (!Directory.Exists(VariabiliGlobali.strPathErrorLogs))
					Directory.CreateDirectory(VariabiliGlobali.strPathErrorLogs);
		}

		private static void DeleteOldLogs(String PrefissoLog)
		{
			//elimino i file di log più vecchi di 10
			DirectoryInfo dirInfo = new DirectoryInfo(VariabiliGlobali.strPathErrorLogs);
			FileInfo[] files = dirInfo.GetFiles(PrefissoLog + "*", SearchOption.TopDirectoryOnly);
			// Pruning starts only at 20 matching files. After sorting newest first, the loop
			// deletes index 11 and above and keeps the 11 newest. With 20 files, 9 are deleted;
			// with 19, none are.
			if (files.Length >= 20)
			{
				//sorto per data di creazione
				Array.Sort<FileInfo>(files, new DateCompareFileInfo());

				for (int i = files.Length - 1; i > 10; i--)
				{
					Utilita.DeleteFile(files[i].FullName, false, false, VarUtilities.LogType.Generico);
				}
			}
		}

		/// <summary>
		/// Orders by LastWriteTime, newest first: when fi1 is older the comparer returns 1, so
		/// newer files sort to the front.
		/// </summary>
		private class DateCompareFileInfo : IComparer<FileInfo>
		{
			public int Compare(FileInfo fi1, FileInfo fi2)
			{
				int retValue;

				if (fi1.LastWriteTime == fi2.LastWriteTime)
					retValue = 0;
				else if (fi1.LastWriteTime < fi2.LastWriteTime)
					retValue = 1;
				else
					retValue = -1;

				return retValue;
			}
		}

		#endregion

		#region Catch all unhandled exception
		/// <summary>
		/// Chiamare CatchAllUnhandledException() in Program.cs per catturare tutte le eccezioni non gestite
		/// </summary>
		public static void CatchAllUnhandledException()
		{
			Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);
			// CatchException sends UI-thread exceptions to ThreadException instead of ending the
			// program. WinForms requires this mode to be set before any window is created.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			// Exceptions on other threads reach this event; the runtime still terminates the
			// process after the handler runs.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
		}

		private static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
		{
			HandleAllUnhandledException(e.Exception);
		}

		private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
		{
			Exception ex = (e.ExceptionObject is Exception) ? e.ExceptionObject as Exception : e.ExceptionObject as RuntimeWrappedException;

			HandleAllUnhandledException(ex);
		}

		private static void HandleAllUnhandledException(Exception e)
		{
			// Passing true selects frame 3, the method that called this one, so the log names the
			// event handler rather than HandleAllUnhandledException.
			GestioneErrori.WriteLogError(VarUtilities.LogType.Unhandled_Exception, e, true);

			MostraFormInviaErrore(e);
		}

		public static void MostraFormInviaErrore(Exception e)
		{
			string msg = "Dettaglio errore: " + e.Message + "\n\nSi consiglia di contattare l'assistenza.";

			FormInviaErrore frm = new FormInviaErrore(e, msg, "");

			// The dialog is modal and appears only when the form reports EccezioneDaIgnorare as
			// false.
			if (!frm.EccezioneDaIgnorare)
				frm.ShowDialog();
		}
		#endregion
	}
}
