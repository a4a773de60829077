/*
 * Runs the main invoice window, where the user sets credentials and then views, submits, approves
 * or pays invoices through four WSE service proxies. The window keeps a single LoginForm, and that
 * form's UsernameToken is loaded into the WSE global token cache by ConfigureProxy before every
 * service call. Each action builds a proxy, configures it, makes the call and then reloads the
 * grid through ViewInvoices. Any exception is shown in a message box. Approve and Pay send the
 * text of column 0 in the grid's current row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;
using Microsoft.Web.Services2.Security.Policy;

namespace SecureInvoiceClient
{
	public class InvoiceManagerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Button btnApprove;
		private System.Windows.Forms.Button btnPay;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Label labelLogin;
		private System.Windows.Forms.Button btnLogin;
		/// <summary>
		/// Created once and reused by every Set User click, so its Token outlives each dialog and
		/// is what ConfigureProxy reads.
		/// </summary>
		private LoginForm login = new LoginForm();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InvoiceManagerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnApprove = new System.Windows.Forms.Button();
			this.btnPay = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.btnLogin = new System.Windows.Forms.Button();
			this.labelLogin = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(24, 16);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(432, 144);
			this.dataGrid1.TabIndex = 0;
			// 
			// btnSubmit
			// 
			this.btnSubmit.Location = new System.Drawing.Point(200, 168);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.TabIndex = 1;
			this.btnSubmit.Text = "Submit";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// btnApprove
			// 
			this.btnApprove.Location = new System.Drawing.Point(288, 168);
			this.btnApprove.Name = "btnApprove";
			this.btnApprove.TabIndex = 2;
			this.btnApprove.Text = "Approve";
			this.btnApprove.Click += new System.EventHandler(this.btnApprove_Click);
			// 
			// btnPay
			// 
			this.btnPay.Location = new System.Drawing.Point(376, 168);
			this.btnPay.Name = "btnPay";
			this.btnPay.TabIndex = 3;
			this.btnPay.Text = "Pay";
			this.btnPay.Click += new System.EventHandler(this.btnPay_Click);
			// 
			// btnView
			// 
			this.btnView.Location = new System.Drawing.Point(112, 168);
			this.btnView.Name = "btnView";
			this.btnView.TabIndex = 4;
			this.btnView.Text = "View";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(24, 168);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(72, 23);
			this.btnLogin.TabIndex = 5;
			this.btnLogin.Text = "Set User";
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// labelLogin
			// 
			this.labelLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelLogin.Location = new System.Drawing.Point(32, 200);
			this.labelLogin.Name = "labelLogin";
			this.labelLogin.Size = new System.Drawing.Size(288, 23);
			this.labelLogin.TabIndex = 6;
			this.labelLogin.Text = "Username: <empty>";
			// 
			// InvoiceManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 230);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelLogin,
																		  this.btnLogin,
																		  this.btnView,
																		  this.btnPay,
																		  this.btnApprove,
																		  this.btnSubmit,
																		  this.dataGrid1});
			this.Name = "InvoiceManagerForm";
			this.Text = "Invoice Manager";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Starts the message loop with this window as the main form, so closing it ends the
			// application.
			Application.Run(new InvoiceManagerForm());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// An empty source until View binds the invoices: Mono's DataGrid throws when it loses
			// the focus with no source.
			dataGrid1.DataSource = new DataSet();
		}

		/// <summary>
		/// Leaves the cache holding only the token from the last Set User login. Each handler calls
		/// this right before its service call, so a change of user takes effect on the next
		/// request.
		/// </summary>
		private void ConfigureProxy(Microsoft.Web.Services2.WebServicesClientProtocol proxy)
		{
			// Purge all entries from the global token cache
			// (This forces the SDK to retrieve a new security token for each web services request)
			PolicyEnforcementSecurityTokenCache.GlobalCache.Clear();
			
			PolicyEnforcementSecurityTokenCache.GlobalCache.Add(login.Token);
		}

		/// <summary>
		/// Asks the service for the invoice DataSet and, when that result holds at least one table,
		/// calls View a second time and binds the grid to the Invoice table of the second result.
		/// Exceptions are left to the caller, and every button handler catches them.
		/// </summary>
		private void ViewInvoices()
		{
			localhost.ViewInvoicesWse service = new localhost.ViewInvoicesWse();
			ConfigureProxy(service);
			DataSet set = service.View();
			// With zero tables the grid keeps its previous source, such as the empty DataSet set
			// on load.
			if(set.Tables.Count > 0)
				dataGrid1.SetDataBinding(service.View(), "Invoice");
			else
				MessageBox.Show("There are no invoices to view.", "Invoices", 
								MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			try
			{
				NewInvoiceForm itemForm = new NewInvoiceForm();
				// Closing the dialog any way other than its OK button skips the service call
				// entirely.
				if(itemForm.ShowDialog(this) != DialogResult.OK)
					return;

				localhost1.SubmitInvoiceWse service = new localhost1.SubmitInvoiceWse();
				ConfigureProxy(service);
				// The dialog returns OK only after Amount has parsed, so all three values are
				// filled in here.
				service.Submit(itemForm.Vendor, itemForm.Description, itemForm.Amount);
				ViewInvoices();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Invoice Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}		
		}

		private void btnView_Click(object sender, System.EventArgs e)
		{
			try
			{
				ViewInvoices();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Invoice Error",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}		
		}

		private void btnApprove_Click(object sender, System.EventArgs e)
		{
			try
			{
				localhost2.ApproveInvoiceWse service = new localhost2.ApproveInvoiceWse();
				ConfigureProxy(service);
				// The grid's current row at column 0, converted to text, is the invoice id sent to
				// the service; the Pay handler reads it the same way.
				service.Approve(dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString());
				ViewInvoices();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Invoice Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}		
		}

		private void btnPay_Click(object sender, System.EventArgs e)
		{
			try
			{
				localhost3.PayInvoiceWse service = new localhost3.PayInvoiceWse();
				ConfigureProxy(service);
				service.Pay(dataGrid1[dataGrid1.CurrentRowIndex, 0].ToString());
				ViewInvoices();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Invoice Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}			
		}

		/// <summary>
		/// Token is set only by the dialog's Login button, so closing the dialog another way keeps
		/// the previous token and label.
		/// </summary>
		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			login.ShowDialog();
			if(login.Token != null)
				labelLogin.Text = String.Format("Username: {0}", login.Token.Username);
		}
	}
}
