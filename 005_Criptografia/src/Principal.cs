using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

namespace Criptografia
{
    /// <summary>
    /// Main window, a plain text editor that saves its contents encrypted with a password and
    /// reopens such files.
    /// </summary>
    public class Principal : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu MainMenu;
        private System.Windows.Forms.MenuItem FileMenu;
        private System.Windows.Forms.MenuItem NewMenuItem;
        private System.Windows.Forms.MenuItem OpenMenuItem;
        private System.Windows.Forms.MenuItem SaveMenuItem;
        private System.Windows.Forms.MenuItem ExitMenuItem;
        private System.Windows.Forms.MenuItem SeparatorMenuItem;
        private System.Windows.Forms.TextBox MainTextBox;

        private System.ComponentModel.Container components = null;

        public Principal()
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
            this.MainMenu = new System.Windows.Forms.MainMenu();
            this.FileMenu = new System.Windows.Forms.MenuItem();
            this.NewMenuItem = new System.Windows.Forms.MenuItem();
            this.OpenMenuItem = new System.Windows.Forms.MenuItem();
            this.SaveMenuItem = new System.Windows.Forms.MenuItem();
            this.SeparatorMenuItem = new System.Windows.Forms.MenuItem();
            this.ExitMenuItem = new System.Windows.Forms.MenuItem();
            this.MainTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.FileMenu});
            // 
            // FileMenu
            // 
            this.FileMenu.Index = 0;
            this.FileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.NewMenuItem,
                                                                                     this.OpenMenuItem,
                                                                                     this.SaveMenuItem,
                                                                                     this.SeparatorMenuItem,
                                                                                     this.ExitMenuItem});
            this.FileMenu.Text = "&Archivo";
            // 
            // NewMenuItem
            // 
            this.NewMenuItem.Index = 0;
            this.NewMenuItem.Text = "&Nuevo";
            this.NewMenuItem.Click += new EventHandler(NewMenuItem_Click);
            // 
            // OpenMenuItem
            // 
            this.OpenMenuItem.Index = 1;
            this.OpenMenuItem.Text = "A&brir y Desencriptar...";
            this.OpenMenuItem.Click += new EventHandler(OpenMenuItem_Click);
            // 
            // SaveMenuItem
            // 
            this.SaveMenuItem.Index = 2;
            this.SaveMenuItem.Text = "&Guardar y Encriptar";
            this.SaveMenuItem.Click += new EventHandler(SaveMenuItem_Click);
            // 
            // SeparatorMenuItem
            // 
            this.SeparatorMenuItem.Index = 3;
            this.SeparatorMenuItem.Text = "-";
            // 
            // ExitMenuItem
            // 
            this.ExitMenuItem.Index = 4;
            this.ExitMenuItem.Text = "&Salir";
            this.ExitMenuItem.Click += new EventHandler(ExitMenuItem_Click);
            // 
            // MainTextBox
            // 
            this.MainTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTextBox.Location = new System.Drawing.Point(0, 0);
            this.MainTextBox.Multiline = true;
            this.MainTextBox.Name = "MainTextBox";
            this.MainTextBox.Size = new System.Drawing.Size(464, 270);
            this.MainTextBox.TabIndex = 0;
            this.MainTextBox.Text = "";
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(464, 270);
            this.Controls.Add(this.MainTextBox);
            this.Menu = this.MainMenu;
            this.Name = "MainForm";
            this.Text = "Visor de Texto";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Principal());
        }

        private void ExitMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
            Application.Exit();
        }

        private void NewMenuItem_Click(object sender, System.EventArgs e)
        {
            MainTextBox.Clear();
        }

        private void SaveMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Usamos el control File Save para obtener el nombre de archivo
                using (SaveFileDialog MainSaveDlg = new SaveFileDialog())
                {
                    MainSaveDlg.InitialDirectory = ".";
                    MainSaveDlg.AddExtension = true;
                    MainSaveDlg.Filter = "Archivos de Texto Encriptados (*.bin)|*.bin|All files (*.*)|*.*" ;
                    // The password is asked for only after a file is chosen; the file is created
                    // inside encryptData, so cancelling either dialog leaves the disk untouched.
                    if (MainSaveDlg.ShowDialog() == DialogResult.OK)
                    {
                        // Pedimos el password
                        using (PasswordEncForm PEForm = new PasswordEncForm())
                            if (PEForm.ShowDialog() == DialogResult.OK)
                                encryptData(PEForm.Password, MainTextBox.Text, MainSaveDlg.FileName);
                    }
                }
                
            }
            catch
            {
                // Every exception from the dialogs or from encryptData ends here with the same
                // message.
                MessageBox.Show(this, "Error al encriptar archivo.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OpenMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Usamos el control OpenFileDialog para obtener el nombre de archivo
                using (OpenFileDialog MainOpenDlg = new OpenFileDialog())
                {
                    MainOpenDlg.InitialDirectory = ".";
                    MainOpenDlg.AddExtension = true;
                    MainOpenDlg.Filter = "Archivos de Texto Encriptados (*.bin)|*.bin|All files (*.*)|*.*" ;
                    if (MainOpenDlg.ShowDialog() == DialogResult.OK)
                    {
                        // Pedimos el password
                        using (PasswordDecForm PDForm = new PasswordDecForm())
                            if (PDForm.ShowDialog() == DialogResult.OK)
                                MainTextBox.Text = decryptData(PDForm.Password, MainOpenDlg.FileName);
                    }
                }
            }

            catch
            {
                MessageBox.Show(this, "Error al desencriptar archivo.", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// File layout is a 16-byte salt, then the IV, then the ciphertext of the length-prefixed
        /// string. decryptData reads the file in this same order, so any change must be mirrored
        /// there.
        /// </summary>
        private void encryptData(string password, string data, string filename)
        {
            // Covertir String a un Byte[]
            MemoryStream ms    = new MemoryStream();
            BinaryWriter bw    = new BinaryWriter(ms);
            
            // Writes a 7-bit-encoded length prefix followed by the UTF-8 bytes. For example,
            // "Hola" becomes 1 + 4 = 5 bytes. decryptData undoes this with
            // BinaryReader.ReadString.
            bw.Write(data);
            bw.Flush();
            bw.Close();
            // ToArray still works on a closed MemoryStream.
            byte [] Data = ms.ToArray();

            //Creamos un salt con dieciséis bytes
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            // A fresh salt on every save gives a different key for the same password, so the salt
            // must be stored for decryption.
            byte[] Salt               = new byte[16];
            rng.GetBytes(Salt);

            //Derivamos la llave usando el Password y el Salt
            PasswordDeriveBytes PasswordKey = new PasswordDeriveBytes(password, Salt);
            // The 16-byte key must match what decryptData requests from the same password and
            // salt.
            byte[] Key = PasswordKey.GetBytes(16);
                
            // The IV is not set here; the instance generates a random one, which is then stored in
            // the file.
            Rijndael rijAlg = Rijndael.Create();
            rijAlg.Key = Key;
            
            // Creamos el archivo para el mensaje cifrado
            FileStream fsEncrypt = new FileStream(filename, FileMode.Create);
    
            /* En el principio del archivo, escribimos los bytes "salt", seguidos de 
             * los bytes del IV.  Como estos no son secretos, podemos escribirlos en el 
             * archivo sin cifrar.
             * Luego mandamos a cifrar, con nuestra llave y IV, los datos para guardarlos
             * en el archivo
             */
                
            // Escribimos los bytes "Salt" en el archivo, sin cifrar
            fsEncrypt.Write(Salt,0,Salt.Length); 

            // Escribimos los bytes del Vector Inicial sin cifrar
            fsEncrypt.Write (rijAlg.IV, 0, rijAlg.IV.Length);
               
            // Declaramos y creamos el stream CryptoStream del cifrado para
            // guardar los datos en el archivo
            CryptoStream csEncrypt = new CryptoStream(fsEncrypt,
                rijAlg.CreateEncryptor(), CryptoStreamMode.Write);
            
            // Escribimos los datos a CryptoStream csEncrypt para que los mande
            // a escribir al archivo encriptado
            csEncrypt.Write (Data, 0, Data.Length); 
            // Writes the padded final block; without it the last block is lost and decryption
            // fails. Close also closes fsEncrypt.
            csEncrypt.FlushFinalBlock();
            csEncrypt.Close();
        }
        private string decryptData(string password, string filename)
        {
            // The default block size, mode and padding must match encryptData, since both rely on
            // the defaults.
            Rijndael rij = Rijndael.Create();
                
            // Abrimos el archivo para lectura
            FileStream fsRead = new FileStream(filename, FileMode.Open, FileAccess.Read);
            
            // Must match the 16 salt bytes written by encryptData.
            byte[] Salt      = new byte[16];
            byte[] IV        = new byte[rij.IV.Length];
                
            // Leemos los valores para la "Salt" y el Vector Inicial
            // esto nos permite obtener la llave para desencriptar un 
            // mensaje en un archivo que el usuario abre.
            fsRead.Read(Salt, 0, Salt.Length);
            fsRead.Read(IV, 0, IV.Length);
                
            PasswordDeriveBytes PasswordKey = new PasswordDeriveBytes(password, Salt);
            byte[] Key = PasswordKey.GetBytes(16);
            rij.Key = Key;    // Obtenemos la llave derivada del Password y el Salt
            rij.IV = IV;      // Obtenemos el Vector Inicial del algoritmo en el archivo

            // Declaramos y creamos el stream para desencriptar los datos hacia un objeto
            // en memoria CryptoStream.
            MemoryStream objMemStrm = new MemoryStream();
            CryptoStream cryptostreamDecr = new CryptoStream(fsRead,
                rij.CreateDecryptor(), CryptoStreamMode.Read);
                
            // Desencriptamos los datos
            int data = 0;
            // Reads in 256-byte chunks until Read returns 0. A wrong key usually surfaces as a
            // padding error when the last block is read.
            byte [] newdata = new byte[256];
            
            // Una contraseña incorrecta hace fallar la lectura; el archivo se cierra igual
            try
            {
                do {
                    data = cryptostreamDecr.Read(newdata, 0, 256);
                    // On the final pass data is 0, so nothing is written.
                    objMemStrm.Write(newdata, 0, data);
                } while (data > 0);
            }
            finally
            {
                fsRead.Close();
            }

            cryptostreamDecr.Close();
            objMemStrm.Close();

            byte [] Data   = objMemStrm.ToArray();  // convert to byte []
            
            MemoryStream ms    = new MemoryStream(Data);
            BinaryReader br    = new BinaryReader(ms);
            // Reads the length prefix, then that many UTF-8 bytes, which reverses bw.Write(data).
            string sresult = br.ReadString();

            br.Close();

            return sresult;
        }
    }
}
