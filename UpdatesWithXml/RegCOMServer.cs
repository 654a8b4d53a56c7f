/*
 * Registers or unregisters a COM server DLL in-process by loading it and calling the DLL's own
 * registration export, and also checks whether a DLL can be loaded at all. RegisterServer resolves
 * DllRegisterServer or DllUnregisterServer by name, invokes it, maps the outcome to a boolean and
 * then releases the module.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;

namespace UpdatesWithXml
{
    public class RegCOMServer
    {
        private const System.Int16 ERROR_SUCCESS = 0;

        [DllImport("kernel32", EntryPoint = "FreeLibrary")]
        static extern int FreeLibrary(IntPtr hLibModule);

        [DllImport("kernel32", EntryPoint = "LoadLibrary")]
        static extern IntPtr LoadLibrary(string lpLibFileName);

        [DllImport("kernel32", EntryPoint = "GetProcAddress")]
        static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("user32", EntryPoint = "CallWindowProc")]
        static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Both parameters are passed by ref but only read. Returns false when the library cannot
        /// be loaded, the export is absent, the call reports failure, or an exception is thrown.
        /// </summary>
        public static bool RegisterServer(ref string DllServerPath, ref bool bRegister)
        {
            IntPtr hDll = default;
            bool hrRet;
            try
            {
                hDll = LoadLibrary(DllServerPath);
                if (hDll == IntPtr.Zero)
                    return false;

                IntPtr hProc;
                if (bRegister)
                {
                    hProc = GetProcAddress(hDll, "DllRegisterServer");
                }
                else
                {
                    hProc = GetProcAddress(hDll, "DllUnregisterServer");
                }

                if (hProc == IntPtr.Zero)
                    return false;

                // The export is invoked through CallWindowProc with zeroed arguments, and only a
                // result of 0 (S_OK) counts as success, so any other HRESULT, including S_FALSE,
                // yields false.
                if (CallWindowProc(hProc, IntPtr.Zero, Convert.ToUInt32(0), UIntPtr.Zero, IntPtr.Zero) == 0)
                    hrRet = true;
                else
                    hrRet = false;

                return hrRet;
            }
            catch (Exception ex)
            {
                hrRet = false;
                return hrRet;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the module is released
                // after the export has run.
                FreeLibrary(hDll);
            }
        }

        /// <summary>
        /// Returns true whenever LoadLibrary can load the named module.
        /// </summary>
        public static bool IsDllRegistered(string DllName)
        {
            IntPtr r = LoadLibrary(DllName);
            // Non-zero handles are released at once; the load is a probe only.
            if (r != IntPtr.Zero)
                FreeLibrary(r);
            return (r != IntPtr.Zero);
        }
    }
}
