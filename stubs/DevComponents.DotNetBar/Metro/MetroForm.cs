// Stand-in for DevComponents DotNetBar: MetroForm, the base of the program's plain dialog forms
// (a System.Windows.Forms.Form).
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Metro
{
    public class MetroForm : Form
    {
    }
}
