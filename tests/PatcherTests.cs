/*
 * Runs the Patcher entry point on background threads and checks which windows open. A second
 * launch should show an untitled form while the first window is open, and a fresh launch should
 * work again once it is closed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PatcherTests
    {
        private static readonly MethodInfo main = Assembly.Load("Patcher").EntryPoint;

        private static Thread Launch()
        {
            var thread = new Thread(() => main.Invoke(null, null));
            // Windows Forms needs a single-threaded apartment on the thread that runs its message
            // loop.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        private static Form WaitForForm(string text)
        {
            // Polls 100 times at 100 ms, about ten seconds, then fails with the title as the
            // message.
            for (int i = 0; i < 100; i++)
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == text);
                if (form != null)
                {
                    return form;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException(text);
        }

        private static void Close(Form form, Thread launch)
        {
            // Invoke runs Close on the form's own thread, since a control belongs to the thread
            // that created it.
            form.Invoke(new Action(form.Close));
            Assert.True(launch.Join(5000));
        }

        [Fact]
        public void SecondLaunchIsRefusedWhileTheFirstIsOpen()
        {
            Thread first = Launch();
            Form window = WaitForForm("Patcher");
            Thread second = Launch();
            Form box = WaitForForm("");
            Close(box, second);
            Close(window, first);
            Thread third = Launch();
            Close(WaitForForm("Patcher"), third);
        }
    }
}
