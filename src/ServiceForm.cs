/*
 * Defines the window shown while the service runs in the foreground under -f. Closing it ends
 * Application.Run in Main, which then closes the service.
 */
using log4net;
using System.ServiceProcess;
using System;
using System.Net.Sockets;
using System.Windows.Forms;


namespace NoahDownLoader
{
    public class ServiceForm
        : Form
    {

        public ServiceForm()
        {
            InitializeComponent();
        }
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnClose;

        private System.Windows.Forms.Button button1;

        #region Windows Form Designer generated code

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close ends the message loop that Program.Main is blocked in. Dispose then releases
            // the form's controls.
            this.Close();
            this.Dispose();
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets Form release the
        /// window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(371, 275);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(53, 275);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ServiceForm
            // 
            this.ClientSize = new System.Drawing.Size(517, 339);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceForm";
            this.Text = "Brinedex";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
