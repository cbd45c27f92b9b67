/*
 * Modal dialog in which a medico changes their password through the web service. Confirm first
 * checks the three fields locally and then calls changePassword. On success it sets ChangePwdOk,
 * installs any certificate sent back in the response using the new password, and closes. On
 * failure it turns the server error code into a warning and stays open so the user can try again.
 * Annulla also just closes the form, so callers read ChangePwdOk after the dialog returns to tell
 * a completed change from a cancel.
 */
using System;
using System.Windows.Forms;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using TelleZa.QUAVETIA.MMG.ServiceLayer;

namespace TelleZa.QUAVETIA.MMG.Facade.Forms
{
    public class ChangePasswordForm : System.Windows.Forms.Form
    {
        private string _medico;
        /// <summary>
        /// Stays false unless the service reports success. The cancel button and every error path
        /// leave it false.
        /// </summary>
        private bool _changePwdOk;
        private System.Windows.Forms.Label lbMittenteValue;
        private System.Windows.Forms.Label lbMittente;
        private System.Windows.Forms.TextBox txtPasswordCorrente;
        private System.Windows.Forms.Label lbPasswordCorrente;
        private System.Windows.Forms.TextBox txtNuovaPassword;
        private System.Windows.Forms.Label lbNuovaPassword;
        private System.Windows.Forms.Label lbConfNuovaPassword;
        private System.Windows.Forms.TextBox txtConfNuovaPassword;
        private System.Windows.Forms.Button btnConferma;
        private System.Windows.Forms.Button btnAnnulla;


        public string TxtPasswordCorrente
        {
            get { return txtPasswordCorrente.Text; }
        }

        public string TxtNuovaPassword
        {
           get { return txtNuovaPassword.Text; }
        }

        public string TxtConfNuovaPassword
        {
            get { return txtConfNuovaPassword.Text; }
        }

        public string Medico
        {
            get { return _medico; }
        }


