namespace Obremex.QQAlbumBatchDownload
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in: the user signs in at the address in a browser and pastes the cookie line it got.
    /// </summary>
    public partial class WebLoginForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebLoginForm"/> class
        /// </summary>
        /// <param name="url">the sign-in address</param>
        public WebLoginForm(string url)
        {
            InitializeComponent();
            tbxUrl.Text = url;
            cookie_domains = new List<string>();
            cc = new CookieContainer();
        }

        public string domain { get; set; }

        /// <summary>
        /// Each pasted cookie is added once for every domain here.
        /// </summary>
        public List<string> cookie_domains { get; set; }

        public CookieContainer cc { get; set; }

        /// <summary>
        /// btnOK_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string line = tbxCookie.Text.Trim();
            if (string.IsNullOrEmpty(line))
            {
                MessageBox.Show("请粘贴登录后的Cookie！");
                return;
            }

            // The line reads "name=value; name2=value2".
            foreach (string pair in line.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string name = pair.Substring(0, eq).Trim();
                string value = pair.Substring(eq + 1).Trim();
                foreach (string cookieDomain in cookie_domains)
                {
                    cc.Add(new Cookie(name, value, "/", cookieDomain));
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
