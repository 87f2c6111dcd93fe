/*
 * Defines the data exchanged with the download service and the operations the service offers.
 * GetFormats returns a YouTubeVideoInfo that holds YouTubeVideoFormatInfo entries. GetItemStatuses
 * returns DownloadItemStatus records, and GetSharedMediaFolders returns FolderData records. Every
 * class stores incoming members it does not recognise in ExtensionData, and raises PropertyChanged
 * when a setter stores a value it counts as different. IYouTubeDownloaderCommSrv names the four
 * operations and the SOAP actions the service must answer to; YouTubeDownloaderCommSrvClient
 * implements it by passing each call through.
 */
namespace Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv {
    
    
    /// <summary>
    /// The Name and Namespace here are the names the service uses on the wire, so they must stay
    /// equal to the service's contract. Renaming the C# class does not affect serialization as long
    /// as these values stay the same.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="YouTubeVideoInfo", Namespace="http://schemas.datacontract.org/2004/07/Lorvibex.Whs.YouTubeDownloader.CommSrv")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class YouTubeVideoInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// ExtensionData keeps members the contract does not know, so reserializing the object
        /// sends them back unchanged. NonSerialized keeps this field out of binary serialization
        /// under [Serializable], which writes only the fields below.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization accept data that lacks this field, leaving it
        /// null instead of throwing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private YouTubeVideoFormatInfo[] FormatsField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public YouTubeVideoFormatInfo[] Formats {
            get {
                return this.FormatsField;
            }
            set {
                // The comparison is by reference. Assigning an equal array or string held in a
                // different object counts as a change and raises PropertyChanged, while assigning
                // the same instance again raises nothing.
                if ((object.ReferenceEquals(this.FormatsField, value) != true)) {
                    this.FormatsField = value;
                    this.RaisePropertyChanged("Formats");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied into a local before the null test, so a subscriber removed on
        /// another thread between the test and the call cannot turn the call into a null
        /// dereference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="YouTubeVideoFormatInfo", Namespace="http://schemas.datacontract.org/2004/07/Lorvibex.Whs.YouTubeDownloader.CommSrv")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class YouTubeVideoFormatInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte CodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte Code {
            get {
                return this.CodeField;
            }
            set {
                // Value types are compared with Equals, so only a different number raises
                // PropertyChanged; setting 5 over 5 raises nothing.
                if ((this.CodeField.Equals(value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DownloadItemStatus", Namespace="http://schemas.datacontract.org/2004/07/Lorvibex.Whs.YouTubeDownloader.CommSrv")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class DownloadItemStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DownloadSizeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long DownloadedField;
        
        /// <summary>
        /// DownloadSize, Downloaded and PercentDownloaded are kept exactly as received, since this
        /// class computes nothing from them.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PercentDownloadedField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TitleField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DownloadSize {
            get {
                return this.DownloadSizeField;
            }
            set {
                if ((this.DownloadSizeField.Equals(value) != true)) {
                    this.DownloadSizeField = value;
                    this.RaisePropertyChanged("DownloadSize");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Downloaded {
            get {
                return this.DownloadedField;
            }
            set {
                if ((this.DownloadedField.Equals(value) != true)) {
                    this.DownloadedField = value;
                    this.RaisePropertyChanged("Downloaded");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PercentDownloaded {
            get {
                return this.PercentDownloadedField;
            }
            set {
                if ((this.PercentDownloadedField.Equals(value) != true)) {
                    this.PercentDownloadedField = value;
                    this.RaisePropertyChanged("PercentDownloaded");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this.TitleField;
            }
            set {
                if ((object.ReferenceEquals(this.TitleField, value) != true)) {
                    this.TitleField = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FolderData", Namespace="http://schemas.datacontract.org/2004/07/Lorvibex.Whs.YouTubeDownloader.CommSrv")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class FolderData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid FolderIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid FolderId {
            get {
                return this.FolderIdField;
            }
            set {
                if ((this.FolderIdField.Equals(value) != true)) {
                    this.FolderIdField = value;
                    this.RaisePropertyChanged("FolderId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="CommSrv.IYouTubeDownloaderCommSrv")]
    public interface IYouTubeDownloaderCommSrv {
        
        /// <summary>
        /// Action and ReplyAction are the SOAP action headers, and they must equal the service's
        /// own. If they differ, the service has no operation to dispatch the message to and the
        /// call fails.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IYouTubeDownloaderCommSrv/GetFormats", ReplyAction="http://tempuri.org/IYouTubeDownloaderCommSrv/GetFormatsResponse")]
        Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv.YouTubeVideoInfo GetFormats(string url);
        
        /// <summary>
        /// DownloadFile is request-reply despite returning nothing. The call blocks until the
        /// service answers, and a service fault reaches the caller as an exception. Default treats
        /// a normal return as meaning the item was queued.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IYouTubeDownloaderCommSrv/DownloadFile", ReplyAction="http://tempuri.org/IYouTubeDownloaderCommSrv/DownloadFileResponse")]
        void DownloadFile(string url, System.Guid folderId, byte format);
        
        /// <summary>
        /// The result can arrive null or empty; Gadget checks for both.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IYouTubeDownloaderCommSrv/GetItemStatuses", ReplyAction="http://tempuri.org/IYouTubeDownloaderCommSrv/GetItemStatusesResponse")]
        Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv.DownloadItemStatus[] GetItemStatuses();
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IYouTubeDownloaderCommSrv/GetSharedMediaFolders", ReplyAction="http://tempuri.org/IYouTubeDownloaderCommSrv/GetSharedMediaFoldersResponse")]
        Lorvibex.Whs.YouTubeDownloader.AddIn.CommSrv.FolderData[] GetSharedMediaFolders();
    }
}
