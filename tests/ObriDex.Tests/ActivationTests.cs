using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using ObriDex;
using Xunit;

public class ActivationTests
{
    [Fact]
    public void TheLicenceServerRefusesTheKeyAndTheCopyStaysDemo()
    {
        using (Ui ui = new Ui())
        {
            ObriDex.ObriDex form = new ObriDex.ObriDex();
            form.Show();
            ui.Pump(() => ui.Dialogs.Any());
            ui.Answer = dialog =>
            {
                Ui.Get<TextBox>(dialog, "txtKey").Text = "ABCD-1234";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Ui.Get<ToolStripMenuItem>(form, "EditMenu").DropDownItems[0].PerformClick();
            Assert.IsType<ActivateSoftware>(ui.Dialogs.Last());
            Assert.StartsWith("Activation refused", ui.Messages.Single());
            Assert.False((bool)Ui.Call(form, "IsLicenseActive"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Ui.Get<string>(form, "Svv7M8j8Ss")).GetValue("19488"));
            Assert.Contains("[DEMO]", form.Text);
        }
    }
}
