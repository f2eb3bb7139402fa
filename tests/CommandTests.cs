/*
 * Runs the import command on a fresh template project while a Windows Forms timer answers its file
 * dialog from the same thread. The timer is started before Execute, and the command blocks until
 * the dialog is answered. Its ticks run on the message loop that the open dialog pumps; each tick
 * looks for an editable combo box and an Open or Cancel button, types the name and clicks.
 * Choosing the sample export must import it. Cancelling must still report Succeeded and leave the
 * printed project unchanged.
 */
namespace TangentImport.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using RevitHost;
    using Xunit;

    /// <summary>
    /// The import command, its file dialog answered in-process as a person would.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void TheChosenFileIsImported()
        {
            Document doc = TgTemplate.Create("Level 1");

            Assert.Equal(Result.Succeeded, Execute(doc, Sample.Export));
            Sample.AssertImported(doc);
        }

        [Fact]
        public void CancelLeavesTheDocumentAsItWas()
        {
            Document doc = TgTemplate.Create("Level 1");
            string before = Sample.Print(doc);

            Assert.Equal(Result.Succeeded, Execute(doc, null));
            Assert.Equal(before, Sample.Print(doc));
        }

        /// <summary>
        /// Runs the command; when its dialog shows, types fileName and presses Open, or Cancel for null.
        /// </summary>
        private static Result Execute(Document doc, string fileName)
        {
            // Polls every 200 ms, so a dialog that is slow to show is simply found on a later
            // tick.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Every open form is searched, because the dialog is not known in advance. Only a
                // form holding both controls is answered.
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    // The first combo box with the DropDown (editable) style is taken as the file
                    // name field.
                    ComboBox name = Controls<ComboBox>(form).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button button = Controls<Button>(form).FirstOrDefault(b => b.Text == (fileName == null ? "Cancel" : "Open"));
                    if (name != null && button != null)
                    {
                        // Stopped before clicking, so that no later tick answers again.
                        timer.Stop();
                        name.Text = fileName ?? string.Empty;
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                string message = null;
                // The error message starts as null, and the element set is empty.
                return new TangentImportCommad().Execute(new ExternalCommandData(Sample.Ui(doc)), ref message, new ElementSet());
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Yields every descendant of type T, depth first, each parent ahead of its own children.
        /// </summary>
        private static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T inner in Controls<T>(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
