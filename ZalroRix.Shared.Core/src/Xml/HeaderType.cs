using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;

namespace ZalroRix.Shared.Core.Xml
{
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class HeaderType
    {
        /// <remarks/>
        public string From { get; set; }

        /// <remarks/>
        public HeaderTypeTO To { get; set; }

        /// <remarks/>
        public HeaderTypeUseCase UseCase { get; set; }

        /// <remarks/>
        public HeaderTypeSessionID SessionID { get; set; }

        /// <remarks/>
        public decimal Version { get; set; }

        /// <remarks/>
        public short Status { get; set; }

        /// <remarks/>
        public string SoftwareName { get; set; }

        /// <remarks/>
        public string SoftwareVersion { get; set; }
    }
}
