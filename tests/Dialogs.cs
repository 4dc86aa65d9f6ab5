using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Dialogs
    {
        /// <summary>
        /// A message box waits under Mono as on Windows: while the returned timer runs, each one
        /// that this thread shows is answered with its default button (OK, Yes), as a user would.
        /// </summary>
        public static Timer AnswerMessageBoxes()
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form.AcceptButton != null);
                if (box != null) box.AcceptButton.PerformClick();
            };
            timer.Start();
            return timer;
        }
    }
}
