/*
 * Asks for one password in a modal dialog before an encrypted file is opened. OK copies the
 * textbox text into a private field and sets DialogResult to OK, which closes the form. Cancel or
 * Escape closes it with Cancel. The caller should read Password only after ShowDialog returns OK;
 * before that it is null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Criptografia
{
    public class PasswordDecForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox PasswordTextbox;
        private System.Windows.Forms.Button CanButton;
        private System.Windows.Forms.Button OKButton;

        private string _password;

        private System.ComponentModel.Container components = null;

        public PasswordDecForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextbox = new System.Windows.Forms.TextBox();
            this.CanButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(16, 8);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(200, 16);
            this.DescriptionLabel.TabIndex = 0;
            this.DescriptionLabel.Text = "Por favor, introduzca su Password";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(16, 44);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(64, 16);
            this.PasswordLabel.TabIndex = 1;
            this.PasswordLabel.Text = "Password:";
            // 
            // PasswordTextbox
            // 
            this.PasswordTextbox.Location = new System.Drawing.Point(96, 40);
            this.PasswordTextbox.Name = "PasswordTextbox";
            this.PasswordTextbox.Size = new System.Drawing.Size(192, 20);
            this.PasswordTextbox.TabIndex = 2;
            this.PasswordTextbox.Text = "";
            // 
            // CanButton
            // 
            this.CanButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanButton.Location = new System.Drawing.Point(216, 80);
            this.CanButton.Name = "CanButton";
            this.CanButton.TabIndex = 4;
            this.CanButton.Text = "Cancel";
            this.CanButton.Click += new EventHandler(CanButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(128, 80);
            this.OKButton.Name = "OKButton";
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(OKButton_Click);
            // 
            // PasswordDecForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CanButton;
            this.ClientSize = new System.Drawing.Size(304, 118);
            this.ControlBox = false;
            this.Controls.Add(this.CanButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.PasswordTextbox);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.DescriptionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordDecForm";
            this.Text = "Introduzca su Password";
            this.ResumeLayout(false);

        }
        #endregion

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // The text is captured only here, so Password stays null whenever the dialog is
            // cancelled.
            _password = PasswordTextbox.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return this
            // value. Enter also reaches this handler because OK is the AcceptButton.
            DialogResult = DialogResult.OK;
        }
        private void CanButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public string Password
        {
            get
            {
                return _password;
            }
        }
    }
}
