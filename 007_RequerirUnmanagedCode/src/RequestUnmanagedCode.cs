using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;


public delegate bool CallBack(int hwnd, int lParam); 

namespace RequerirUnmanagedCode
{
	/// <summary>Un formulario que requiere acceso a código no administrado</summary>
	public class frmRequerirUnmanagedCode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button FindWindows;
		private System.ComponentModel.Container components = null;

		// Este método sirve como delegado de la función de la API de Win32 EnumWindows,
		// que requiere permiso UnmanagedCode.
		public bool Report(int hwnd, int lParam) 
		{
			// Capacity and maximum are both 100, matching the count passed to GetWindowText, so
			// longer titles are cut to 99 characters plus the terminator.
			StringBuilder windowName = new StringBuilder(100, 100);

			// La función de la API de Win32 GetWindowText también requiere el permiso UnmanagedCode.
			WindowsEnumerator.GetWindowText(hwnd, windowName, 100);
			// Windows without a title are skipped.
			if (windowName.ToString() != "")
				listBox1.Items.Add(windowName.ToString());

			// Returning true asks EnumWindows to continue with the next window; returning false
			// would end the enumeration early.
			return true;
		}

		public frmRequerirUnmanagedCode()
		{
			//
			// Necesario para la compatibilidad con el Diseñador de Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.FindWindows = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(16, 24);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(376, 472);
			this.listBox1.TabIndex = 0;
			// 
			// FindWindows
			// 
			this.FindWindows.Location = new System.Drawing.Point(432, 32);
			this.FindWindows.Name = "FindWindows";
			this.FindWindows.Size = new System.Drawing.Size(176, 23);
			this.FindWindows.TabIndex = 1;
			this.FindWindows.Text = "Use Win32 API EnumWindows";
			this.FindWindows.Click += new System.EventHandler(this.FindWindows_Click);
			// 
			// frmRequerirUnmanagedCode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(664, 517);
			this.Controls.Add(this.FindWindows);
			this.Controls.Add(this.listBox1);
			this.Name = "frmRequerirUnmanagedCode";
			this.Text = "Llamando a  Unmanaged Code";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// El punto de entrada principal de la aplicación.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new frmRequerirUnmanagedCode());
		}

		private void FindWindows_Click(object sender, System.EventArgs e)
		{ 
			// Cleared first so that repeated clicks do not add the titles again.
			listBox1.Items.Clear();

			int lParam;
			// EnumWindows calls Report for each top-level window before it returns, on this UI
			// thread, so Report can add to the list box directly.
			WindowsEnumerator.EnumWindows(new CallBack(this.Report), out lParam);
		}
	}

	class WindowsEnumerator 
	{
		[DllImport("user32.dll")]
		public static extern bool EnumWindows(CallBack callback , out int lParam);

		[DllImport("user32.dll")]
		public static extern bool GetWindowText(int hwnd, StringBuilder name, int maxCnt);
	}
}
