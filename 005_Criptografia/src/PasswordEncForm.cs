/*
 * Asks for a new password in a modal dialog that stays open until both boxes hold the same text
 * and that text passes a strength check. OK compares the boxes first and then calls
 * isValidPassword. Only when both checks pass is the text stored and DialogResult set to OK. Each
 * failure shows an error box, empties both boxes and refocuses the first. Password is null unless
 * the dialog closed through OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Criptografia
{
    public class PasswordEncForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.Label ConfirmLabel;
        private System.Windows.Forms.TextBox PasswordTextbox;
        private System.Windows.Forms.TextBox ConfirmTextbox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CanButton;
        private System.Windows.Forms.Label DescriptionLabel;

        private string _password;

        private System.ComponentModel.Container components = null;

        public PasswordEncForm()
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
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.ConfirmLabel = new System.Windows.Forms.Label();
            this.PasswordTextbox = new System.Windows.Forms.TextBox();
            this.ConfirmTextbox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CanButton = new System.Windows.Forms.Button();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(16, 128);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(104, 16);
            this.PasswordLabel.TabIndex = 1;
            this.PasswordLabel.Text = "Password:";
            // 
            // ConfirmLabel
            // 
            this.ConfirmLabel.Location = new System.Drawing.Point(16, 168);
            this.ConfirmLabel.Name = "ConfirmLabel";
            this.ConfirmLabel.Size = new System.Drawing.Size(104, 24);
            this.ConfirmLabel.TabIndex = 3;
            this.ConfirmLabel.Text = "Confirmar Password:";
            // 
            // PasswordTextbox
            // 
            this.PasswordTextbox.Location = new System.Drawing.Point(128, 128);
            this.PasswordTextbox.Name = "PasswordTextbox";
            this.PasswordTextbox.Size = new System.Drawing.Size(192, 20);
            this.PasswordTextbox.TabIndex = 2;
            this.PasswordTextbox.Text = "";
            // 
            // ConfirmTextbox
            // 
            this.ConfirmTextbox.Location = new System.Drawing.Point(128, 168);
            this.ConfirmTextbox.Name = "ConfirmTextbox";
            this.ConfirmTextbox.Size = new System.Drawing.Size(192, 20);
            this.ConfirmTextbox.TabIndex = 4;
            this.ConfirmTextbox.Text = "";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(160, 208);
            this.OKButton.Name = "OKButton";
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(OKButton_Click);
            // 
            // CanButton
            // 
            this.CanButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanButton.Location = new System.Drawing.Point(248, 208);
            this.CanButton.Name = "CanButton";
            this.CanButton.TabIndex = 6;
            this.CanButton.Text = "Cancel";
            this.CanButton.Click += new EventHandler(CanButton_Click);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(16, 8);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(304, 104);
            this.DescriptionLabel.TabIndex = 0;
            this.DescriptionLabel.Text = "Por favor introduzca un Password.\n\nSu password debe tener, al menos, 9 caractere" +
                "s de largo y debe consistir en una combinación de letras, mayúsculas y minúscula" +
                "s, números, y símbolos.\n\nEjemplo de Password Válido : sP@kLe4%3\nEjemplo de Pass" +
                "word Inválido: Mateo5";
            // 
            // PasswordEncForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CanButton;
            this.ClientSize = new System.Drawing.Size(336, 246);
            this.ControlBox = false;
            this.Controls.Add(this.DescriptionLabel);
            this.Controls.Add(this.CanButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ConfirmTextbox);
            this.Controls.Add(this.PasswordTextbox);
            this.Controls.Add(this.ConfirmLabel);
            this.Controls.Add(this.PasswordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordEncForm";
            this.Text = "Introduzca Password";
            this.ResumeLayout(false);

        }
        #endregion
//----------------------------------------------------------------------
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // The comparison is case-sensitive because ignoreCase is false, so "Abc" and "abc"
            // count as a mismatch.
            if (String.Compare(PasswordTextbox.Text, ConfirmTextbox.Text, false) == 0)
            {
                if (isValidPassword(PasswordTextbox.Text))
                {
                    _password    = PasswordTextbox.Text;
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(this, 
                        "El password introducido no es suficientemente seguro."
                         + "\nLos passwords deben tener al menos 9 caracteres de" 
                         + " largo y usar al menos una letra Mayúscula, "
                         + "una minúscula, número, y símbolo de puntuación."
                        , "Error de Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // DialogResult stays unset on this path, so the form remains open, and the
                    // user must retype both the password and the confirmation.
                    PasswordTextbox.Clear();
                    ConfirmTextbox.Clear();
                    PasswordTextbox.Focus();
                }
            }
            else
            {
                MessageBox.Show(this,
                    "Los passwords introducidos no coinciden, intente de nuevo.",
                    "Error de Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
                PasswordTextbox.Clear();
                ConfirmTextbox.Clear();
                PasswordTextbox.Focus();
            }
            
        }
        private void CanButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        private bool isValidPassword(string password)
        {
            bool retval = false;

            // Each lookahead is anchored at the start and scans the whole string, so the digit,
            // ASCII lowercase, ASCII uppercase and non-word character may appear in any order. An
            // underscore is a word character, so it never satisfies the symbol rule.
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(
                @"^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])(?=.*\W)",
                System.Text.RegularExpressions.RegexOptions.Compiled);

            // Length is checked first and short-circuits the regex. For example, sP@kLe4%3 has 9
            // characters with s, P, 4 and @ and passes, while Mateo5 fails on length alone.
            if (password.Length >= 9 && regEx.IsMatch(password))
                retval = true;

            return retval;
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
