namespace Dalvato.Tools.LayoutObjectsLibrary.ParametersWidget
{
    partial class ParametersControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblLabel = new System.Windows.Forms.Label();
            this.lblReadValue = new System.Windows.Forms.Label();
            this.lblWriteValue = new System.Windows.Forms.Label();
            this.tbx1Label = new System.Windows.Forms.TextBox();
            this.tbx1Write = new System.Windows.Forms.TextBox();
            this.tbx1Read = new System.Windows.Forms.TextBox();
            this.cbx1 = new System.Windows.Forms.CheckBox();
            this.lblWriteSel = new System.Windows.Forms.Label();
            this.cbx2 = new System.Windows.Forms.CheckBox();
            this.tbx2Read = new System.Windows.Forms.TextBox();
            this.tbx2Write = new System.Windows.Forms.TextBox();
            this.tbx2Label = new System.Windows.Forms.TextBox();
            this.cbx3 = new System.Windows.Forms.CheckBox();
            this.tbx3Read = new System.Windows.Forms.TextBox();
            this.tbx3Write = new System.Windows.Forms.TextBox();
            this.tbx3label = new System.Windows.Forms.TextBox();
            this.btnWrite = new System.Windows.Forms.Button();
            this.cbx4 = new System.Windows.Forms.CheckBox();
            this.tbx4Read = new System.Windows.Forms.TextBox();
            this.tbx4Write = new System.Windows.Forms.TextBox();
            this.tbx4Label = new System.Windows.Forms.TextBox();
            this.cbx5 = new System.Windows.Forms.CheckBox();
            this.tbx5Read = new System.Windows.Forms.TextBox();
            this.tbx5Write = new System.Windows.Forms.TextBox();
            this.tbx5Label = new System.Windows.Forms.TextBox();
            this.cbx6 = new System.Windows.Forms.CheckBox();
            this.tbx6Read = new System.Windows.Forms.TextBox();
            this.tbx6Write = new System.Windows.Forms.TextBox();
            this.tbx6Label = new System.Windows.Forms.TextBox();
            this.cbx7 = new System.Windows.Forms.CheckBox();
            this.tbx7Read = new System.Windows.Forms.TextBox();
            this.tbx7Write = new System.Windows.Forms.TextBox();
            this.tbx7Label = new System.Windows.Forms.TextBox();
            this.cbx8 = new System.Windows.Forms.CheckBox();
            this.tbx8Read = new System.Windows.Forms.TextBox();
            this.tbx8Write = new System.Windows.Forms.TextBox();
            this.tbx8Label = new System.Windows.Forms.TextBox();
            this.cbx9 = new System.Windows.Forms.CheckBox();
            this.tbx9Read = new System.Windows.Forms.TextBox();
            this.tbx9Write = new System.Windows.Forms.TextBox();
            this.tbx9Label = new System.Windows.Forms.TextBox();
            this.cbx10 = new System.Windows.Forms.CheckBox();
            this.tbx10Read = new System.Windows.Forms.TextBox();
            this.tbx10Write = new System.Windows.Forms.TextBox();
            this.tbx10Label = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(120, 17);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(33, 13);
            this.lblLabel.TabIndex = 0;
            this.lblLabel.Text = "Label";
            // 
            // lblReadValue
            // 
            this.lblReadValue.AutoSize = true;
            this.lblReadValue.Location = new System.Drawing.Point(201, 17);
            this.lblReadValue.Name = "lblReadValue";
            this.lblReadValue.Size = new System.Drawing.Size(63, 13);
            this.lblReadValue.TabIndex = 1;
            this.lblReadValue.Text = "Read Value";
            // 
            // lblWriteValue
            // 
            this.lblWriteValue.AutoSize = true;
            this.lblWriteValue.Location = new System.Drawing.Point(300, 17);
            this.lblWriteValue.Name = "lblWriteValue";
            this.lblWriteValue.Size = new System.Drawing.Size(62, 13);
            this.lblWriteValue.TabIndex = 2;
            this.lblWriteValue.Text = "Write Value";
            // 
            // tbx1Label
            // 
            this.tbx1Label.Location = new System.Drawing.Point(95, 33);
            this.tbx1Label.Name = "tbx1Label";
            this.tbx1Label.Size = new System.Drawing.Size(82, 20);
            this.tbx1Label.TabIndex = 3;
            // 
            // tbx1Write
            // 
            this.tbx1Write.Location = new System.Drawing.Point(291, 33);
            this.tbx1Write.Name = "tbx1Write";
            this.tbx1Write.Size = new System.Drawing.Size(82, 20);
            this.tbx1Write.TabIndex = 9;
            // 
            // tbx1Read
            // 
            this.tbx1Read.Location = new System.Drawing.Point(193, 33);
            this.tbx1Read.Name = "tbx1Read";
            this.tbx1Read.Size = new System.Drawing.Size(82, 20);
            this.tbx1Read.TabIndex = 10;
            // 
            // cbx1
            // 
            this.cbx1.AutoSize = true;
            this.cbx1.Location = new System.Drawing.Point(57, 35);
            this.cbx1.Name = "cbx1";
            this.cbx1.Size = new System.Drawing.Size(32, 17);
            this.cbx1.TabIndex = 11;
            this.cbx1.Text = "1";
            this.cbx1.UseVisualStyleBackColor = true;
            // 
            // lblWriteSel
            // 
            this.lblWriteSel.AutoSize = true;
            this.lblWriteSel.Location = new System.Drawing.Point(11, 17);
            this.lblWriteSel.Name = "lblWriteSel";
            this.lblWriteSel.Size = new System.Drawing.Size(77, 13);
            this.lblWriteSel.TabIndex = 12;
            this.lblWriteSel.Text = "Write Selected";
            // 
            // cbx2
            // 
            this.cbx2.AutoSize = true;
            this.cbx2.Location = new System.Drawing.Point(57, 61);
            this.cbx2.Name = "cbx2";
            this.cbx2.Size = new System.Drawing.Size(32, 17);
            this.cbx2.TabIndex = 16;
            this.cbx2.Text = "2";
            this.cbx2.UseVisualStyleBackColor = true;
            // 
            // tbx2Read
            // 
            this.tbx2Read.Location = new System.Drawing.Point(193, 59);
            this.tbx2Read.Name = "tbx2Read";
            this.tbx2Read.Size = new System.Drawing.Size(82, 20);
            this.tbx2Read.TabIndex = 15;
            // 
            // tbx2Write
            // 
            this.tbx2Write.Location = new System.Drawing.Point(291, 59);
            this.tbx2Write.Name = "tbx2Write";
            this.tbx2Write.Size = new System.Drawing.Size(82, 20);
            this.tbx2Write.TabIndex = 14;
            // 
            // tbx2Label
            // 
            this.tbx2Label.Location = new System.Drawing.Point(95, 59);
            this.tbx2Label.Name = "tbx2Label";
            this.tbx2Label.Size = new System.Drawing.Size(82, 20);
            this.tbx2Label.TabIndex = 13;
            // 
            // cbx3
            // 
            this.cbx3.AutoSize = true;
            this.cbx3.Location = new System.Drawing.Point(57, 87);
            this.cbx3.Name = "cbx3";
            this.cbx3.Size = new System.Drawing.Size(32, 17);
            this.cbx3.TabIndex = 20;
            this.cbx3.Text = "3";
            this.cbx3.UseVisualStyleBackColor = true;
            // 
            // tbx3Read
            // 
            this.tbx3Read.Location = new System.Drawing.Point(193, 85);
            this.tbx3Read.Name = "tbx3Read";
            this.tbx3Read.Size = new System.Drawing.Size(82, 20);
            this.tbx3Read.TabIndex = 19;
            // 
            // tbx3Write
            // 
            this.tbx3Write.Location = new System.Drawing.Point(291, 85);
            this.tbx3Write.Name = "tbx3Write";
            this.tbx3Write.Size = new System.Drawing.Size(82, 20);
            this.tbx3Write.TabIndex = 18;
            // 
            // tbx3label
            // 
            this.tbx3label.Location = new System.Drawing.Point(95, 85);
            this.tbx3label.Name = "tbx3label";
            this.tbx3label.Size = new System.Drawing.Size(82, 20);
            this.tbx3label.TabIndex = 17;
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(9, 36);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(42, 250);
            this.btnWrite.TabIndex = 21;
            this.btnWrite.Text = "Write";
            this.btnWrite.UseVisualStyleBackColor = true;
            // 
            // cbx4
            // 
            this.cbx4.AutoSize = true;
            this.cbx4.Location = new System.Drawing.Point(57, 113);
            this.cbx4.Name = "cbx4";
            this.cbx4.Size = new System.Drawing.Size(32, 17);
            this.cbx4.TabIndex = 25;
            this.cbx4.Text = "4";
            this.cbx4.UseVisualStyleBackColor = true;
            // 
            // tbx4Read
            // 
            this.tbx4Read.Location = new System.Drawing.Point(193, 111);
            this.tbx4Read.Name = "tbx4Read";
            this.tbx4Read.Size = new System.Drawing.Size(82, 20);
            this.tbx4Read.TabIndex = 24;
            // 
            // tbx4Write
            // 
            this.tbx4Write.Location = new System.Drawing.Point(291, 111);
            this.tbx4Write.Name = "tbx4Write";
            this.tbx4Write.Size = new System.Drawing.Size(82, 20);
            this.tbx4Write.TabIndex = 23;
            // 
            // tbx4Label
            // 
            this.tbx4Label.Location = new System.Drawing.Point(95, 111);
            this.tbx4Label.Name = "tbx4Label";
            this.tbx4Label.Size = new System.Drawing.Size(82, 20);
            this.tbx4Label.TabIndex = 22;
            // 
            // cbx5
            // 
            this.cbx5.AutoSize = true;
            this.cbx5.Location = new System.Drawing.Point(57, 139);
            this.cbx5.Name = "cbx5";
            this.cbx5.Size = new System.Drawing.Size(32, 17);
            this.cbx5.TabIndex = 29;
            this.cbx5.Text = "5";
            this.cbx5.UseVisualStyleBackColor = true;
            // 
            // tbx5Read
            // 
            this.tbx5Read.Location = new System.Drawing.Point(193, 137);
            this.tbx5Read.Name = "tbx5Read";
            this.tbx5Read.Size = new System.Drawing.Size(82, 20);
            this.tbx5Read.TabIndex = 28;
            // 
            // tbx5Write
            // 
            this.tbx5Write.Location = new System.Drawing.Point(291, 137);
            this.tbx5Write.Name = "tbx5Write";
            this.tbx5Write.Size = new System.Drawing.Size(82, 20);
            this.tbx5Write.TabIndex = 27;
            // 
            // tbx5Label
            // 
            this.tbx5Label.Location = new System.Drawing.Point(95, 137);
            this.tbx5Label.Name = "tbx5Label";
            this.tbx5Label.Size = new System.Drawing.Size(82, 20);
            this.tbx5Label.TabIndex = 26;
            // 
            // cbx6
            // 
            this.cbx6.AutoSize = true;
            this.cbx6.Location = new System.Drawing.Point(57, 165);
            this.cbx6.Name = "cbx6";
            this.cbx6.Size = new System.Drawing.Size(32, 17);
            this.cbx6.TabIndex = 33;
            this.cbx6.Text = "6";
            this.cbx6.UseVisualStyleBackColor = true;
            // 
            // tbx6Read
            // 
            this.tbx6Read.Location = new System.Drawing.Point(193, 163);
            this.tbx6Read.Name = "tbx6Read";
            this.tbx6Read.Size = new System.Drawing.Size(82, 20);
            this.tbx6Read.TabIndex = 32;
            // 
            // tbx6Write
            // 
            this.tbx6Write.Location = new System.Drawing.Point(291, 163);
            this.tbx6Write.Name = "tbx6Write";
            this.tbx6Write.Size = new System.Drawing.Size(82, 20);
            this.tbx6Write.TabIndex = 31;
            // 
            // tbx6Label
            // 
            this.tbx6Label.Location = new System.Drawing.Point(95, 163);
            this.tbx6Label.Name = "tbx6Label";
            this.tbx6Label.Size = new System.Drawing.Size(82, 20);
            this.tbx6Label.TabIndex = 30;
            // 
            // cbx7
            // 
            this.cbx7.AutoSize = true;
            this.cbx7.Location = new System.Drawing.Point(57, 191);
            this.cbx7.Name = "cbx7";
            this.cbx7.Size = new System.Drawing.Size(32, 17);
            this.cbx7.TabIndex = 37;
            this.cbx7.Text = "7";
            this.cbx7.UseVisualStyleBackColor = true;
            // 
            // tbx7Read
            // 
            this.tbx7Read.Location = new System.Drawing.Point(193, 189);
            this.tbx7Read.Name = "tbx7Read";
            this.tbx7Read.Size = new System.Drawing.Size(82, 20);
            this.tbx7Read.TabIndex = 36;
            // 
            // tbx7Write
            // 
            this.tbx7Write.Location = new System.Drawing.Point(291, 189);
            this.tbx7Write.Name = "tbx7Write";
            this.tbx7Write.Size = new System.Drawing.Size(82, 20);
            this.tbx7Write.TabIndex = 35;
            // 
            // tbx7Label
            // 
            this.tbx7Label.Location = new System.Drawing.Point(95, 189);
            this.tbx7Label.Name = "tbx7Label";
            this.tbx7Label.Size = new System.Drawing.Size(82, 20);
            this.tbx7Label.TabIndex = 34;
            // 
            // cbx8
            // 
            this.cbx8.AutoSize = true;
            this.cbx8.Location = new System.Drawing.Point(57, 217);
            this.cbx8.Name = "cbx8";
            this.cbx8.Size = new System.Drawing.Size(32, 17);
            this.cbx8.TabIndex = 41;
            this.cbx8.Text = "8";
            this.cbx8.UseVisualStyleBackColor = true;
            // 
            // tbx8Read
            // 
            this.tbx8Read.Location = new System.Drawing.Point(193, 215);
            this.tbx8Read.Name = "tbx8Read";
            this.tbx8Read.Size = new System.Drawing.Size(82, 20);
            this.tbx8Read.TabIndex = 40;
            // 
            // tbx8Write
            // 
            this.tbx8Write.Location = new System.Drawing.Point(291, 215);
            this.tbx8Write.Name = "tbx8Write";
            this.tbx8Write.Size = new System.Drawing.Size(82, 20);
            this.tbx8Write.TabIndex = 39;
            // 
            // tbx8Label
            // 
            this.tbx8Label.Location = new System.Drawing.Point(95, 215);
            this.tbx8Label.Name = "tbx8Label";
            this.tbx8Label.Size = new System.Drawing.Size(82, 20);
            this.tbx8Label.TabIndex = 38;
            // 
            // cbx9
            // 
            this.cbx9.AutoSize = true;
            this.cbx9.Location = new System.Drawing.Point(57, 243);
            this.cbx9.Name = "cbx9";
            this.cbx9.Size = new System.Drawing.Size(32, 17);
            this.cbx9.TabIndex = 45;
            this.cbx9.Text = "9";
            this.cbx9.UseVisualStyleBackColor = true;
            // 
            // tbx9Read
            // 
            this.tbx9Read.Location = new System.Drawing.Point(193, 241);
            this.tbx9Read.Name = "tbx9Read";
            this.tbx9Read.Size = new System.Drawing.Size(82, 20);
            this.tbx9Read.TabIndex = 44;
            // 
            // tbx9Write
            // 
            this.tbx9Write.Location = new System.Drawing.Point(291, 241);
            this.tbx9Write.Name = "tbx9Write";
            this.tbx9Write.Size = new System.Drawing.Size(82, 20);
            this.tbx9Write.TabIndex = 43;
            // 
            // tbx9Label
            // 
            this.tbx9Label.Location = new System.Drawing.Point(95, 241);
            this.tbx9Label.Name = "tbx9Label";
            this.tbx9Label.Size = new System.Drawing.Size(82, 20);
            this.tbx9Label.TabIndex = 42;
            // 
            // cbx10
            // 
            this.cbx10.AutoSize = true;
            this.cbx10.Location = new System.Drawing.Point(57, 269);
            this.cbx10.Name = "cbx10";
            this.cbx10.Size = new System.Drawing.Size(38, 17);
            this.cbx10.TabIndex = 49;
            this.cbx10.Text = "10";
            this.cbx10.UseVisualStyleBackColor = true;
            // 
            // tbx10Read
            // 
            this.tbx10Read.Location = new System.Drawing.Point(193, 267);
            this.tbx10Read.Name = "tbx10Read";
            this.tbx10Read.Size = new System.Drawing.Size(82, 20);
            this.tbx10Read.TabIndex = 48;
            // 
            // tbx10Write
            // 
            this.tbx10Write.Location = new System.Drawing.Point(291, 267);
            this.tbx10Write.Name = "tbx10Write";
            this.tbx10Write.Size = new System.Drawing.Size(82, 20);
            this.tbx10Write.TabIndex = 47;
            // 
            // tbx10Label
            // 
            this.tbx10Label.Location = new System.Drawing.Point(95, 267);
            this.tbx10Label.Name = "tbx10Label";
            this.tbx10Label.Size = new System.Drawing.Size(82, 20);
            this.tbx10Label.TabIndex = 46;
            // 
            // ParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cbx10);
            this.Controls.Add(this.tbx10Read);
            this.Controls.Add(this.tbx10Write);
            this.Controls.Add(this.tbx10Label);
            this.Controls.Add(this.cbx9);
            this.Controls.Add(this.tbx9Read);
            this.Controls.Add(this.tbx9Write);
            this.Controls.Add(this.tbx9Label);
            this.Controls.Add(this.cbx8);
            this.Controls.Add(this.tbx8Read);
            this.Controls.Add(this.tbx8Write);
            this.Controls.Add(this.tbx8Label);
            this.Controls.Add(this.cbx7);
            this.Controls.Add(this.tbx7Read);
            this.Controls.Add(this.tbx7Write);
            this.Controls.Add(this.tbx7Label);
            this.Controls.Add(this.cbx6);
            this.Controls.Add(this.tbx6Read);
            this.Controls.Add(this.tbx6Write);
            this.Controls.Add(this.tbx6Label);
            this.Controls.Add(this.cbx5);
            this.Controls.Add(this.tbx5Read);
            this.Controls.Add(this.tbx5Write);
            this.Controls.Add(this.tbx5Label);
            this.Controls.Add(this.cbx4);
            this.Controls.Add(this.tbx4Read);
            this.Controls.Add(this.tbx4Write);
            this.Controls.Add(this.tbx4Label);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.cbx3);
            this.Controls.Add(this.tbx3Read);
            this.Controls.Add(this.tbx3Write);
            this.Controls.Add(this.tbx3label);
            this.Controls.Add(this.cbx2);
            this.Controls.Add(this.tbx2Read);
            this.Controls.Add(this.tbx2Write);
            this.Controls.Add(this.tbx2Label);
            this.Controls.Add(this.lblWriteSel);
            this.Controls.Add(this.cbx1);
            this.Controls.Add(this.tbx1Read);
            this.Controls.Add(this.tbx1Write);
            this.Controls.Add(this.tbx1Label);
            this.Controls.Add(this.lblWriteValue);
            this.Controls.Add(this.lblReadValue);
            this.Controls.Add(this.lblLabel);
            this.Name = "ParametersControl";
            this.Size = new System.Drawing.Size(380, 294);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.ParametersControl_QueryContinueDrag);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.ParametersControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ParametersControl_DragDrop);
            this.DragLeave += new System.EventHandler(this.ParametersControl_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ParametersControl_GiveFeedback);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ParametersControl_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.Label lblReadValue;
        private System.Windows.Forms.Label lblWriteValue;
        private System.Windows.Forms.TextBox tbx1Label;
        private System.Windows.Forms.TextBox tbx1Write;
        private System.Windows.Forms.TextBox tbx1Read;
        private System.Windows.Forms.CheckBox cbx1;
        private System.Windows.Forms.Label lblWriteSel;
        private System.Windows.Forms.CheckBox cbx2;
        private System.Windows.Forms.TextBox tbx2Read;
        private System.Windows.Forms.TextBox tbx2Write;
        private System.Windows.Forms.TextBox tbx2Label;
        private System.Windows.Forms.CheckBox cbx3;
        private System.Windows.Forms.TextBox tbx3Read;
        private System.Windows.Forms.TextBox tbx3Write;
        private System.Windows.Forms.TextBox tbx3label;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.CheckBox cbx4;
        private System.Windows.Forms.TextBox tbx4Read;
        private System.Windows.Forms.TextBox tbx4Write;
        private System.Windows.Forms.TextBox tbx4Label;
        private System.Windows.Forms.CheckBox cbx5;
        private System.Windows.Forms.TextBox tbx5Read;
        private System.Windows.Forms.TextBox tbx5Write;
        private System.Windows.Forms.TextBox tbx5Label;
        private System.Windows.Forms.CheckBox cbx6;
        private System.Windows.Forms.TextBox tbx6Read;
        private System.Windows.Forms.TextBox tbx6Write;
        private System.Windows.Forms.TextBox tbx6Label;
        private System.Windows.Forms.CheckBox cbx7;
        private System.Windows.Forms.TextBox tbx7Read;
        private System.Windows.Forms.TextBox tbx7Write;
        private System.Windows.Forms.TextBox tbx7Label;
        private System.Windows.Forms.CheckBox cbx8;
        private System.Windows.Forms.TextBox tbx8Read;
        private System.Windows.Forms.TextBox tbx8Write;
        private System.Windows.Forms.TextBox tbx8Label;
        private System.Windows.Forms.CheckBox cbx9;
        private System.Windows.Forms.TextBox tbx9Read;
        private System.Windows.Forms.TextBox tbx9Write;
        private System.Windows.Forms.TextBox tbx9Label;
        private System.Windows.Forms.CheckBox cbx10;
        private System.Windows.Forms.TextBox tbx10Read;
        private System.Windows.Forms.TextBox tbx10Write;
        private System.Windows.Forms.TextBox tbx10Label;
    }
}
