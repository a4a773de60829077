/*
 * Shows the Windows identity of the thread running the form: user name, whether it is
 * authenticated, its authentication type, and membership in the built-in Administrators group.
 * Main opens the dialog. The top button builds a text report and shows it in the label. The exit
 * button closes the form and ends the message loop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Security.Principal;

namespace RolesWindows
{
    public class RolesWindows : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button     btnEjecutar;
        private System.Windows.Forms.Label      Resultados;
        private System.Windows.Forms.Button btnSalir;
		private System.ComponentModel.Container components = null;

        public RolesWindows()
        {
            InitializeComponent();
        }

		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on explicit disposal, not from a finalizer.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.btnEjecutar = new System.Windows.Forms.Button();
			this.Resultados = new System.Windows.Forms.Label();
			this.btnSalir = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.btnEjecutar.Font = new System.Drawing.Font("Arial", 12.0F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
			this.btnEjecutar.Location = new System.Drawing.Point(16, 16);
			this.btnEjecutar.Name = "btnEjecutar";
			this.btnEjecutar.Size = new System.Drawing.Size(560, 32);
			this.btnEjecutar.TabIndex = 0;
			this.btnEjecutar.Text = "Ver Información de Seguridad Basada en Roles Windows";
			this.btnEjecutar.Click += new System.EventHandler(this.btnEjecutar_Click);
			this.Resultados.Font = new System.Drawing.Font("Arial", 12.0F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), ((System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point)), ((System.Byte)(0)));
			this.Resultados.Location = new System.Drawing.Point(16, 56);
			this.Resultados.Name = "Resultados";
			this.Resultados.Size = new System.Drawing.Size(560, 192);
			this.Resultados.TabIndex = 1;
			this.btnSalir.Location = new System.Drawing.Point(496, 264);
			this.btnSalir.Name = "btnSalir";
			this.btnSalir.TabIndex = 2;
			this.btnSalir.Text = "Salir";
			this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(594, 296);
			this.Controls.Add(this.btnSalir);
			this.Controls.Add(this.Resultados);
			this.Controls.Add(this.btnEjecutar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RolesWindows";
			this.Text = "Role-Based Security (Windows)";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
            System.Windows.Forms.Application.Run(new RolesWindows());
        }

        private void btnSalir_Click(object sender, System.EventArgs e)
        {
            Close();
            // Exit stops the message loop started by Application.Run in Main.
            System.Windows.Forms.Application.Exit();
        }

        private void btnEjecutar_Click(object sender, System.EventArgs e)
        {
			StringBuilder      OutputBuilder;

			//variables locales.
			OutputBuilder = new StringBuilder();

			//obtener la identidad de Windows del thread en ejecución.
			WindowsIdentity CurrentIdentity = WindowsIdentity.GetCurrent();

			//crear una nueva instancia de WindowsPrincipal que contenga
			//un WindowsIdentity
			WindowsPrincipal WinPrincipal = new WindowsPrincipal(CurrentIdentity);

			OutputBuilder.Append("\n    Nombre de usuario: ");
			OutputBuilder.Append(CurrentIdentity.Name);
			OutputBuilder.Append("\n    ¿Está autenticado?: ");
			OutputBuilder.Append(CurrentIdentity.IsAuthenticated.ToString());
			OutputBuilder.Append("\n    ¿Tipo de Autenticación?: ");
			OutputBuilder.Append(CurrentIdentity.AuthenticationType);
			// The question ends without an answer so the role check below can append SI or NO.
			OutputBuilder.Append("\n    ¿Este usuario es miembro del grupo Administradores?: ");

			//utilizar el método IsInRole() para verificar el rol
			if (WinPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
			{
			    OutputBuilder.Append("SI");
			}
			else
			{
			    OutputBuilder.Append("NO");
			}

			//mostrar los resultados en la etiqueta asignada.
			Resultados.Text = OutputBuilder.ToString();
			// The identity is disposed only after its values are copied into the report, because
			// it holds a Windows token.
			CurrentIdentity.Dispose();
		}
    }
}
