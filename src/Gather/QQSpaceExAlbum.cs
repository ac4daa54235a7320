/*
 * Holds the details of one album together with the photo objects collected for it, as plain
 * get/set properties with no checks or derived values. The photo list is created empty by the
 * constructor so that photos can be added at once, and the Photos setter may later replace that
 * list.
 */
using System.Collections.Generic;

namespace Obremex.QQAlbumBatchDownload.Gather
{
    /// <summary>
    /// Each property simply reads or writes its private field. Nothing here ties PhotoCount to the
    /// number of entries in Photos, so the two can differ.
    /// </summary>
    public class QQSpaceExAlbum
    {
        private string _Id;
        private int _index;
        private string _Name;
        private string _ClassName;
        private string _Description;
        private System.Nullable<System.DateTime> _UpdateTime;
        private string _Url;
        private string _PreviewUrl;
        private AuthMode _AuthMode;
        private int _PhotoCount;
        private bool _HasRight;
        private List<QQSpaceExPhoto> _Photos;

        /// <summary>
        /// Only Photos is set here. Strings start as null, UpdateTime as no value, and the numbers,
        /// flag and AuthMode at their defaults.
        /// </summary>
        public QQSpaceExAlbum()
		{
            this._Photos = new List<QQSpaceExPhoto>();		
		}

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
        public int index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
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


        public string ClassName
        {
            get
            {
                return _ClassName;
            }
            set
            {
                _ClassName = value;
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
        public System.Nullable<System.DateTime> UpdateTime
        {
            get
            {
                return _UpdateTime;
            }
            set
            {
                _UpdateTime = value;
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
        public string PreviewUrl
        {
            get
            {
                return _PreviewUrl;
            }
            set
            {
                _PreviewUrl = value;
            }
        }
        public AuthMode AuthMode
        {
            get
            {
                return _AuthMode;
            }
            set
            {
                _AuthMode = value;
            }
        }
        /// <summary>
        /// A stored number, not computed from Photos. Callers that need the real count of collected
        /// photos should read Photos.Count.
        /// </summary>
        public int PhotoCount
        {
            get
            {
                return _PhotoCount;
            }
            set
            {
                _PhotoCount = value;
            }
        }
        public bool HasRight
        {
            get
            {
                return _HasRight;
            }
            set
            {
                _HasRight = value;
            }
        }
        /// <summary>
        /// The setter swaps the whole list, so code holding the old list no longer sees later
        /// additions.
        /// </summary>
        public List<QQSpaceExPhoto> Photos
        {
            get
            {
                return _Photos;
            }
            set
            {
                _Photos = value;
            }
        }
    }
}
