namespace Obremex.QQAlbumBatchDownload
{
    partial class SettingForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxThreadCount = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxIsSaveNewFolder = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxSaveFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbxAlbumNameFormat = new System.Windows.Forms.TextBox();
            this.tbxPhotoNameFormat = new System.Windows.Forms.TextBox();
            this.cbxAlbumNameFormat = new System.Windows.Forms.ComboBox();
            this.cbxPhotoNameFormat = new System.Windows.Forms.ComboBox();
            this.cbxRequestAlbumDateRange = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxDelayAlbumCount = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxDelayTime = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbxFinishedAlert = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGather = new System.Windows.Forms.TabPage();
            this.cbxRawPhotoFirst = new System.Windows.Forms.CheckBox();
            this.tpSave = new System.Windows.Forms.TabPage();
            this.tpOther = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxRawPhotoDelay = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tpGather.SuspendLayout();
            this.tpSave.SuspendLayout();
            this.tpOther.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(472, 182);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(386, 182);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "同步线程数";
            // 
            // tbxThreadCount
            // 
            this.tbxThreadCount.Location = new System.Drawing.Point(85, 16);
            this.tbxThreadCount.Name = "tbxThreadCount";
            this.tbxThreadCount.Size = new System.Drawing.Size(32, 21);
            this.tbxThreadCount.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(120, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "个";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "请求相册时间范围:";
            // 
            // cbxIsSaveNewFolder
            // 
            this.cbxIsSaveNewFolder.AutoSize = true;
            this.cbxIsSaveNewFolder.Location = new System.Drawing.Point(343, 42);
            this.cbxIsSaveNewFolder.Name = "cbxIsSaveNewFolder";
            this.cbxIsSaveNewFolder.Size = new System.Drawing.Size(144, 16);
            this.cbxIsSaveNewFolder.TabIndex = 6;
            this.cbxIsSaveNewFolder.Text = "创建相片上级保存目录";
            this.cbxIsSaveNewFolder.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "保存目录：";
            // 
            // tbxSaveFolder
            // 
            this.tbxSaveFolder.Location = new System.Drawing.Point(87, 15);
            this.tbxSaveFolder.Name = "tbxSaveFolder";
            this.tbxSaveFolder.Size = new System.Drawing.Size(358, 21);
            this.tbxSaveFolder.TabIndex = 5;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(445, 13);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(42, 23);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "相册目录：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = "相片目录：";
            // 
            // tbxAlbumNameFormat
            // 
            this.tbxAlbumNameFormat.Location = new System.Drawing.Point(87, 64);
            this.tbxAlbumNameFormat.Name = "tbxAlbumNameFormat";
            this.tbxAlbumNameFormat.Size = new System.Drawing.Size(209, 21);
            this.tbxAlbumNameFormat.TabIndex = 5;
            // 
            // tbxPhotoNameFormat
            // 
            this.tbxPhotoNameFormat.Location = new System.Drawing.Point(87, 93);
            this.tbxPhotoNameFormat.Name = "tbxPhotoNameFormat";
            this.tbxPhotoNameFormat.Size = new System.Drawing.Size(209, 21);
            this.tbxPhotoNameFormat.TabIndex = 5;
            // 
            // cbxAlbumNameFormat
            // 
            this.cbxAlbumNameFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAlbumNameFormat.FormattingEnabled = true;
            this.cbxAlbumNameFormat.Location = new System.Drawing.Point(302, 64);
            this.cbxAlbumNameFormat.Name = "cbxAlbumNameFormat";
            this.cbxAlbumNameFormat.Size = new System.Drawing.Size(185, 20);
            this.cbxAlbumNameFormat.TabIndex = 8;
            this.cbxAlbumNameFormat.SelectedIndexChanged += new System.EventHandler(this.cbxAlbumNameFormat_SelectedIndexChanged);
            // 
            // cbxPhotoNameFormat
            // 
            this.cbxPhotoNameFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPhotoNameFormat.FormattingEnabled = true;
            this.cbxPhotoNameFormat.Location = new System.Drawing.Point(302, 93);
            this.cbxPhotoNameFormat.Name = "cbxPhotoNameFormat";
            this.cbxPhotoNameFormat.Size = new System.Drawing.Size(185, 20);
            this.cbxPhotoNameFormat.TabIndex = 8;
            this.cbxPhotoNameFormat.SelectedIndexChanged += new System.EventHandler(this.cbxPhotoNameFormat_SelectedIndexChanged);
            // 
            // cbxRequestAlbumDateRange
            // 
            this.cbxRequestAlbumDateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRequestAlbumDateRange.FormattingEnabled = true;
            this.cbxRequestAlbumDateRange.Location = new System.Drawing.Point(280, 17);
            this.cbxRequestAlbumDateRange.Name = "cbxRequestAlbumDateRange";
            this.cbxRequestAlbumDateRange.Size = new System.Drawing.Size(121, 20);
            this.cbxRequestAlbumDateRange.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 50);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "暂缓间隔:";
            // 
            // tbxDelayAlbumCount
            // 
            this.tbxDelayAlbumCount.Location = new System.Drawing.Point(128, 45);
            this.tbxDelayAlbumCount.Name = "tbxDelayAlbumCount";
            this.tbxDelayAlbumCount.Size = new System.Drawing.Size(32, 21);
            this.tbxDelayAlbumCount.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(169, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "相册/暂缓";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(83, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 4;
            this.label10.Text = "暂缓";
            // 
            // tbxDelayTime
            // 
            this.tbxDelayTime.Location = new System.Drawing.Point(239, 47);
            this.tbxDelayTime.Name = "tbxDelayTime";
            this.tbxDelayTime.Size = new System.Drawing.Size(32, 21);
            this.tbxDelayTime.TabIndex = 5;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(280, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 4;
            this.label11.Text = "秒";
            // 
            // cbxFinishedAlert
            // 
            this.cbxFinishedAlert.AutoSize = true;
            this.cbxFinishedAlert.Location = new System.Drawing.Point(8, 8);
            this.cbxFinishedAlert.Name = "cbxFinishedAlert";
            this.cbxFinishedAlert.Size = new System.Drawing.Size(132, 16);
            this.cbxFinishedAlert.TabIndex = 6;
            this.cbxFinishedAlert.Text = "采集/保存完成提醒";
            this.cbxFinishedAlert.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpGather);
            this.tabControl1.Controls.Add(this.tpSave);
            this.tabControl1.Controls.Add(this.tpOther);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 162);
            this.tabControl1.TabIndex = 10;
            // 
            // tpGather
            // 
            this.tpGather.Controls.Add(this.cbxRawPhotoFirst);
            this.tpGather.Controls.Add(this.label2);
            this.tpGather.Controls.Add(this.cbxRequestAlbumDateRange);
            this.tpGather.Controls.Add(this.label1);
            this.tpGather.Controls.Add(this.tbxThreadCount);
            this.tpGather.Controls.Add(this.label3);
            this.tpGather.Controls.Add(this.tbxRawPhotoDelay);
            this.tpGather.Controls.Add(this.tbxDelayTime);
            this.tpGather.Controls.Add(this.label8);
            this.tpGather.Controls.Add(this.label10);
            this.tpGather.Controls.Add(this.label12);
            this.tpGather.Controls.Add(this.label9);
            this.tpGather.Controls.Add(this.label4);
            this.tpGather.Controls.Add(this.label11);
            this.tpGather.Controls.Add(this.tbxDelayAlbumCount);
            this.tpGather.Location = new System.Drawing.Point(4, 22);
            this.tpGather.Name = "tpGather";
            this.tpGather.Padding = new System.Windows.Forms.Padding(3);
            this.tpGather.Size = new System.Drawing.Size(527, 136);
            this.tpGather.TabIndex = 0;
            this.tpGather.Text = "采集";
            this.tpGather.UseVisualStyleBackColor = true;
            // 
            // cbxRawPhotoFirst
            // 
            this.cbxRawPhotoFirst.AutoSize = true;
            this.cbxRawPhotoFirst.Location = new System.Drawing.Point(19, 84);
            this.cbxRawPhotoFirst.Name = "cbxRawPhotoFirst";
            this.cbxRawPhotoFirst.Size = new System.Drawing.Size(120, 16);
            this.cbxRawPhotoFirst.TabIndex = 10;
            this.cbxRawPhotoFirst.Text = "尝试最高画质相片";
            this.cbxRawPhotoFirst.UseVisualStyleBackColor = true;
            // 
            // tpSave
            // 
            this.tpSave.Controls.Add(this.cbxIsSaveNewFolder);
            this.tpSave.Controls.Add(this.cbxPhotoNameFormat);
            this.tpSave.Controls.Add(this.cbxAlbumNameFormat);
            this.tpSave.Controls.Add(this.label5);
            this.tpSave.Controls.Add(this.tbxSaveFolder);
            this.tpSave.Controls.Add(this.tbxPhotoNameFormat);
            this.tpSave.Controls.Add(this.btnBrowse);
            this.tpSave.Controls.Add(this.tbxAlbumNameFormat);
            this.tpSave.Controls.Add(this.label6);
            this.tpSave.Controls.Add(this.label7);
            this.tpSave.Location = new System.Drawing.Point(4, 22);
            this.tpSave.Name = "tpSave";
            this.tpSave.Padding = new System.Windows.Forms.Padding(3);
            this.tpSave.Size = new System.Drawing.Size(527, 136);
            this.tpSave.TabIndex = 1;
            this.tpSave.Text = "存储";
            this.tpSave.UseVisualStyleBackColor = true;
            // 
            // tpOther
            // 
            this.tpOther.Controls.Add(this.cbxFinishedAlert);
            this.tpOther.Location = new System.Drawing.Point(4, 22);
            this.tpOther.Name = "tpOther";
            this.tpOther.Padding = new System.Windows.Forms.Padding(3);
            this.tpOther.Size = new System.Drawing.Size(527, 136);
            this.tpOther.TabIndex = 2;
            this.tpOther.Text = "其他";
            this.tpOther.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(261, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "秒";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(150, 86);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "暂缓间隔:";
            // 
            // tbxRawPhotoDelay
            // 
            this.tbxRawPhotoDelay.Location = new System.Drawing.Point(220, 83);
            this.tbxRawPhotoDelay.Name = "tbxRawPhotoDelay";
            this.tbxRawPhotoDelay.Size = new System.Drawing.Size(32, 21);
            this.tbxRawPhotoDelay.TabIndex = 5;
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 215);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpGather.ResumeLayout(false);
            this.tpGather.PerformLayout();
            this.tpSave.ResumeLayout(false);
            this.tpSave.PerformLayout();
            this.tpOther.ResumeLayout(false);
            this.tpOther.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxThreadCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbxIsSaveNewFolder;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxSaveFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbxAlbumNameFormat;
        private System.Windows.Forms.TextBox tbxPhotoNameFormat;
        private System.Windows.Forms.ComboBox cbxAlbumNameFormat;
        private System.Windows.Forms.ComboBox cbxPhotoNameFormat;
        private System.Windows.Forms.ComboBox cbxRequestAlbumDateRange;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbxDelayAlbumCount;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbxDelayTime;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox cbxFinishedAlert;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGather;
        private System.Windows.Forms.TabPage tpSave;
        private System.Windows.Forms.TabPage tpOther;
        private System.Windows.Forms.CheckBox cbxRawPhotoFirst;
        private System.Windows.Forms.TextBox tbxRawPhotoDelay;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label4;
    }
}
