/*
 * Asks a doctor, named by the string given to the constructor, for a password and checks it
 * against the web service proxy. A valid answer records success and the password expiry date, then
 * closes the form. The caller reads UserAuthenticated, PwdExpireDate and TxtPassword after the
 * form has closed. Cancelling closes the form with the flag still false. The change and
 * forgotten-password buttons hand the doctor to AuthenticationManager or ask the service for a
 * reset, and neither closes the form. Every service call opens and disposes its own proxy.
 */
using System;
using System.Windows.Forms;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using TelleZa.QUAVETIA.MMG.ServiceLayer;

namespace TelleZa.QUAVETIA.MMG.Facade.Forms
{
    public class AuthenticateForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Doctor identifier. It is sent with every service call and also shown in lbMittenteValue.
        /// </summary>
        private string _medico;
        /// <summary>
        /// Only a valid answer in btnConferma_Click sets this to true, so a closed form with false
        /// means the doctor cancelled or closed the window.
        /// </summary>
        private bool _userAuthenticated;
        /// <summary>
        /// Stays default(DateTime) unless a verification succeeded.
        /// </summary>
        private DateTime _pwdExpireDate;
        private System.Windows.Forms.Label lbMittenteValue;
        private System.Windows.Forms.Label lbMittente;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnConferma;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.Button btnCambioPassword;
        private System.Windows.Forms.Button btnPasswordDimenticata;


        /// <summary>
        /// Read straight from the text box, not copied into a field.
        /// </summary>
        public string TxtPassword
        {
            get { return txtPassword.Text; }
        }

        public bool UserAuthenticated
        {
            get { return _userAuthenticated; }
        }

