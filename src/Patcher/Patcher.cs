/*
 * Shows an otherwise empty window titled Patcher.
 */
using System.Windows.Forms;

namespace Patcher
{
    class Patcher : Form
    {
        public Patcher()
        {
            // Tests find this window by its exact title.
            this.Text = "Patcher";
        }
    }
}