        public bool ChangePwdOk
        {
            get { return _changePwdOk; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ChangePasswordForm(String medico)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The same value is shown on screen and kept for the service call, the certificate
            // install and the log lines.
            lbMittenteValue.Text = _medico = medico;
            _changePwdOk = false;
        }

        private void btnConferma_Click(object sender, EventArgs e)
        {
            #region Handler per la cattura dell'evento 'clic' sul pulsante OK
            try
            {
                // The local checks run in order, and only the first one that fails is reported.
                // Example: current "a", new "a", confirm "b" gives the same-password warning, not
                // the confirmation mismatch.
                if (txtPasswordCorrente.Text == String.Empty || txtNuovaPassword.Text == String.Empty || txtConfNuovaPassword.Text == String.Empty)
                {
                    MessageBox.Show("Impossibile procedere. Compilare tutti i campi del modulo.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtPasswordCorrente.Text == txtNuovaPassword.Text)
                {
                    MessageBox.Show("Impossibile procedere. La nuova password non può essere uguale alla precedente.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(txtNuovaPassword.Text != txtConfNuovaPassword.Text)
                {
                    MessageBox.Show("Impossibile procedere. La nuova password non corrisponde alla password di conferma.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The proxy is disposed when this block ends, also when an exception leaves
                    // it.
                    using (MmgWebService proxyService = new MmgWebService())
                    {
                        MMG.ServiceLayer.ServiceReference.changePasswordResponseDTO response = proxyService.changePassword(_medico, txtPasswordCorrente.Text, txtNuovaPassword.Text);
                        
                        if (response.changePasswordOk == true)
                        {
                            // Set before the certificate step. If the install below throws,
                            // ChangePwdOk is still true, the catch shows the generic message, and
                            // the form stays open.
                            _changePwdOk = true;

                            MessageBox.Show("Cambio password eseguito con successo.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            Global.Logger.Info("Change password for " + _medico + " completed");

                            // check certificate
                            if (response.certificate != null && response.certificate.Length > 0)
                            {
                                // The certificate is first opened with the new password. If that
                                // fails, InstallX509Certificate asks for the password again
                                // through CertificateForm.
                                CertificateManager.InstallX509Certificate(response.certificate, _medico, txtNuovaPassword.Text);
                            }

                            Close();
                        }
                        else
                        {
                            Global.Logger.Error(String.Format("Autenticazione utente. Change password KO. Code: {0} - Message: {1}", response.errorInfo.errorCode, response.errorInfo.errorMessage));
                            // Only three error codes get their own message. Any other code gets
                            // the generic one. In every case the form stays open for another
                            // attempt.
                            switch (response.errorInfo.errorCode)
                            {
                                case (int)Enumerators.EnumError.WRONG_PWD_MATCH:
                                    MessageBox.Show("Impossibile procedere. La nuova password non può essere uguale alla precedente.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                case (int)Enumerators.EnumError.WRONG_PWD_FORMAT:
                                    MessageBox.Show("Impossibile procedere. La nuova password non è conforme ai criteri di complessità minimi. Inserire una nuova password.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                case (int)Enumerators.EnumError.OLD_PASSWORD_USED:
                                    MessageBox.Show("Impossibile procedere. La nuova password è già stata utilizzata in precedenza. Inserire una nuova password.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;

                                default:
                                    MessageBox.Show("Impossibile procedere. Errore imprevisto.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends up here, whether from the service call or from the
                // certificate install. It is shown as the generic message without being logged.
                MessageBox.Show("Impossibile procedere. Errore imprevisto.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #endregion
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
            this.txtPasswordCorrente = new System.Windows.Forms.TextBox();
            this.lbPasswordCorrente = new System.Windows.Forms.Label();
            this.txtNuovaPassword = new System.Windows.Forms.TextBox();
            this.lbNuovaPassword = new System.Windows.Forms.Label();
            this.lbConfNuovaPassword = new System.Windows.Forms.Label();
            this.txtConfNuovaPassword = new System.Windows.Forms.TextBox();
            this.btnConferma = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbMittenteValue
            // 
            this.lbMittenteValue.AutoSize = true;
            this.lbMittenteValue.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittenteValue.Location = new System.Drawing.Point(31, 55);
            this.lbMittenteValue.Name = "lbMittenteValue";
            this.lbMittenteValue.Size = new System.Drawing.Size(13, 16);
            this.lbMittenteValue.TabIndex = 10;
            this.lbMittenteValue.Text = "-";
            // 
            // lbMittente
            // 
            this.lbMittente.AutoSize = true;
            this.lbMittente.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMittente.Location = new System.Drawing.Point(30, 23);
            this.lbMittente.Name = "lbMittente";
            this.lbMittente.Size = new System.Drawing.Size(61, 22);
            this.lbMittente.TabIndex = 9;
            this.lbMittente.Text = "Medico";
            // 
            // txtPasswordCorrente
            // 
            this.txtPasswordCorrente.Location = new System.Drawing.Point(34, 125);
            this.txtPasswordCorrente.Name = "txtPasswordCorrente";
            this.txtPasswordCorrente.PasswordChar = '*';
            this.txtPasswordCorrente.Size = new System.Drawing.Size(242, 22);
            this.txtPasswordCorrente.TabIndex = 12;
            // 
            // lbPasswordCorrente
            // 
            this.lbPasswordCorrente.AutoSize = true;
            this.lbPasswordCorrente.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPasswordCorrente.Location = new System.Drawing.Point(30, 100);
            this.lbPasswordCorrente.Name = "lbPasswordCorrente";
            this.lbPasswordCorrente.Size = new System.Drawing.Size(141, 22);
            this.lbPasswordCorrente.TabIndex = 11;
            this.lbPasswordCorrente.Text = "Password corrente";
            // 
            // txtNuovaPassword
            // 
            this.txtNuovaPassword.Location = new System.Drawing.Point(34, 191);
            this.txtNuovaPassword.Name = "txtNuovaPassword";
            this.txtNuovaPassword.PasswordChar = '*';
            this.txtNuovaPassword.Size = new System.Drawing.Size(242, 22);
            this.txtNuovaPassword.TabIndex = 14;
            // 
            // lbNuovaPassword
            // 
            this.lbNuovaPassword.AutoSize = true;
            this.lbNuovaPassword.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNuovaPassword.Location = new System.Drawing.Point(30, 166);
            this.lbNuovaPassword.Name = "lbNuovaPassword";
            this.lbNuovaPassword.Size = new System.Drawing.Size(126, 22);
            this.lbNuovaPassword.TabIndex = 13;
            this.lbNuovaPassword.Text = "Nuova password";
            // 
            // lbConfNuovaPassword
            // 
            this.lbConfNuovaPassword.AutoSize = true;
            this.lbConfNuovaPassword.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbConfNuovaPassword.Location = new System.Drawing.Point(30, 230);
            this.lbConfNuovaPassword.Name = "lbConfNuovaPassword";
            this.lbConfNuovaPassword.Size = new System.Drawing.Size(196, 22);
            this.lbConfNuovaPassword.TabIndex = 15;
            this.lbConfNuovaPassword.Text = "Conferma nuova password";
            // 
            // txtConfNuovaPassword
            // 
            this.txtConfNuovaPassword.Location = new System.Drawing.Point(34, 255);
            this.txtConfNuovaPassword.Name = "txtConfNuovaPassword";
            this.txtConfNuovaPassword.PasswordChar = '*';
            this.txtConfNuovaPassword.Size = new System.Drawing.Size(242, 22);
            this.txtConfNuovaPassword.TabIndex = 16;
            // 
            // btnConferma
            // 
            this.btnConferma.Location = new System.Drawing.Point(34, 294);
            this.btnConferma.Name = "btnConferma";
            this.btnConferma.Size = new System.Drawing.Size(110, 40);
            this.btnConferma.TabIndex = 17;
            this.btnConferma.Text = "Conferma";
            this.btnConferma.UseVisualStyleBackColor = true;
            this.btnConferma.Click += new System.EventHandler(this.btnConferma_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Location = new System.Drawing.Point(166, 294);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(110, 40);
            this.btnAnnulla.TabIndex = 18;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // ChangePasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 383);
            this.ControlBox = false;
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnConferma);
            this.Controls.Add(this.txtConfNuovaPassword);
            this.Controls.Add(this.lbConfNuovaPassword);
            this.Controls.Add(this.txtNuovaPassword);
            this.Controls.Add(this.lbNuovaPassword);
            this.Controls.Add(this.txtPasswordCorrente);
            this.Controls.Add(this.lbPasswordCorrente);
            this.Controls.Add(this.lbMittenteValue);
            this.Controls.Add(this.lbMittente);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ChangePasswordForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Autenticazione medico - Cambio password";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            // Closes without calling the service, so ChangePwdOk keeps its initial false.
            Global.Logger.Info("User has annulled change password");
            Close();
        }
        #endregion
    }
}
