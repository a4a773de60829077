/*
 * A dialog that shows RSA signing on two fixed byte arrays. Create Signature loads a full key from
 * an XML file and stores the signature in the Firma field. Each verify button loads the public key
 * from a second file and checks that stored signature against one of the arrays. Verifying before
 * any signature exists only updates the result label. Each click reloads its key from a path
 * relative to the working directory, so no key object is kept between clicks.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataSigning
{
	/// <summary>
	/// Usar el algoritmo RSACryptoServiceProvider para Firmar datos
	/// </summary>
	public class Principal : System.Windows.Forms.Form
	{
     		/// <summary>
     		/// The 20 bytes that CreateSigButton_Click signs, and that VerifyOrigButton_Click
     		/// checks against the stored signature.
     		/// </summary>
     		private byte[] DatosOriginales = { 
	                                         (byte)0x1C, (byte)0xB3, (byte)0xE8, (byte)0x3A, 
	                                         (byte)0x5D, (byte)0x47, (byte)0xF8, (byte)0x58, 
	                                         (byte)0x84, (byte)0x94, (byte)0x15, (byte)0x41, 
	                                         (byte)0xDD, (byte)0xB7, (byte)0x22, (byte)0x53, 
	                                         (byte)0x40, (byte)0xB8, (byte)0x7B, (byte)0xFB };

      		/// <summary>
      		/// Identical to DatosOriginales except at index 7, so its SHA-1 hash differs and
      		/// verifying it against the signature returns false.
      		/// </summary>
      		private byte[] DatosAlterados = { 
	                                        (byte)0x1C, (byte)0xB3, (byte)0xE8, (byte)0x3A, 
	                                        (byte)0x5D, (byte)0x47, (byte)0xF8, (byte)0x59, 
	                                        (byte)0x84, (byte)0x94, (byte)0x15, (byte)0x41, 
	                                        (byte)0xDD, (byte)0xB7, (byte)0x22, (byte)0x53, 
	                                        (byte)0x40, (byte)0xB8, (byte)0x7B, (byte)0xFB };

      		/// <summary>
      		/// Null until the first Create Signature click; both verify handlers use it and each
      		/// new click overwrites it.
      		/// </summary>
      		private byte[] Firma;
		private System.Windows.Forms.Label OriginalLabel;
		private System.Windows.Forms.TextBox OriginalTextBox;
		private System.Windows.Forms.TextBox AlteredTextBox;
		private System.Windows.Forms.Label AlteredLabel;
		private System.Windows.Forms.Button CreateSigButton;
		private System.Windows.Forms.TextBox SignatureTextBox;
		private System.Windows.Forms.Label SignatureLabel;
		private System.Windows.Forms.Button VerifyOrigButton;
		private System.Windows.Forms.Button VerifyAlteredButton;
		private System.Windows.Forms.Label ResultLabel;
		private System.Windows.Forms.Button ExitButton;

		/// <summary>
		/// Variables de las Forms
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Principal()
		{
			InitializeComponent();
			OriginalTextBox.Text = formatBytes( DatosOriginales );
			// Puts the caret at the start so no text is left selected after the text is filled in.
			OriginalTextBox.Select(0, 0);
			AlteredTextBox.Text = formatBytes( DatosAlterados );
			AlteredTextBox.Select(0, 0);
		}

		/// <summary>
		/// Limpia todos los recursos que estan siendo usados.
		/// </summary>
		/// <param name="disposing">true si los recursos administrados deben ser limpiados; false en caso contrario.</param>
		protected override void Dispose( bool disposing )
		{
			// Only the container is released here, and only on an explicit dispose; the base class
			// always runs afterwards.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Este método es necesario para el soporte del Diseñador.
		/// No se puede modificar el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.OriginalLabel = new System.Windows.Forms.Label();
			this.OriginalTextBox = new System.Windows.Forms.TextBox();
			this.AlteredTextBox = new System.Windows.Forms.TextBox();
			this.AlteredLabel = new System.Windows.Forms.Label();
			this.CreateSigButton = new System.Windows.Forms.Button();
			this.SignatureTextBox = new System.Windows.Forms.TextBox();
			this.SignatureLabel = new System.Windows.Forms.Label();
			this.VerifyOrigButton = new System.Windows.Forms.Button();
			this.VerifyAlteredButton = new System.Windows.Forms.Button();
			this.ResultLabel = new System.Windows.Forms.Label();
			this.ExitButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OriginalLabel
			// 
			this.OriginalLabel.Location = new System.Drawing.Point(8, 8);
			this.OriginalLabel.Name = "OriginalLabel";
			this.OriginalLabel.Size = new System.Drawing.Size(100, 16);
			this.OriginalLabel.TabIndex = 0;
			this.OriginalLabel.Text = "Datos Originales:";
			// 
			// OriginalTextBox
			// 
			this.OriginalTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OriginalTextBox.Location = new System.Drawing.Point(8, 32);
			this.OriginalTextBox.Multiline = true;
			this.OriginalTextBox.Name = "OriginalTextBox";
			this.OriginalTextBox.ReadOnly = true;
			this.OriginalTextBox.Size = new System.Drawing.Size(184, 56);
			this.OriginalTextBox.TabIndex = 1;
			this.OriginalTextBox.Text = "";
			// 
			// AlteredTextBox
			// 
			this.AlteredTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AlteredTextBox.Location = new System.Drawing.Point(8, 128);
			this.AlteredTextBox.Multiline = true;
			this.AlteredTextBox.Name = "AlteredTextBox";
			this.AlteredTextBox.ReadOnly = true;
			this.AlteredTextBox.Size = new System.Drawing.Size(184, 56);
			this.AlteredTextBox.TabIndex = 3;
			this.AlteredTextBox.Text = "";
			// 
			// AlteredLabel
			// 
			this.AlteredLabel.Location = new System.Drawing.Point(8, 104);
			this.AlteredLabel.Name = "AlteredLabel";
			this.AlteredLabel.Size = new System.Drawing.Size(100, 16);
			this.AlteredLabel.TabIndex = 2;
			this.AlteredLabel.Text = "Datos Alterados:";
			// 
			// CreateSigButton
			// 
			this.CreateSigButton.Location = new System.Drawing.Point(200, 32);
			this.CreateSigButton.Name = "CreateSigButton";
			this.CreateSigButton.Size = new System.Drawing.Size(64, 56);
			this.CreateSigButton.TabIndex = 4;
			this.CreateSigButton.Text = "Crear Firma";
			this.CreateSigButton.Click += new System.EventHandler(this.CreateSigButton_Click);
			// 
			// SignatureTextBox
			// 
			this.SignatureTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SignatureTextBox.Location = new System.Drawing.Point(272, 32);
			this.SignatureTextBox.Multiline = true;
			this.SignatureTextBox.Name = "SignatureTextBox";
			this.SignatureTextBox.ReadOnly = true;
			this.SignatureTextBox.Size = new System.Drawing.Size(184, 240);
			this.SignatureTextBox.TabIndex = 6;
			this.SignatureTextBox.Text = "";
			// 
			// SignatureLabel
			// 
			this.SignatureLabel.Location = new System.Drawing.Point(272, 8);
			this.SignatureLabel.Name = "SignatureLabel";
			this.SignatureLabel.Size = new System.Drawing.Size(100, 16);
			this.SignatureLabel.TabIndex = 5;
			this.SignatureLabel.Text = "Firma:";
			// 
			// VerifyOrigButton
			// 
			this.VerifyOrigButton.Location = new System.Drawing.Point(464, 32);
			this.VerifyOrigButton.Name = "VerifyOrigButton";
			this.VerifyOrigButton.Size = new System.Drawing.Size(75, 80);
			this.VerifyOrigButton.TabIndex = 7;
			this.VerifyOrigButton.Text = "Verificar Firma contra Datos Originales";
			this.VerifyOrigButton.Click += new System.EventHandler(this.VerifyOrigButton_Click);
			// 
			// VerifyAlteredButton
			// 
			this.VerifyAlteredButton.Location = new System.Drawing.Point(552, 32);
			this.VerifyAlteredButton.Name = "VerifyAlteredButton";
			this.VerifyAlteredButton.Size = new System.Drawing.Size(75, 80);
			this.VerifyAlteredButton.TabIndex = 8;
			this.VerifyAlteredButton.Text = "Verificar Firma contra Datos Alterados";
			this.VerifyAlteredButton.Click += new System.EventHandler(this.VerifyAlteredButton_Click);
			// 
			// ResultLabel
			// 
			this.ResultLabel.Location = new System.Drawing.Point(464, 120);
			this.ResultLabel.Name = "ResultLabel";
			this.ResultLabel.Size = new System.Drawing.Size(168, 32);
			this.ResultLabel.TabIndex = 9;
			this.ResultLabel.Text = "Resultado:";
			// 
			// ExitButton
			// 
			this.ExitButton.Location = new System.Drawing.Point(552, 256);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.TabIndex = 10;
			this.ExitButton.Text = "Salir";
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(642, 296);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.ResultLabel);
			this.Controls.Add(this.VerifyAlteredButton);
			this.Controls.Add(this.VerifyOrigButton);
			this.Controls.Add(this.SignatureTextBox);
			this.Controls.Add(this.SignatureLabel);
			this.Controls.Add(this.CreateSigButton);
			this.Controls.Add(this.AlteredTextBox);
			this.Controls.Add(this.AlteredLabel);
			this.Controls.Add(this.OriginalTextBox);
			this.Controls.Add(this.OriginalLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Text = "Firmar Datos";
			this.ResumeLayout(false);

		}
 
		#endregion

		/// <summary>
		/// Inicia la Form
		/// </summary>
		static void Main() => Application.Run( new Principal() );

		/// <summary>
		/// Builds a space-prefixed, two-digit uppercase hex string with a line break after every
		/// eighth byte except the last, so 20 bytes give lines of 8, 8 and 4.
		/// </summary>
		private string formatBytes( byte[] data )
		{
			StringBuilder Result = new StringBuilder();
			for(int i=0;i<data.Length;i++)
			{
				Result.Append( " " + data[i].ToString("X2" ) );
				// For 20 bytes the break is added after indices 7 and 15; index 23 is never
				// reached, so there is no trailing break.
				if( i % 8 == 7 && i < data.Length-1 )
					Result.Append( "\r\n" ); 
			}
			return Result.ToString();
		}

		/// <summary>
		/// Create a crypto service provider.
		/// </summary>
		private RSACryptoServiceProvider cargarLlaveTest( string filename )
		{
			// Throws if the file is missing; closing the reader also closes this stream.
			FileStream key = new FileStream( filename, FileMode.Open );
			StreamReader sr = new StreamReader( key );
			string keytext = sr.ReadToEnd();
			sr.Close();
			RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			// Imports the key XML, which holds the private parts only when the file has them, and
			// signing needs those parts.
			RSA.FromXmlString( keytext );
			return RSA;
		}

		/// <summary>
		/// Boton para Salir del programa
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			// Closes this form, then ends the message loop started in Main.
			Close();
			Application.Exit();
		}

		/// <summary>
		/// Boton para crear Firma
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CreateSigButton_Click(object sender, System.EventArgs e)
		{
			// Needs the full key file because signing uses the private key.
			RSACryptoServiceProvider RSA = cargarLlaveTest( "..\\..\\FullKey.xml" );
			// Hashes the data with SHA-1 and signs the hash with the private key.
			Firma = RSA.SignData( DatosOriginales, "SHA1" );
			RSA.Dispose();
			SignatureTextBox.Text = formatBytes( Firma );
		}
		
		/// <summary>
		/// Boton para Verificar Firma
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VerifyOrigButton_Click(object sender, System.EventArgs e)
		{
			// Without a signature from Create Signature there is nothing to verify, so only a
			// message is shown.
			if( Firma != null )
			{
				RSACryptoServiceProvider RSA = cargarLlaveTest( "..\\..\\PublicKey.xml" );
				// Uses the public key only and is true only when the SHA-1 hash of the data
				// matches the one in the signature.
				bool valid = RSA.VerifyData( DatosOriginales, "SHA1", Firma );
				RSA.Dispose();
				if( valid )
					ResultLabel.Text = "Resultado: Verificación de Firma ha sido Exitosa";
				else
					ResultLabel.Text = "Resultado: Verificación de Firma ha Fallado";
			}
			else
				ResultLabel.Text = "Resultado: No se ha generado firma";
		}

		/// <summary>
		/// Boton para Verificar Firma Alterada
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VerifyAlteredButton_Click(object sender, System.EventArgs e)
		{
			if( Firma != null )
			{
				RSACryptoServiceProvider RSA = cargarLlaveTest( "..\\..\\PublicKey.xml" );
				// Same check as the original button, but the one changed byte makes the hash
				// differ, so this reports a failure.
				bool valid = RSA.VerifyData( DatosAlterados, "SHA1", Firma );
				RSA.Dispose();
				if( valid )
					ResultLabel.Text = "Resultado: Verificación de Firma ha sido Exitosa";
				else
					ResultLabel.Text = "Resultado: Verificación de Firma ha Fallado";
			}
			else
				ResultLabel.Text = "Resultado: No se ha generado firma";
		}
	}
}