        public DateTime PwdExpireDate
        {
            get { return _pwdExpireDate; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because it creates lbMittenteValue.
        /// </summary>
        public AuthenticateForm(String medico)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The chained assignment stores the identifier and displays the same value.
            lbMittenteValue.Text = _medico = medico;
            _userAuthenticated = false;
        }

        private void btnConferma_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string is refused here; text made only of spaces still goes to
            // the service.
            if (txtPassword.Text == String.Empty)
            {
                MessageBox.Show("Impossibile procedere. Inserire la password.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The using block disposes the proxy even if verifyPassword throws; such exceptions
            // leave the click handler uncaught.
            using (MmgWebService proxyService = new MmgWebService())
            {
                MMG.ServiceLayer.ServiceReference.verifyPasswordResponseDTO response = proxyService.verifyPassword(_medico, txtPassword.Text);

                // On failure the form stays open so the doctor can try again. The service's error
                // code and message go only to the log, and the doctor sees a generic text.
                if (response.valid == true)
                {
                    _userAuthenticated = true;
                    _pwdExpireDate = response.pwdExpireDate;

                    Global.Logger.Info("Verify password for " + _medico + " completed. Password expire date: " + _pwdExpireDate);

                    // AcceptButton is btnConferma, so pressing Enter reaches this path too.
                    Close();
                }
                else
                {
                    Global.Logger.Error(String.Format("Autenticazione utente. Verify password KO. Code: {0} - Message: {1}", response.errorInfo.errorCode, response.errorInfo.errorMessage));
                    MessageBox.Show("Impossibile procedere. Password non valida.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            // Closing here leaves _userAuthenticated false, which is how the caller tells a cancel
            // from a success.
            Global.Logger.Info("User has annulled authentication");
            Close();
        }

        private void btnCambioPassword_Click(object sender, EventArgs e)
        {
            // The result is ignored and the form stays open, so after a change the doctor must
            // still type the password and press Conferma.
            AuthenticationManager.ChangePassword(_medico);
        }

        private void btnPasswordDimenticata_Click(object sender, EventArgs e)
        {
            using (MmgWebService proxyService = new MmgWebService())
            {
                // A reset needs only the identifier; whatever is typed in txtPassword is not sent.
                MMG.ServiceLayer.ServiceReference.resetPasswordResponseDTO response = proxyService.resetPassword(_medico);

                if (response.resetOk == true)
                {
                    Global.Logger.Info("Reset password for " + _medico + " completed");
                    MessageBox.Show("Reset password eseguito con successo.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Global.Logger.Error(String.Format("Autenticazione utente. Reset password KO. Code: {0} - Message: {1}", response.errorInfo.errorCode, response.errorInfo.errorMessage));
                    MessageBox.Show("Impossibile procedere. Errore imprevisto.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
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
            this.lbMittenteValue = new System.Windows.Forms.Label();
            this.lbMittente = new System.Windows.Forms.Label();
            this.lbPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnConferma = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.btnCambioPassword = new System.Windows.Forms.Button();
            this.btnPasswordDimenticata = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbMittenteValue
            // 
            this.lbMittenteValue.AutoSize = true;
            this.lbMittenteValue.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittenteValue.Location = new System.Drawing.Point(14, 44);
            this.lbMittenteValue.Name = "lbMittenteValue";
            this.lbMittenteValue.Size = new System.Drawing.Size(13, 16);
            this.lbMittenteValue.TabIndex = 8;
            this.lbMittenteValue.Text = "-";
            // 
            // lbMittente
            // 
            this.lbMittente.AutoSize = true;
            this.lbMittente.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittente.Location = new System.Drawing.Point(13, 16);
            this.lbMittente.Name = "lbMittente";
            this.lbMittente.Size = new System.Drawing.Size(61, 22);
            this.lbMittente.TabIndex = 7;
            this.lbMittente.Text = "Medico";
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPassword.Location = new System.Drawing.Point(13, 76);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(78, 22);
            this.lbPassword.TabIndex = 1;
            this.lbPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(17, 101);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(242, 22);
            this.txtPassword.TabIndex = 3;
            // 
            // btnConferma
            // 
            this.btnConferma.Location = new System.Drawing.Point(17, 137);
            this.btnConferma.Name = "btnConferma";
            this.btnConferma.Size = new System.Drawing.Size(150, 40);
            this.btnConferma.TabIndex = 4;
            this.btnConferma.Text = "Conferma";
            this.btnConferma.UseVisualStyleBackColor = true;
            this.btnConferma.Click += new System.EventHandler(this.btnConferma_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Location = new System.Drawing.Point(187, 137);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(150, 40);
            this.btnAnnulla.TabIndex = 5;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // btnCambioPassword
            // 
            this.btnCambioPassword.Location = new System.Drawing.Point(17, 187);
            this.btnCambioPassword.Name = "btnCambioPassword";
            this.btnCambioPassword.Size = new System.Drawing.Size(150, 40);
            this.btnCambioPassword.TabIndex = 6;
            this.btnCambioPassword.Text = "Cambio password";
            this.btnCambioPassword.UseVisualStyleBackColor = true;
            this.btnCambioPassword.Click += new System.EventHandler(this.btnCambioPassword_Click);
            // 
            // btnPasswordDimenticata
            // 
            this.btnPasswordDimenticata.Location = new System.Drawing.Point(187, 187);
            this.btnPasswordDimenticata.Name = "btnPasswordDimenticata";
            this.btnPasswordDimenticata.Size = new System.Drawing.Size(150, 40);
            this.btnPasswordDimenticata.TabIndex = 9;
            this.btnPasswordDimenticata.Text = "Password dimenticata";
            this.btnPasswordDimenticata.UseVisualStyleBackColor = true;
            this.btnPasswordDimenticata.Click += new System.EventHandler(this.btnPasswordDimenticata_Click);
            // 
            // AuthenticateForm
            // 
            this.AcceptButton = this.btnConferma;
            this.ClientSize = new System.Drawing.Size(354, 243);
            this.Controls.Add(this.btnPasswordDimenticata);
            this.Controls.Add(this.btnCambioPassword);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnConferma);
            this.Controls.Add(this.lbMittenteValue);
            this.Controls.Add(this.lbMittente);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lbPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Autenticazione medico";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
