/*
 * Starts the main form with the Ui helper and checks that an unlicensed start shows the DEMO title
 * and state, with the evaluation dialog owned by the visible main window, and that the Exit button
 * ends its message loop.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ObriDex;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsUnlicensedWithTheEvaluationDialogOverTheMainWindow()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = new ObriDex.ObriDex();
            bool overTheMainWindow = false;
            // Ui runs Answer inside the open dialog through BeginInvoke, so owner and visibility
            // are read while the dialog is shown.
            ui.Answer = dialog => overTheMainWindow = dialog.Owner == form && form.Visible;
            form.Show();
            // Ui's timer records the first modal dialog; Pump throws after 60 seconds if none
            // appears.
            ui.Pump(() => ui.Dialogs.Any());
            Assert.Contains("[DEMO]", form.Text);
            Assert.Equal("DEMO", Ui.Get<string>(form, "SoftwareAs"));
            Assert.IsType<EvaluationsDlg>(ui.Dialogs.Single());
            Assert.True(overTheMainWindow);
        }
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        // Exit ends the message loop of its thread, so the window runs on a thread of its own; Exit
        // is clicked once the evaluation dialog is closed.
        Thread thread = new Thread(delegate ()
        {
            using (Ui ui = new Ui())
            using (System.Windows.Forms.Timer click = new System.Windows.Forms.Timer { Interval = 100 })
            {
                ObriDex.ObriDex form = new ObriDex.ObriDex();
                click.Tick += delegate
                {
                    // Clicks only after the dialog was recorded and no modal form remains open.
                    if (ui.Dialogs.Any() && !Application.OpenForms.Cast<Form>().Any(f => f.Modal))
                    {
                        click.Stop();
                        Ui.Get<ToolStripButton>(form, "ExitBut").PerformClick();
                    }
                };
                click.Start();
                Application.Run(form);
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // The thread ending within 60 seconds shows Application.Run returned.
        Assert.True(thread.Join(60000));
    }
}
