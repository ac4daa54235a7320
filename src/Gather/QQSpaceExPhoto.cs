/*
 * Describes one downloadable item and turns album photo data into an item with its two local save
 * paths. GatherObject carries the identifiers, URLs, paths and download state, and its Download
 * method fetches the main URL with a fallback to a backup URL and records the outcome in Status.
 * QQSpaceExPhoto.createPhoto builds a photo from raw strings, fills a file name template from
 * configuration, and places the file under the configured save root with a launch-time copy path
 * beside it. Created items start in the Plan state, and IsDownloadOver reports once Download has
 * moved them to a final state.
 */
using System;
using System.IO;

namespace Obremex.QQAlbumBatchDownload.Gather
{
    /// <summary>
    /// Base item for downloading. Filepath is where Download writes, and Status is the only state
    /// Download updates.
    /// </summary>
    public class GatherObject
    {
        private string _Id;
        private string _Name;
        private string _ExtName;
        private string _Url;
        private string _Url4Bak;
        private string _Description;
        private string _Filepath;
        private System.Nullable<System.DateTime> _UploadTime;
        private string _NewFilepath;
        private bool _IsNewDownload;

        private DownloadPlan _Plan;
        private DownloadStatus _Status;
        /// <summary>
        /// Download never changes this count, so any retry bookkeeping has to be done by callers.
        /// </summary>
        private int _FailedCount;
        public string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public string ExtName
        {
            get
            {
                return _ExtName;
            }
            set
            {
                _ExtName = value;
            }
        }

        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                _Url = value;
            }
        }
        public string Url4Bak
        {
            get
            {
                return _Url4Bak;
            }
            set
            {
                _Url4Bak = value;
            }
        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        public string Filepath
        {
            get
            {
                return _Filepath;
            }
            set
            {
                _Filepath = value;
            }
        }
        public System.Nullable<System.DateTime> UploadTime
        {
            get
            {
                return _UploadTime;
            }
            set
            {
                _UploadTime = value;
            }
        }
        public string NewFilepath
        {
            get
            {
                return _NewFilepath;
            }
            set
            {
                _NewFilepath = value;
            }
        }
        public bool IsNewDownload
        {
            get
            {
                return _IsNewDownload;
            }
            set
            {
                _IsNewDownload = value;
            }
        }
        public DownloadPlan Plan
        {
            get
            {
                return _Plan;
            }
            set
            {
                _Plan = value;
            }
        }
        public DownloadStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
            }
        }
        public int FailedCount
        {
            get
            {
                return _FailedCount;
            }
            set
            {
                _FailedCount = value;
            }
        }
        /// <summary>
        /// Returns 2 when the file is already on disk, 1 after a successful download from Url or
        /// Url4Bak, and 0 when both fail. Status ends as Success for 1 and 2 and Failed for 0.
        /// </summary>
        public virtual int Download()
        {
            // An existing file at Filepath counts as done without any network call, even when
            // Status was Failed before.
            if (File.Exists(this.Filepath))
            {//文件存在
                this.Status = DownloadStatus.Success;//改回成功

                return 2;
            }
            // The target folder is created before writing, so the first photo of an album can be
            // saved without the folder existing.
            string targetFolder = Obremex.CommonLib.IO.Path.getFolder(this.Filepath);
            Obremex.CommonLib.IO.Path.createFolder(targetFolder);

            if (Obremex.CommonLib.Net.Download.Download2File(this.Url, this.Filepath,2,10))
            {//下载指定的url文件，并保存到指定文件                
                this.Status = DownloadStatus.Success;

                return 1;
            }
            else
            {
                // The backup URL is tried only when it is set and the main download returned
                // false.
                if (!string.IsNullOrEmpty(this.Url4Bak) && Obremex.CommonLib.Net.Download.Download2File(this.Url4Bak, this.Filepath,2,10))
                {//下载指定的url文件，并保存到指定文件   
                    

                    this.Status = DownloadStatus.Success;

                    return 1;
                }
                else
                {
                    this.Status = DownloadStatus.Failed;
                    return 0;
                }
            }
        }//end download
        /// <summary>
        /// True for every status other than Plan and Downloading, so both Success and Failed count
        /// as finished.
        /// </summary>
        public bool IsDownloadOver()
        {
            return this.Status != DownloadStatus.Plan && this.Status != DownloadStatus.Downloading;
        }
    }

    /// <summary>
    /// Adds photo-specific naming rules and the factory that computes save paths.
    /// </summary>
    public class QQSpaceExPhoto : GatherObject
    {




        //检查文件如果含有特殊字符，则修正
        public static string CheckName(string name)
        {
            // Listed punctuation and both slash kinds are removed outright, so "a/b?c" becomes
            // "abc".
            name = name.Replace("?", "");
            name = name.Replace("!", "");
            name = name.Replace("@", "");
            name = name.Replace("$", "");
            name = name.Replace("%", "");
            name = name.Replace("~", "");
            name = name.Replace("*", "");

            name = name.Replace(@"\", "");
            name = name.Replace(@"/", "");

            name = name.Replace(@"""", "");

            // The pipe is swapped for a letter rather than dropped, so "a|b" becomes "aIb".
            name = name.Replace("|", "I");
            // A name left with only spaces and dots, such as "..", is replaced by a fixed fallback
            // so the file name is never empty.
            if (name.Trim(' ', '.') == "")
            {
                name = "分隔符";
            }
            return name;
        }

        //路径中的单个目录或文件名部分，去掉分隔符及仅由点组成的名称
        private static string CleanPathPart(string value)
        {
            // Null or empty comes back unchanged, and the callers then insert nothing for that
            // part.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Only slashes are removed here, not the other characters that CheckName strips,
            // because the value fills one folder or template part.
            value = value.Replace(@"\", "").Replace(@"/", "");
            // A value such as ".." or " . " becomes empty rather than being kept as a relative
            // directory reference in the path.
            if (value.Trim(' ', '.') == "")
            {
                value = "";
            }
            return value;
        }
        /// <summary>
        /// Builds a photo in the Plan state. The name is cleaned, the extension is fixed to .jpg,
        /// and Filepath and NewFilepath are filled from configuration, the task's TargetQQ and the
        /// album name.
        /// </summary>
        static public QQSpaceExPhoto createPhoto(GatherTask task, QQSpaceExAlbum album, int index, string id, string url, string name, string desc, string uploadtime)
        {
            string filename;
            
            QQSpaceExPhoto photo = new QQSpaceExPhoto();
            photo.Id = id;

            photo.Url = url;
            photo.Name = CheckName(name);
            photo.ExtName = ".jpg";            
            photo.Description = desc;
            // DateTime.Parse throws on a null or unparsable string, so a bad upload time stops the
            // creation of this photo.
            photo.UploadTime = DateTime.Parse(uploadtime);

            // The DownloadDir setting is used as the file name template. When it is missing,
            // "<%Num%>" is used, which gives names such as "0003".
            string fileTemplate = Obremex.CommonLib.App.Global.config.getValue("DownloadDir");//文件模板
            if (string.IsNullOrEmpty(fileTemplate))
            {
                fileTemplate = "<%Num%>";
            }


            filename = fileTemplate;
            
            filename = filename.Replace("<%Photo%>", photo.Name);
            filename = filename.Replace("<%Description%>", CleanPathPart(desc));
            // The D4 format pads the index to at least four digits: 7 gives "0007", while 12345
            // stays "12345".
            filename = filename.Replace("<%Num%>", string.Format("{0:D4}", index));                
            // Twelve digits made of a two-digit year followed by month, day, hour, minute and
            // second.
            filename = filename.Replace("<%UploadTime%>", photo.UploadTime.HasValue ? photo.UploadTime.Value.ToString("yyMMddHHmmss") : "");
            filename = filename.Replace("<%FileID%>", string.Format("{0}", id));

            string fileid = "";
            // An id longer than five characters is replaced by the last five characters of its
            // Encrypt16 result. Shorter ids are used unchanged.
            if (!string.IsNullOrEmpty(id) && id.Length>5)
            {
                fileid = Obremex.CommonLib.App.Cryptography.MD5.Encrypt16(id);
                fileid = fileid.Substring(fileid.Length - 5);

            }
            else
            {
                fileid = id;
            }

            filename = filename.Replace("<%FID%>", fileid);
            // This placeholder is always removed and never filled.
            filename = filename.Replace("<%ImgMD5%>", "");

            string saveRoot = Obremex.CommonLib.App.Global.config.getValue("SaveFolder");
            if (string.IsNullOrEmpty(saveRoot))
            {
                saveRoot = @"Product";
                
            }
 
            // NewFilepath mirrors Filepath under an extra folder named after the launch time in
            // 14-digit yyyyMMddHHmmss form.
            string newRoot = string.Format(@"{0}/{1}", saveRoot, GatherManager.Instance.LaunchTime.ToString("yyyyMMddHHmmss"));
            string albumDir = CleanPathPart(album.Name);

            // The TargetQQ folder appears only when it is set. For example, root "Product",
            // TargetQQ "T", album "Trip" and template "<%Num%>" with index 3 give
            // "Product/T/Trip/0003.jpg".
            if (string.IsNullOrEmpty(task.TargetQQ))
            {
                photo.Filepath = string.Format(@"{0}/{1}/{2}{3}", saveRoot, albumDir, filename, photo.ExtName);
                photo.NewFilepath = string.Format(@"{0}/{1}/{2}{3}", newRoot, albumDir, filename, photo.ExtName);
            }
            else
            {
                photo.Filepath = string.Format(@"{0}/{1}/{2}/{3}{4}", saveRoot, task.TargetQQ, albumDir, filename, photo.ExtName);
                photo.NewFilepath = string.Format(@"{0}/{1}/{2}/{3}{4}", newRoot, task.TargetQQ, albumDir, filename, photo.ExtName);
            }

            // Both fields start at Plan, so IsDownloadOver returns false until Download sets a
            // final status.
            photo.Plan = DownloadPlan.Plan;
            photo.Status = DownloadStatus.Plan;

            return photo;
        }//end create
    }


}
