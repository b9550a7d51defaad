namespace MQTT
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.Label Open;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_qianjin;
        private System.Windows.Forms.Button button_zuozhuan;
        private System.Windows.Forms.Button button_youzhuan;
        private System.Windows.Forms.Button button_houtui;
        private System.Windows.Forms.Label label1;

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
            this.Open = new System.Windows.Forms.Label();
            this.button_qianjin = new System.Windows.Forms.Button();
            this.button_zuozhuan = new System.Windows.Forms.Button();
            this.button_youzhuan = new System.Windows.Forms.Button();
            this.button_houtui = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Open
            // 
            this.Open.AutoSize = true;
            this.Open.Location = new System.Drawing.Point(33, 31);
            this.Open.Name = "Open";
            this.Open.Size = new System.Drawing.Size(95, 12);
            this.Open.TabIndex = 0;
            this.Open.Text = "OpenHarmony小车";
            // 
            // button_qianjin
            // 
            this.button_qianjin.Location = new System.Drawing.Point(238, 115);
            this.button_qianjin.Name = "button_qianjin";
            this.button_qianjin.Size = new System.Drawing.Size(75, 23);
            this.button_qianjin.TabIndex = 1;
            this.button_qianjin.Text = "前进";
            this.button_qianjin.UseVisualStyleBackColor = true;
            this.button_qianjin.Click += new System.EventHandler(this.button_click_qianjin);
            // 
            // button_zuozhuan
            // 
            this.button_zuozhuan.Location = new System.Drawing.Point(98, 178);
            this.button_zuozhuan.Name = "button_zuozhuan";
            this.button_zuozhuan.Size = new System.Drawing.Size(75, 23);
            this.button_zuozhuan.TabIndex = 2;
            this.button_zuozhuan.Text = "左转";
            this.button_zuozhuan.UseVisualStyleBackColor = true;
            this.button_zuozhuan.Click += new System.EventHandler(this.button_click_zuozhuan);
            // 
            // button_youzhuan
            // 
            this.button_youzhuan.Location = new System.Drawing.Point(372, 177);
            this.button_youzhuan.Name = "button_youzhuan";
            this.button_youzhuan.Size = new System.Drawing.Size(75, 23);
            this.button_youzhuan.TabIndex = 3;
            this.button_youzhuan.Text = "右转";
            this.button_youzhuan.UseVisualStyleBackColor = true;
            this.button_youzhuan.Click += new System.EventHandler(this.button_click_youzhuan);
            // 
            // button_houtui
            // 
            this.button_houtui.Location = new System.Drawing.Point(238, 246);
            this.button_houtui.Name = "button_houtui";
            this.button_houtui.Size = new System.Drawing.Size(75, 23);
            this.button_houtui.TabIndex = 4;
            this.button_houtui.Text = "后退";
            this.button_houtui.UseVisualStyleBackColor = true;
            this.button_houtui.Click += new System.EventHandler(this.button_click_houtui);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(463, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "label1";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 413);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_houtui);
            this.Controls.Add(this.button_youzhuan);
            this.Controls.Add(this.button_zuozhuan);
            this.Controls.Add(this.button_qianjin);
            this.Controls.Add(this.Open);
            this.Name = "Form1";
            this.Text = "润和软件OpenHarmony小车远程控制";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
