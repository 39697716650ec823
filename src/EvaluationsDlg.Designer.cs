namespace ObriDex
{
    partial class EvaluationsDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvaluationsDlg));
            this.lblcomp = new System.Windows.Forms.Label();
            this.lblEvaluation = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblnumbered = new System.Windows.Forms.Label();
            this.lblNoteLeft = new System.Windows.Forms.Label();
            this.lblNoteRight = new System.Windows.Forms.Label();
            this.btnBuyOnline = new System.Windows.Forms.Button();
            this.btnOkOnline = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.lblitemcode = new System.Windows.Forms.Label();
            this.btnActivate = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblcomp
            // 
            this.lblcomp.AutoSize = true;
            this.lblcomp.BackColor = System.Drawing.Color.Transparent;
            this.lblcomp.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F);
            this.lblcomp.Location = new System.Drawing.Point(26, 15);
            this.lblcomp.Name = "lblcomp";
            this.lblcomp.Size = new System.Drawing.Size(107, 17);
            this.lblcomp.TabIndex = 0;
            this.lblcomp.Text = "";
            // 
            // lblEvaluation
            // 
            this.lblEvaluation.AutoSize = true;
            this.lblEvaluation.BackColor = System.Drawing.Color.Transparent;
            this.lblEvaluation.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F);
            this.lblEvaluation.Location = new System.Drawing.Point(23, 45);
            this.lblEvaluation.Name = "lblEvaluation";
            this.lblEvaluation.Size = new System.Drawing.Size(121, 17);
            this.lblEvaluation.TabIndex = 10;
            this.lblEvaluation.Text = "";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Location = new System.Drawing.Point(5, 79);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(580, 1);
            this.panel2.TabIndex = 11;
            // 
            // lblnumbered
            // 
            this.lblnumbered.AutoSize = true;
            this.lblnumbered.BackColor = System.Drawing.Color.Transparent;
            this.lblnumbered.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F);
            this.lblnumbered.Location = new System.Drawing.Point(26, 93);
            this.lblnumbered.Name = "lblnumbered";
            this.lblnumbered.Size = new System.Drawing.Size(205, 17);
            this.lblnumbered.TabIndex = 12;
            this.lblnumbered.Text = "";
            this.lblnumbered.Click += new System.EventHandler(this.lblnumbered_Click);
            // 
            // lblNoteLeft
            // 
            this.lblNoteLeft.AutoSize = true;
            this.lblNoteLeft.BackColor = System.Drawing.Color.Transparent;
            this.lblNoteLeft.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteLeft.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblNoteLeft.Location = new System.Drawing.Point(23, 128);
            this.lblNoteLeft.Name = "lblNoteLeft";
            this.lblNoteLeft.Size = new System.Drawing.Size(208, 17);
            this.lblNoteLeft.TabIndex = 19;
            this.lblNoteLeft.Text = "";
            // 
            // lblNoteRight
            // 
            this.lblNoteRight.AutoSize = true;
            this.lblNoteRight.BackColor = System.Drawing.Color.Transparent;
            this.lblNoteRight.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteRight.ForeColor = System.Drawing.Color.Indigo;
            this.lblNoteRight.Location = new System.Drawing.Point(347, 128);
            this.lblNoteRight.Name = "lblNoteRight";
            this.lblNoteRight.Size = new System.Drawing.Size(238, 17);
            this.lblNoteRight.TabIndex = 20;
            this.lblNoteRight.Text = "";
            // 
            // btnBuyOnline
            // 
            this.btnBuyOnline.Image = ((System.Drawing.Image)(resources.GetObject("btnBuyOnline.Image")));
            this.btnBuyOnline.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuyOnline.Location = new System.Drawing.Point(368, 167);
            this.btnBuyOnline.Name = "btnBuyOnline";
            this.btnBuyOnline.Size = new System.Drawing.Size(113, 32);
            this.btnBuyOnline.TabIndex = 6;
            this.btnBuyOnline.Text = "";
            this.btnBuyOnline.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBuyOnline.UseVisualStyleBackColor = true;
            this.btnBuyOnline.Click += new System.EventHandler(this.btnBuyOnline_Click);
            // 
            // btnOkOnline
            // 
            this.btnOkOnline.Image = ((System.Drawing.Image)(resources.GetObject("btnOkOnline.Image")));
            this.btnOkOnline.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOkOnline.Location = new System.Drawing.Point(165, 167);
            this.btnOkOnline.Name = "btnOkOnline";
            this.btnOkOnline.Size = new System.Drawing.Size(95, 32);
            this.btnOkOnline.TabIndex = 5;
            this.btnOkOnline.Text = "";
            this.btnOkOnline.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOkOnline.UseVisualStyleBackColor = true;
            this.btnOkOnline.Click += new System.EventHandler(this.btnOkOnline_Click);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(64, 167);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(95, 31);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lblitemcode
            // 
            this.lblitemcode.AutoSize = true;
            this.lblitemcode.BackColor = System.Drawing.Color.Transparent;
            this.lblitemcode.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 9.75F);
            this.lblitemcode.Location = new System.Drawing.Point(384, 93);
            this.lblitemcode.Name = "lblitemcode";
            this.lblitemcode.Size = new System.Drawing.Size(102, 17);
            this.lblitemcode.TabIndex = 13;
            this.lblitemcode.Text = "";
            this.lblitemcode.Click += new System.EventHandler(this.lblitemcode_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Image = global::ObriDex.Properties.Resources.activate;
            this.btnActivate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnActivate.Location = new System.Drawing.Point(266, 167);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(96, 32);
            this.btnActivate.TabIndex = 43;
            this.btnActivate.Text = "";
            this.btnActivate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // picLogo
            // 
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(387, 5);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(197, 68);
            this.picLogo.TabIndex = 44;
            this.picLogo.TabStop = false;
            // 
            // EvaluationsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.ClientSize = new System.Drawing.Size(592, 212);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.lblNoteRight);
            this.Controls.Add(this.lblNoteLeft);
            this.Controls.Add(this.lblitemcode);
            this.Controls.Add(this.lblnumbered);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblEvaluation);
            this.Controls.Add(this.btnBuyOnline);
            this.Controls.Add(this.btnOkOnline);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblcomp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EvaluationsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.Load += new System.EventHandler(this.EvaluationDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblcomp;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOkOnline;
        private System.Windows.Forms.Button btnBuyOnline;
        private System.Windows.Forms.Label lblEvaluation;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblnumbered;
        private System.Windows.Forms.Label lblNoteLeft;
        private System.Windows.Forms.Label lblNoteRight;
        private System.Windows.Forms.Label lblitemcode;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.PictureBox picLogo;
    }
}
