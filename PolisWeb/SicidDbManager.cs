/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using SicidTypes;
using System.Windows.Forms;

namespace PolisWeb
{
    class SicidDbManager
    {
        public SicidDbManager()
        {
        }
    }
}
