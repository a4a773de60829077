/*
 * Shows a modal dialog that gathers the vendor, description and amount for a new invoice and hands
 * them back through public fields. The OK handler accepts the input only when the amount parses as
 * a number, and only then ends the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SecureInvoiceClient
{
	public class NewInvoiceForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtVendor;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtAmount;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Filled by the OK handler; read these only after ShowDialog returns OK.
		/// </summary>
		public string Vendor;
		public string Description;
		public double Amount;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewInvoiceForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtVendor = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAmount = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtVendor
			// 
			this.txtVendor.Location = new System.Drawing.Point(24, 32);
			this.txtVendor.Name = "txtVendor";
			this.txtVendor.Size = new System.Drawing.Size(160, 20);
			this.txtVendor.TabIndex = 0;
			this.txtVendor.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(23, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Vendor";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(21, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Description";
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(24, 80);
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(160, 20);
			this.txtDesc.TabIndex = 2;
			this.txtDesc.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Amount";
			// 
			// txtAmount
			// 
			this.txtAmount.Location = new System.Drawing.Point(24, 132);
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.Size = new System.Drawing.Size(160, 20);
			this.txtAmount.TabIndex = 4;
			this.txtAmount.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(64, 176);
			this.button1.Name = "button1";
			this.button1.TabIndex = 6;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// NewInvoiceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(208, 222);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.label3,
																		  this.txtAmount,
																		  this.label2,
																		  this.txtDesc,
																		  this.label1,
																		  this.txtVendor});
			this.Name = "NewInvoiceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Invoice";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			Vendor = txtVendor.Text;
			Description = txtDesc.Text;
			// Parses with the current culture, so "12.50" gives 12.5 under an en-US culture. On
			// failure Amount becomes 0 and the dialog stays open, while Vendor and Description
			// already hold the new text.
			if(!double.TryParse(txtAmount.Text, out Amount))
			{
				MessageBox.Show(this, "The amount must be a number.", "Invoice Error",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Setting DialogResult on a modal form already ends ShowDialog, which then returns OK
			// to the caller.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
