namespace BtnBarUpd
{
  partial class FmUpdate
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Timer timer1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      this.components = new System.ComponentModel.Container();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.lbFileName = new System.Windows.Forms.Label();
      this.mmLog = new System.Windows.Forms.TextBox();
      this.btnClose = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // timer1
      // 
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(22, 36);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(504, 23);
      this.progressBar1.TabIndex = 0;
      // 
      // lbFileName
      // 
      this.lbFileName.AutoSize = true;
      this.lbFileName.Location = new System.Drawing.Point(29, 9);
      this.lbFileName.Name = "lbFileName";
      this.lbFileName.Size = new System.Drawing.Size(20, 12);
      this.lbFileName.TabIndex = 1;
      this.lbFileName.Text = ".....";
      // 
      // mmLog
      // 
      this.mmLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.mmLog.Location = new System.Drawing.Point(22, 74);
      this.mmLog.Multiline = true;
      this.mmLog.Name = "mmLog";
      this.mmLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.mmLog.Size = new System.Drawing.Size(504, 101);
      this.mmLog.TabIndex = 2;
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Enabled = false;
      this.btnClose.Location = new System.Drawing.Point(457, 190);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(69, 24);
      this.btnClose.TabIndex = 4;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // FmUpdate
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(554, 235);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.mmLog);
      this.Controls.Add(this.lbFileName);
      this.Controls.Add(this.progressBar1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FmUpdate";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ButtonBar Update";
      this.Shown += new System.EventHandler(this.FmUpdate_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Label lbFileName;
    private System.Windows.Forms.TextBox mmLog;
    private System.Windows.Forms.Button btnClose;
  }
}
