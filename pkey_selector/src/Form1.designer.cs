namespace pkey_selector
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : global::System.Windows.Forms.Form
    {

        // Form 覆寫 Dispose 以清除元件清單。
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // 為 Windows Form 設計工具的必要項
        private System.ComponentModel.IContainer components;

        // 注意: 以下為 Windows Form 設計器所需的程序
        // 可以使用 Windows Form 設計器進行修改。
        // 請勿使用程式碼編輯器進行修改。
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Label1 = new global::System.Windows.Forms.Label();
            rbNorthern = new global::System.Windows.Forms.RadioButton();
            rbCentral = new global::System.Windows.Forms.RadioButton();
            rbSouthern = new global::System.Windows.Forms.RadioButton();
            Button1 = new global::System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new global::System.Drawing.Point(46, 34);
            Label1.Name = "Label1";
            Label1.Size = new global::System.Drawing.Size(94, 13);
            Label1.TabIndex = 0;
            Label1.Text = "請選擇安裝地區:";
            // 
            // rbNorthern
            // 
            rbNorthern.AutoSize = true;
            rbNorthern.Location = new global::System.Drawing.Point(155, 32);
            rbNorthern.Name = "rbNorthern";
            rbNorthern.Size = new global::System.Drawing.Size(49, 17);
            rbNorthern.TabIndex = 3;
            rbNorthern.TabStop = true;
            rbNorthern.Text = "北部";
            rbNorthern.UseVisualStyleBackColor = true;
            // 
            // rbCentral
            // 
            rbCentral.AutoSize = true;
            rbCentral.Location = new global::System.Drawing.Point(155, 55);
            rbCentral.Name = "rbCentral";
            rbCentral.Size = new global::System.Drawing.Size(49, 17);
            rbCentral.TabIndex = 4;
            rbCentral.TabStop = true;
            rbCentral.Text = "中部";
            rbCentral.UseVisualStyleBackColor = true;
            // 
            // rbSouthern
            // 
            rbSouthern.AutoSize = true;
            rbSouthern.Location = new global::System.Drawing.Point(155, 78);
            rbSouthern.Name = "rbSouthern";
            rbSouthern.Size = new global::System.Drawing.Size(49, 17);
            rbSouthern.TabIndex = 5;
            rbSouthern.TabStop = true;
            rbSouthern.Text = "南部";
            rbSouthern.UseVisualStyleBackColor = true;
            // 
            // Button1
            // 
            Button1.Location = new global::System.Drawing.Point(82, 134);
            Button1.Name = "Button1";
            Button1.Size = new global::System.Drawing.Size(75, 23);
            Button1.TabIndex = 6;
            Button1.Text = "確定";
            Button1.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            AcceptButton = Button1;
            AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(256, 169);
            Controls.Add(Button1);
            Controls.Add(rbSouthern);
            Controls.Add(rbCentral);
            Controls.Add(rbNorthern);
            Controls.Add(Label1);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "Form1";
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "PKey Installation";
            ResumeLayout(false);
            PerformLayout();
        }

        private global::System.Windows.Forms.Label _Label1;

        internal virtual global::System.Windows.Forms.Label Label1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private global::System.Windows.Forms.RadioButton _rbNorthern;

        internal virtual global::System.Windows.Forms.RadioButton rbNorthern
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rbNorthern;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rbNorthern = value;
            }
        }

        private global::System.Windows.Forms.RadioButton _rbCentral;

        internal virtual global::System.Windows.Forms.RadioButton rbCentral
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rbCentral;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rbCentral = value;
            }
        }

        private global::System.Windows.Forms.RadioButton _rbSouthern;

        internal virtual global::System.Windows.Forms.RadioButton rbSouthern
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rbSouthern;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rbSouthern = value;
            }
        }

        private global::System.Windows.Forms.Button _Button1;

        internal virtual global::System.Windows.Forms.Button Button1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Button1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler eventHandler = Button1_Click;
                if (_Button1 != null)
                {
                    _Button1.Click -= eventHandler;
                }

                _Button1 = value;
                if (_Button1 != null)
                {
                    _Button1.Click += eventHandler;
                }
            }
        }
    }
}
