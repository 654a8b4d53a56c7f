/*
 * User control whose designer-built image lists are shared through Comuni.ListeDiImmagini.
 */
using System.Windows.Forms;

namespace PCTLib
{
    public partial class ContenitoreImageList : UserControl
    {
        public ContenitoreImageList()
        {
            InitializeComponent();
        }
    }
}
