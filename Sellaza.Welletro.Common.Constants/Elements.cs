namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// ISO 20022 element names.
    /// </summary>
    public static class Elements
    {
        /// <summary>
        /// XML names are case-sensitive, so each value must keep the exact ISO 20022 spelling.
        /// </summary>
        public const string MsgId = "MsgId";
        public const string CreDtTm = "CreDtTm";
        public const string FwdgAgt = "FwdgAgt";
        public const string DbtrAgt = "DbtrAgt";
        public const string CdtrAgt = "CdtrAgt";
        /// <summary>
        /// The Orgnl* names refer back to the message whose status is being reported.
        /// </summary>
        public const string OrgnlGrpInfAndSts = "OrgnlGrpInfAndSts";
        public const string OrgnlMsgId = "OrgnlMsgId";
        public const string OrgnlMsgNmId = "OrgnlMsgNmId";
        public const string OrgnlCreDtTm = "OrgnlCreDtTm";
        public const string OrgnlNbOfTxs = "OrgnlNbOfTxs";
        public const string OrgnlCtrlSum = "OrgnlCtrlSum";
        public const string GrpSts = "GrpSts";
        public const string OrgnlPmtInfAndSts = "OrgnlPmtInfAndSts";
        public const string OrgnlPmtInfId = "OrgnlPmtInfId";
        public const string PmtInfSts = "PmtInfSts";
    }
}
