/*
 * Holds only an empty public constructor, so an instance carries no state or behavior.
 */
using System.Windows.Forms;
using System.Drawing.Design;

namespace CommonLibrary
{
    public class DataGridViewHelper
    {
        public DataGridViewHelper()
        {
        }
    }
}
