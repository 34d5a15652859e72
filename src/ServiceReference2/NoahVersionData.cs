using log4net;
using log4net.Util;
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;

namespace NoahDownLoader.ServiceReference2
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NoahVersionData", Namespace="http://privevex.org")]
    [System.SerializableAttribute()]
    public class NoahVersionData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BuildNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ComponentsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemoteUrlField;
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BuildNumber
        {
            get
            {
                return this.BuildNumberField;
            }
            set
            {
                this.BuildNumberField = value;
                this.RaisePropertyChanged("BuildNumber");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Components
        {
            get
            {
                return this.ComponentsField;
            }
            set
            {
                this.ComponentsField = value;
                this.RaisePropertyChanged("Components");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName
        {
            get
            {
                return this.FileNameField;
            }
            set
            {
                this.FileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName
        {
            get
            {
                return this.ProductNameField;
            }
            set
            {
                this.ProductNameField = value;
                this.RaisePropertyChanged("ProductName");
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RemoteUrl
        {
            get
            {
                return this.RemoteUrlField;
            }
            set
            {
                this.RemoteUrlField = value;
                this.RaisePropertyChanged("RemoteUrl");
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                this.propertyChanged += value;
            }
            remove
            {
                this.propertyChanged -= value;
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
