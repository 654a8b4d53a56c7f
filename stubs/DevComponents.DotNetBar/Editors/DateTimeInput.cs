// Stand-in for DevComponents DotNetBar: DevComponents.Editors.DateTimeAdv, whose only use is a
// `using` directive; DateTimeInput is its date picker (a System.Windows.Forms.DateTimePicker).
namespace DevComponents.Editors.DateTimeAdv
{
    public class DateTimeInput : System.Windows.Forms.DateTimePicker
    {
    }
}
