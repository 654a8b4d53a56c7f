// Stands in for GoogleCalendar.CalendarSync of the Google Calendar synchronisation library (the
// sign-in service is not rebuilt): no Google account is linked, so a deadline is never queued.
namespace GoogleCalendar
{
    public class CalendarSync
    {
        private readonly string _pathDatabase;

        public CalendarSync(string PathDatabase)
        {
            _pathDatabase = PathDatabase;
        }

        /// <summary>
        /// Would queue the deadline for the linked Google calendar; with no account linked there is
        /// nothing to synchronise.
        /// </summary>
        public void RegistraSuGoogleSyncScadenze(long IdScadenza)
        {
        }
    }
}
