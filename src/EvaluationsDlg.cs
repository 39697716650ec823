/*
 * Shows a fixed evaluation dialog filled from the Product in pd. Its buttons close the dialog,
 * exit the whole application, open the product's buy address, or open an ActivateSoftware dialog
 * that gets the same Product and Lisense.
 */
using System;
using System.Windows.Forms;

namespace ObriDex
{
    public partial class EvaluationsDlg : Form
    {
        

        #region Properties

        Lisense _lc;

        public Lisense lc
        {
            get { return _lc; }
            set { _lc = value; }
        }



        Product _pd;

        public Product pd
        {
            get { return _pd; }
            set { _pd = value; }
        }

        #endregion


        public EvaluationsDlg()
        {
            InitializeComponent();            
           
        }

        private void btnBuyOnline_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not only this dialog.
            Application.Exit();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOkOnline_Click(object sender, EventArgs e)
        {
            // An empty pd_buyurl means nothing is opened.
            if (pd.pd_buyurl != "")
            {
                System.Diagnostics.Process.Start(pd.pd_buyurl);
            }
        }

        private void EvaluationDlg_Load(object sender, EventArgs e)
        {
            // pd must be set before the form is shown, or reading pd_title throws; a title of Foo
            // gives lblEvaluation the text FooEvaluation followed by its earlier text.
            lblcomp.Text += pd.pd_title;

            lblEvaluation.Text = pd.pd_title + "Evaluation" + lblEvaluation.Text;

        }

        private void lblnumbered_Click(object sender, EventArgs e)
        {
        }

        private void lblitemcode_Click(object sender, EventArgs e)
        {

        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // Passes this dialog's own pd and lc objects and blocks until the activation dialog
            // closes.
            ActivateSoftware activateSoftware = new ActivateSoftware();
            activateSoftware.StartPosition = FormStartPosition.CenterParent;
            activateSoftware.pd = this.pd;
            activateSoftware.lc = this.lc;
            activateSoftware.FormClosed += delegate
            {
            };
            activateSoftware.ShowDialog();
        }
    }
}
