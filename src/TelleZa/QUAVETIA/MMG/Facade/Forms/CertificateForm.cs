/*
 * Modal dialog that shows the medico string and collects a password, which the caller reads
 * through TxtPassword once ShowDialog returns. The only action is the confirm button, which is
 * also the Enter key's accept button and only closes the form. There is no cancel path, so closing
 * through the window frame returns whatever text was typed.
 */
using System;
using System.Windows.Forms;

namespace TelleZa.QUAVETIA.MMG.Facade.Forms
{
    public class CertificateForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lbInfoMessage;
        private System.Windows.Forms.Label lbMittenteValue;
        private System.Windows.Forms.Label lbMittente;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Button btnConferma;
        private System.Windows.Forms.TextBox txtPassword;


        /// <summary>
        /// Still readable after the dialog closes, as long as the form has not been disposed yet.
        /// </summary>
        public string TxtPassword
        {
            get { return txtPassword.Text; }
        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CertificateForm(String medico)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            lbMittenteValue.Text = medico;
        }

        private void btnConferma_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so its fields
            // are still there for the caller.
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnConferma = new System.Windows.Forms.Button();
            this.lbInfoMessage = new System.Windows.Forms.Label();
            this.lbMittenteValue = new System.Windows.Forms.Label();
            this.lbMittente = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPassword.Location = new System.Drawing.Point(13, 105);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(78, 22);
            this.lbPassword.TabIndex = 1;
            this.lbPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(17, 130);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(242, 22);
            this.txtPassword.TabIndex = 3;
            // 
            // btnConferma
            // 
            this.btnConferma.Location = new System.Drawing.Point(17, 166);
            this.btnConferma.Name = "btnConferma";
            this.btnConferma.Size = new System.Drawing.Size(110, 40);
            this.btnConferma.TabIndex = 4;
            this.btnConferma.Text = "Conferma";
            this.btnConferma.UseVisualStyleBackColor = true;
            this.btnConferma.Click += new System.EventHandler(this.btnConferma_Click);
            // 
            // lbInfoMessage
            // 
            this.lbInfoMessage.AutoSize = true;
            this.lbInfoMessage.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInfoMessage.Location = new System.Drawing.Point(13, 16);
            this.lbInfoMessage.Name = "lbInfoMessage";
            this.lbInfoMessage.Size = new System.Drawing.Size(332, 16);
            this.lbInfoMessage.TabIndex = 6;
            this.lbInfoMessage.Text = "Inserire la password del certificato di autenticazione";
            // 
            // lbMittenteValue
            // 
            this.lbMittenteValue.AutoSize = true;
            this.lbMittenteValue.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittenteValue.Location = new System.Drawing.Point(14, 73);
            this.lbMittenteValue.Name = "lbMittenteValue";
            this.lbMittenteValue.Size = new System.Drawing.Size(13, 16);
            this.lbMittenteValue.TabIndex = 8;
            this.lbMittenteValue.Text = "-";
            // 
            // lbMittente
            // 
            this.lbMittente.AutoSize = true;
            this.lbMittente.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittente.Location = new System.Drawing.Point(13, 45);
            this.lbMittente.Name = "lbMittente";
            this.lbMittente.Size = new System.Drawing.Size(61, 22);
            this.lbMittente.TabIndex = 7;
            this.lbMittente.Text = "Medico";
            // 
            // CertificateForm
            // 
            this.AcceptButton = this.btnConferma;
            this.ClientSize = new System.Drawing.Size(354, 218);
            this.Controls.Add(this.lbMittenteValue);
            this.Controls.Add(this.lbMittente);
            this.Controls.Add(this.lbInfoMessage);
            this.Controls.Add(this.btnConferma);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lbPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertificateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Autenticazione medico";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
