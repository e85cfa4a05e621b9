using System.Windows.Forms;

namespace CommonLibrary
{
}
