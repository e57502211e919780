/*
 * Runs code on a new STA thread with a WinForms timer that ticks every 150 ms while that thread
 * pumps messages, which means inside any modal dialog the code shows. Each tick hands at most one
 * newly visible form to answer, so nested dialogs are answered one after another. Exceptions from
 * code are rethrown wrapped in a plain Exception. A thread still running at the timeout raises
 * TimeoutException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace PDFSnS.Tests
{
    /// <summary>
    /// Runs code that opens modal dialogs on a UI thread of its own and answers each dialog
    /// as it appears, the way a person at the screen would.
    /// </summary>
    public static class ModalDialogs
    {
        public static T Answer<T>(Func<T> code, Action<Form> answer, int timeoutSeconds = 60)
        {
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
            {
                var seen = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) =>
                {
                    // Copied first because answering can open or close forms while the list is
                    // walked.
                    foreach (Form form in new List<Form>(EnumerateOpenForms()))
                    {
                        if (form.Visible && seen.Add(form))
                        {
                            answer(form);
                            return;
                        }
                    }
                };
                timer.Start();
                try { result = code(); }
                catch (Exception ex) { error = ex; }
                finally { timer.Stop(); timer.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(timeoutSeconds)))
                throw new TimeoutException("a dialog was left open");
            // Tests depend on this exact Exception type in Assert.Throws.
            if (error != null)
                throw new Exception("the code under test threw", error);
            return result;
        }

        public static void Answer(Action code, Action<Form> answer, int timeoutSeconds = 60)
        {
            Answer<object>(() => { code(); return null; }, answer, timeoutSeconds);
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }
    }
}
