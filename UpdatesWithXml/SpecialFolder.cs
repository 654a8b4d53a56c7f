/*
 * Returns the file-system path of a Windows special folder, chosen by a CSIDL value, by calling
 * the shell function SHGetSpecialFolderPath through P/Invoke. The result is an empty string when
 * the shell reports failure.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace UpdatesWithXml
{

    public class SpecialFolder
    {
        #region Api
        /// <summary>
        /// The Unicode entry point is used, so the path comes back without code page conversion.
        /// </summary>
        [DllImport("SHELL32.DLL", EntryPoint = "SHGetSpecialFolderPathW", 
            ExactSpelling = true, CharSet = CharSet.Unicode, 
            SetLastError = true)]
        private static extern Int32 SHGetSpecialFolderPath(
            IntPtr hWndOwner,
            StringBuilder lpszPath,
            Int32 nFolder,
            Boolean fCreate);

        #endregion

        #region costanti

        /// <summary>
        /// Values are the shell's CSIDL numbers and are passed unchanged as nFolder; the FLAG_
        /// members are bit flags rather than folders, and FLAG_MASK covers them.
        /// </summary>
        public enum CSIDL
        {
            ADMINTOOLS = 48,
            ALTSTARTUP = 29,
            APPDATA = 26,
            BITBUCKET = 10,
            CDBURN_AREA = 59,
            COMMON_ADMINTOOLS = 47,
            COMMON_ALTSTARTUP = 30,
            COMMON_APPDATA = 35,
            COMMON_DESKTOPDIRECTORY = 25,
            COMMON_DOCUMENTS = 46,
            COMMON_FAVORITES = 31,
            COMMON_MUSIC = 53,
            COMMON_OEM_LINKS = 58,
            COMMON_PICTURES = 54,
            COMMON_PROGRAMS = 23,
            COMMON_STARTMENU = 22,
            COMMON_STARTUP = 24,
            COMMON_TEMPLATES = 45,
            COMMON_VIDEO = 55,
            COMPUTERSNEARME = 61,
            CONNECTIONS = 49,
            CONTROLS = 3,
            COOKIES = 33,
            DESKTOP = 0,
            DESKTOPDIRECTORY = 16,
            DRIVES = 17,
            FAVORITES = 6,
            FLAG_CREATE = 0x8000,
            FLAG_DONT_VERIFY = 0x4000,
            FLAG_MASK = 0xFF00,
            FLAG_NO_ALIAS = 0x1000,
            FLAG_PER_USER_INIT = 0x0800,
            FONTS = 20,
            HISTORY = 34,
            INTERNET = 1,
            INTERNET_CACHE = 32,
            LOCAL_APPDATA = 28,
            MYDOCUMENTS = 12,
            MYMUSIC = 13,
            MYPICTURES = 39,
            MYVIDEO = 14,
            NETHOOD = 19,
            NETWORK = 18,
            PERSONAL = 5,
            PRINTERS = 4,
            PRINTHOOD = 27,
            PROFILE = 40,
            PROGRAM_FILES = 38,
            PROGRAM_FILES_COMMON = 43,
            PROGRAM_FILES_COMMONX86 = 44,
            PROGRAM_FILESX86 = 42,
            PROGRAMS = 2,
            RECENT = 8,
            RESOURCES = 56,
            RESOURCES_LOCALIZED = 57,
            SENDTO = 9,
            STARTMENU = 11,
            STARTUP = 7,
            SYSTEM = 37,
            SYSTEMX86 = 41,
            TEMPLATES = 21,
            WINDOWS = 36
        }

        #endregion

        #region metodi

        /// <summary>
        /// fCreate is false, so a missing folder is not created. A failed lookup returns an empty
        /// string.
        /// </summary>
        public string GetSpecialFolderLocation(CSIDL cID)
        {
            // The capacity of 500 exceeds MAX_PATH (260), which the API needs as the minimum
            // buffer size; the call fills the buffer.
            StringBuilder sPath = new StringBuilder(" ", 500);
            // A return of zero means the lookup failed; IntPtr.Zero means no owner window is
            // given.
            if (SHGetSpecialFolderPath(
                IntPtr.Zero,
                sPath,
                (int)cID, false) == 0)
                return string.Empty;
            return sPath.ToString();
        }

        #endregion
    }


}
