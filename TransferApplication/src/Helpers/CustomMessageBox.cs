/*
 * Declares an empty class with no members or behavior.
 */
using System.Windows.Forms;

namespace TransferApplication.Helpers
{
    class CustomMessageBox
    {
    }
}
