/*
 * Lets the user view and edit the downloader's settings, all held as string key/value pairs in the
 * shared Obremex.CommonLib.App.Global.config store. On load, each key is read, replaced by a
 * built-in default when null or empty, and shown in a text box, check box or data-bound combo box.
 * The format combo boxes only offer presets: picking one copies its Value into the neighbouring
 * text box, and the text box content is what gets stored. Save writes every key back as text and
 * then persists the store. Close discards unsaved edits.
 */
namespace Obremex.QQAlbumBatchDownload
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// SettingForm Class
    /// </summary>
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingForm"/> class
        /// </summary>
        public SettingForm()
        {
            // Creates the controls and wires the Load, Click and SelectedIndexChanged handlers;
            // every handler below depends on these controls existing.
            InitializeComponent();
        }

        /// <summary>
        /// SettingForm_Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SettingForm_Load(object sender, EventArgs e)
        {
            // Each setting below follows the same pattern: read the raw string, substitute a
            // default when it is null or empty, then push it into a control. Values are shown as
            // stored, with no parsing or range check.
            string threadCount = Obremex.CommonLib.App.Global.config.getValue("ThreadCount");
            if (string.IsNullOrEmpty(threadCount))
            {
                threadCount = "1";
            }
            tbxThreadCount.Text = threadCount;

            string requestAlbumDateRange = Obremex.CommonLib.App.Global.config.getValue("RequestAlbumDateRange");
            if (string.IsNullOrEmpty(requestAlbumDateRange))
            {
                requestAlbumDateRange = "all";
            }

            // Name is the text shown in the list and Value is the code stored under
            // RequestAlbumDateRange. Save stores Value, never Name.
            var queryRange = new System.Collections.Generic.List<Obremex.CommonLib.Model.Dictionary>();
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年",
                Value = "1month",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年（1年前）",
                Value = "2months",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年（2年前）",
                Value = "3months",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年（3年前）",
                Value = "6months",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年（4年前）",
                Value = "recent",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "最近一年（5年前）",
                Value = "history",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "6年之前的相册",
                Value = "all",
            });
            queryRange.Add(new CommonLib.Model.Dictionary()
            {
                Name = "全部相册",
                Value = "everything",
            });
            cbxRequestAlbumDateRange.DataSource = queryRange;
            cbxRequestAlbumDateRange.ValueMember = "Value";
            cbxRequestAlbumDateRange.DisplayMember = "Name";

            // SelectedValue only works after DataSource and ValueMember are set, so this must stay
            // after the binding lines. With nothing stored, "all" is preselected.
            cbxRequestAlbumDateRange.SelectedValue = requestAlbumDateRange;

            string delayAlbumCount = Obremex.CommonLib.App.Global.config.getValue("DelayAlbumCount");
            if (string.IsNullOrEmpty(delayAlbumCount))
            {
                delayAlbumCount = "5";
            }
            tbxDelayAlbumCount.Text = delayAlbumCount;

            string delayTime = Obremex.CommonLib.App.Global.config.getValue("DelayTime");
            if (string.IsNullOrEmpty(delayTime))
            {
                delayTime = "3";
            }
            tbxDelayTime.Text = delayTime;

            string isRawPhotoFirst = Obremex.CommonLib.App.Global.config.getValue("IsRawPhotoFirst");
            if (string.IsNullOrEmpty(isRawPhotoFirst))
            {
                isRawPhotoFirst = "true";
            }
            // Booleans are kept as the literal strings "true"/"false" and compared
            // case-sensitively. For example, a stored "True" leaves the box unchecked, and after
            // the next save it becomes "false".
            cbxRawPhotoFirst.Checked = isRawPhotoFirst == "true";

            string rawPhotoDelay = Obremex.CommonLib.App.Global.config.getValue("RawPhotoDelay");
            if (string.IsNullOrEmpty(rawPhotoDelay))
            {
                rawPhotoDelay = "2";
            }
            tbxRawPhotoDelay.Text = rawPhotoDelay;

            string isSaveNewFolder = Obremex.CommonLib.App.Global.config.getValue("IsSaveNewFolder");
            if (string.IsNullOrEmpty(isSaveNewFolder))
            {
                isSaveNewFolder = "false";
            }
            cbxIsSaveNewFolder.Checked = isSaveNewFolder == "true";

            // Empty stays empty here. The text box simply starts blank when no folder has been
            // saved.
            string saveFolder = Obremex.CommonLib.App.Global.config.getValue("SaveFolder");
            if (string.IsNullOrEmpty(saveFolder))
            {
                saveFolder = "";
            }
            tbxSaveFolder.Text = saveFolder;

            string albumNameFormat = Obremex.CommonLib.App.Global.config.getValue("AlbumNameFormat");
            if (string.IsNullOrEmpty(albumNameFormat))
            {
                // Placeholders are ampersand-delimited tokens such as &albumname& and &qq&. They
                // are stored verbatim, and this form never expands them.
                albumNameFormat = "&albumname&";
            }
            // The first preset has an empty Value, so choosing it clears the album format text
            // box.
            var albumNameFormatList = new System.Collections.Generic.List<Obremex.CommonLib.Model.Dictionary>();
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "不建立相册文件夹",
                Value = ""
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "默认格式 &albumname&",
                Value = "&albumname&",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "添加词别名  &albumname&[&albumword&]",
                Value = "&albumname&[&albumword&]",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "递归文件夹  &qq&/&albumname&",
                Value = "&qq&/&albumname&",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "保存日期  &date&/&albumname&",
                Value = "&date&/&albumname&",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "保存日期-带时间  &datetime&/&albumname&",
                Value = "&datetime&/&albumname&",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "多QQ自动 &qq&-&albumname&",
                Value = "&qq&-&albumname&",
            });
            albumNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "多QQ日期  &qq&/&date&/&albumname&",
                Value = "&qq&/&date&/&albumname&",
            });
            // Binding a DataSource can select the first item and raise SelectedIndexChanged, which
            // copies its Value into tbxAlbumNameFormat. The stored format is assigned only after
            // binding so it is not overwritten by that event.
            cbxAlbumNameFormat.DataSource = albumNameFormatList;
            cbxAlbumNameFormat.ValueMember = "Value";
            cbxAlbumNameFormat.DisplayMember = "Name";
            // The combo box is not set to match the stored format, so it may show the first preset
            // even when the text box holds a different pattern.
            tbxAlbumNameFormat.Text = albumNameFormat;

            string photoNameFormat = Obremex.CommonLib.App.Global.config.getValue("PhotoNameFormat");
            if (string.IsNullOrEmpty(photoNameFormat))
            {
                // The default "&date&_&picname&" equals the Value of the "日期 + 原相片名" preset in the
                // list below.
                photoNameFormat = "&date&_&picname&";
            }
            var photoNameFormatList = new System.Collections.Generic.List<Obremex.CommonLib.Model.Dictionary>();
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "默认",
                Value = ""
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "序号",
                Value = "&count&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "日期 &date&",
                Value = "&date&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "日期时间 &datetime&",
                Value = "&datetime&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "日期 + 序号 &date&_&count&",
                Value = "&date&_&count&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "原相片名 &picname&",
                Value = "&picname&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "日期 + 原相片名 &date&_&picname&",
                Value = "&date&_&picname&",
            });
            photoNameFormatList.Add(new CommonLib.Model.Dictionary()
            {
                Name = "原相片名 + 序号 &picname&_&count&",
                Value = "&picname&_&count&",
            });
            // The same ordering as the album list applies here: bind first, then write the stored
            // text into tbxPhotoNameFormat so the handler triggered by binding does not replace
            // it.
            cbxPhotoNameFormat.DataSource = photoNameFormatList;
            cbxPhotoNameFormat.ValueMember = "Value";
            cbxPhotoNameFormat.DisplayMember = "Name";
            tbxPhotoNameFormat.Text = photoNameFormat;

            string finishedAlert = Obremex.CommonLib.App.Global.config.getValue("FinishedAlert");
            if (string.IsNullOrEmpty(finishedAlert))
            {
                finishedAlert = "true";
            }
            cbxFinishedAlert.Checked = finishedAlert == "true";
        }

        /// <summary>
        /// btnSave_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Each setValue call passes false as its last argument. The store is persisted once,
            // by the save(true) call after all eleven keys are set. Text box contents are written
            // raw, so non-numeric thread counts or delays are stored as typed.
            Obremex.CommonLib.App.Global.config.setValue("ThreadCount", tbxThreadCount.Text, false);
            // Stores the bound Value code (for example "everything"), not the displayed Name.
            Obremex.CommonLib.App.Global.config.setValue("RequestAlbumDateRange", cbxRequestAlbumDateRange.SelectedValue.ToString(), false);
            Obremex.CommonLib.App.Global.config.setValue("DelayAlbumCount", tbxDelayAlbumCount.Text, false);
            Obremex.CommonLib.App.Global.config.setValue("DelayTime", tbxDelayTime.Text, false);
            Obremex.CommonLib.App.Global.config.setValue("IsSaveNewFolder", cbxIsSaveNewFolder.Checked ? "true" : "false", false);
            Obremex.CommonLib.App.Global.config.setValue("SaveFolder", tbxSaveFolder.Text, false);
            // The text box, not the combo box, is the source of the saved format, so hand-edited
            // patterns are kept.
            Obremex.CommonLib.App.Global.config.setValue("AlbumNameFormat", tbxAlbumNameFormat.Text, false);
            Obremex.CommonLib.App.Global.config.setValue("PhotoNameFormat", tbxPhotoNameFormat.Text, false);
            Obremex.CommonLib.App.Global.config.setValue("FinishedAlert", cbxFinishedAlert.Checked ? "true" : "false", false);
            Obremex.CommonLib.App.Global.config.setValue("IsRawPhotoFirst", cbxRawPhotoFirst.Checked ? "true" : "false", false);
            Obremex.CommonLib.App.Global.config.setValue("RawPhotoDelay", tbxRawPhotoDelay.Text, false);

            // The message box reflects only the Boolean returned by save. The form stays open
            // either way.
            if (Obremex.CommonLib.App.Global.config.save(true))
            {
                MessageBox.Show("保存成功！");
            }
            else
            {
                MessageBox.Show("保存失败！");
            }
        }

        /// <summary>
        /// btnClose_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes the form without writing anything, so any edits made since the last Save are
            // lost.
            this.Close();
        }

        /// <summary>
        /// btnBrowse_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog is created per click and disposed after use.
            FolderBrowserDialog fbDialog = new FolderBrowserDialog();
            // The dialog starts at the last saved folder from config, not at the text currently in
            // tbxSaveFolder, so an unsaved edit is not used as the starting point.
            string startPath = Obremex.CommonLib.App.Global.config.getValue("SaveFolder");
            fbDialog.SelectedPath = startPath;
            // The chosen path is copied only on OK. Cancelling leaves tbxSaveFolder unchanged.
            if (fbDialog.ShowDialog() == DialogResult.OK)
            {
                tbxSaveFolder.Text = fbDialog.SelectedPath;
            }
            fbDialog.Dispose();
        }

        /// <summary>
        /// cbxAlbumNameFormat_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cbxAlbumNameFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null while the list is being bound or emptied, so this guard
            // prevents a null dereference.
            if (cbxAlbumNameFormat.SelectedItem != null)
            {
                // The as-cast relies on the DataSource holding only CommonLib.Model.Dictionary
                // items, as set in SettingForm_Load.
                var data = (cbxAlbumNameFormat.SelectedItem as CommonLib.Model.Dictionary);
                // Overwrites any hand-typed album pattern with the preset's Value. For example,
                // choosing "多QQ自动" puts "&qq&-&albumname&" into the text box.
                tbxAlbumNameFormat.Text = data.Value;
            }
        }

        /// <summary>
        /// cbxPhotoNameFormat_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void cbxPhotoNameFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This mirrors the album handler and guards against a null selection during binding.
            if (cbxPhotoNameFormat.SelectedItem != null)
            {
                var data = (cbxPhotoNameFormat.SelectedItem as CommonLib.Model.Dictionary);
                // Choosing "默认" writes its empty Value, clearing tbxPhotoNameFormat. If saved that
                // way, the next load will show the "&date&_&picname&" default instead.
                tbxPhotoNameFormat.Text = data.Value;
            }
        }
    }
}
