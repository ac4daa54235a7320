/*
 * Holds one target account's gather job: the domains and ID used for requests, its status and
 * counters, the shared cookie container and the albums collected. Albums starts as an empty list,
 * so appendAlbums can loop over it at once.
 */
using Obremex.QQAlbumBatchDownload;
using System;
using System.Collections.Generic;
using System.Net;

namespace Obremex.QQAlbumBatchDownload.Gather
{
    public class GatherTask
    {
        public string TargetQQ { get; set; }
        public string AlbumDomain { get; set; }
        public string PhotoListDomain { get; set; }
        public string PhotoDomain { get; set; }
        public string IdcNo { get; set; }
        public string LoginedQQ { get; set; }

        /// <summary>
        /// AppendData sets this to Prepare when the task is queued.
        /// </summary>
        public GatherStatus status { get; set; }
        public int AlbumCount { get; set; }
        public int PhotoCount { get; set; }
        public int NewPhotoCount { get; set; }
        public DateTime switchtime { get; set; }
        public DateTime? overtime { get; set; }
        public string remark { get; set; }
        public CookieContainer cc { get; set; }
        public List<QQSpaceExAlbum> Albums { get; set; }
        public int request_count { get; set; }

        public GatherTask()
        {
            Albums = new List<QQSpaceExAlbum>();
        }
    }
}
