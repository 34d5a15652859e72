/*
 * Carries the details of a transfer event to handlers: the kind of event, an error text and the
 * related job. The job is held as an untyped object that the handler must cast. Every value can be
 * replaced after construction through its setter.
 */
using System;

namespace NoahDownLoader
{
    public class TransferreArg : EventArgs
    {
        // Fields
        private TransEventTypes TransEvent;
        private string error;
        private object _Job;

        public TransferreArg(TransEventTypes transEventTypes, string error, object job)
        {
            this.TransEvent = transEventTypes;
            this.error = error;
            this._Job = job;
        }

        public TransEventTypes EventType
        {
            get { return this.TransEvent; }
            set { this.TransEvent = value; }
        }

        public string Error
        {
            get { return this.error; }
            set { this.error = value; }
        }

        public object jobObject
        {
            get { return this._Job; }
            set { this._Job = value; }
        }

        // Nested Types
        public enum TransEventTypes
        {
            /// <summary>
            /// The event kinds run from connecting, through transient or fatal errors, to download
            /// finished, modified or file transferred.
            /// </summary>
            Connecting,
            TransientError,
            DownLoadFinsihedOk,
            ErrorInDownload,
            DownloadModified,
            FileTransFerredOk
        }
    }
}
