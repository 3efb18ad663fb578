/*
 * A progress bar set to indeterminate, showing activity without a measured amount.
 */
using System.Windows.Controls;

namespace ZendaLio.Framework.Controls
{
    public class Loady : ProgressBar
    {
        public Loady()
        {
            IsIndeterminate = true;
        }
    }
}
