/*
 * Builds a fixed-size dialog with a key box, an answer label and Activate and Cancel buttons.
 * Clicking Activate, or pressing Enter, passes the product title and the typed key to
 * LicenseService.Activate. The returned text goes into the label and is also shown in a message
 * box. Set pd before showing the dialog, or the title sent and the caption shown are empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LicenseServer;

namespace ObriDex
{
    /// <summary>
    /// Takes a licence key, sends it to the licence server and shows the server's answer.
    /// </summary>
    public class ActivateSoftware : Form
    {
        private readonly TextBox txtKey = new TextBox();
        private readonly Label lblAnswer = new Label();

        public Product pd { get; set; }

        public Lisense lc { get; set; }

        public ActivateSoftware()
        {
            Text = "Activate";
            ClientSize = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Label lblKey = new Label { Text = "Licence key", Location = new Point(16, 16), AutoSize = true };
            txtKey.SetBounds(16, 40, 388, 22);
            lblAnswer.SetBounds(16, 70, 388, 36);
            Button btnActivate = new Button { Text = "Activate", Location = new Point(224, 112) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(324, 112) };
            btnActivate.Click += btnActivate_Click;
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblKey, txtKey, lblAnswer, btnActivate, btnCancel });
            // Enter runs the activation and Escape closes the dialog without activating.
            AcceptButton = btnActivate;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Returns the server's answer, which is also shown in the dialog.
        /// </summary>
        public string Activate(string key)
        {
            // With no product set, the server gets an empty title. The label keeps the answer, so
            // Activate returns the same text the user sees.
            lblAnswer.Text = LicenseService.Activate(pd != null ? pd.pd_title : "", key);
            return lblAnswer.Text;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Activate(txtKey.Text), pd != null ? pd.pd_title : "");
        }
    }
}
