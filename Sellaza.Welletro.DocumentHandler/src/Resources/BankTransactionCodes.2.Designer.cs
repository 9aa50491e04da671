namespace Sellaza.Welletro.DocumentHandler.Resources {
    public partial class BankTransactionCodes {
        
        public static string _3611 {
            get {
                return ResourceManager.GetString("3611", resourceCulture);
            }
        }
        
        public static string _3612 {
            get {
                return ResourceManager.GetString("3612", resourceCulture);
            }
        }
        
        public static string _3613 {
            get {
                return ResourceManager.GetString("3613", resourceCulture);
            }
        }
        
        public static string _3614 {
            get {
                return ResourceManager.GetString("3614", resourceCulture);
            }
        }
        
        public static string _4000 {
            get {
                return ResourceManager.GetString("4000", resourceCulture);
            }
        }
        
        public static string _4001 {
            get {
                return ResourceManager.GetString("4001", resourceCulture);
            }
        }
        
        public static string _4002 {
            get {
                return ResourceManager.GetString("4002", resourceCulture);
            }
        }
        
        public static string _4003 {
            get {
                return ResourceManager.GetString("4003", resourceCulture);
            }
        }
        
        public static string _4004 {
            get {
                return ResourceManager.GetString("4004", resourceCulture);
            }
        }
        
        public static string _4005 {
            get {
                return ResourceManager.GetString("4005", resourceCulture);
            }
        }
        
        public static string _4006 {
            get {
                return ResourceManager.GetString("4006", resourceCulture);
            }
        }
        
        public static string _4007 {
            get {
                return ResourceManager.GetString("4007", resourceCulture);
            }
        }
        
        public static string _4008 {
            get {
                return ResourceManager.GetString("4008", resourceCulture);
            }
        }
        
        public static string _4009 {
            get {
                return ResourceManager.GetString("4009", resourceCulture);
            }
        }
        
        public static string _4010 {
            get {
                return ResourceManager.GetString("4010", resourceCulture);
            }
        }
        
        public static string _4011 {
            get {
                return ResourceManager.GetString("4011", resourceCulture);
            }
        }
        
        public static string _4012 {
            get {
                return ResourceManager.GetString("4012", resourceCulture);
            }
        }
        
        public static string _4013 {
            get {
                return ResourceManager.GetString("4013", resourceCulture);
            }
        }
        
        public static string _4014 {
            get {
                return ResourceManager.GetString("4014", resourceCulture);
            }
        }
        
        public static string _4015 {
            get {
                return ResourceManager.GetString("4015", resourceCulture);
            }
        }
        
        public static string _4016 {
            get {
                return ResourceManager.GetString("4016", resourceCulture);
            }
        }
        
        public static string _4017 {
            get {
                return ResourceManager.GetString("4017", resourceCulture);
            }
        }
        
        public static string _4018 {
            get {
                return ResourceManager.GetString("4018", resourceCulture);
            }
        }
        
        public static string _4019 {
            get {
                return ResourceManager.GetString("4019", resourceCulture);
            }
        }
        
        public static string _4020 {
            get {
                return ResourceManager.GetString("4020", resourceCulture);
            }
        }
        
        public static string _4021 {
            get {
                return ResourceManager.GetString("4021", resourceCulture);
            }
        }
        
        public static string _4022 {
            get {
                return ResourceManager.GetString("4022", resourceCulture);
            }
        }
        
        public static string _4023 {
            get {
                return ResourceManager.GetString("4023", resourceCulture);
            }
        }
        
        public static string _4024 {
            get {
                return ResourceManager.GetString("4024", resourceCulture);
            }
        }
        
        public static string _4025 {
            get {
                return ResourceManager.GetString("4025", resourceCulture);
            }
        }
        
        public static string _4026 {
            get {
                return ResourceManager.GetString("4026", resourceCulture);
            }
        }
        
        public static string _4027 {
            get {
                return ResourceManager.GetString("4027", resourceCulture);
            }
        }
        
        public static string _4028 {
            get {
                return ResourceManager.GetString("4028", resourceCulture);
            }
        }
        
        public static string _4029 {
            get {
                return ResourceManager.GetString("4029", resourceCulture);
            }
        }
        
        public static string _4030 {
            get {
                return ResourceManager.GetString("4030", resourceCulture);
            }
        }
        
        public static string _4031 {
            get {
                return ResourceManager.GetString("4031", resourceCulture);
            }
        }
        
        public static string _4032 {
            get {
                return ResourceManager.GetString("4032", resourceCulture);
            }
        }
        
        public static string _4033 {
            get {
                return ResourceManager.GetString("4033", resourceCulture);
            }
        }
        
        public static string _4034 {
            get {
                return ResourceManager.GetString("4034", resourceCulture);
            }
        }
        
        public static string _4035 {
            get {
                return ResourceManager.GetString("4035", resourceCulture);
            }
        }
        
        public static string _4036 {
            get {
                return ResourceManager.GetString("4036", resourceCulture);
            }
        }
        
        public static string _4037 {
            get {
                return ResourceManager.GetString("4037", resourceCulture);
            }
        }
        
        public static string _4038 {
            get {
                return ResourceManager.GetString("4038", resourceCulture);
            }
        }
        
        public static string _4039 {
            get {
                return ResourceManager.GetString("4039", resourceCulture);
            }
        }
        
        public static string _4040 {
            get {
                return ResourceManager.GetString("4040", resourceCulture);
            }
        }
        
        public static string _4041 {
            get {
                return ResourceManager.GetString("4041", resourceCulture);
            }
        }
        
        public static string _4042 {
            get {
                return ResourceManager.GetString("4042", resourceCulture);
            }
        }
        
        public static string _4043 {
            get {
                return ResourceManager.GetString("4043", resourceCulture);
            }
        }
        
        public static string _4044 {
            get {
                return ResourceManager.GetString("4044", resourceCulture);
            }
        }
        
        public static string _4045 {
            get {
                return ResourceManager.GetString("4045", resourceCulture);
            }
        }
        
        public static string _4046 {
            get {
                return ResourceManager.GetString("4046", resourceCulture);
            }
        }
        
        public static string _4047 {
            get {
                return ResourceManager.GetString("4047", resourceCulture);
            }
        }
        
        public static string _4048 {
            get {
                return ResourceManager.GetString("4048", resourceCulture);
            }
        }
        
        public static string _4049 {
            get {
                return ResourceManager.GetString("4049", resourceCulture);
            }
        }
        
        public static string _4050 {
            get {
                return ResourceManager.GetString("4050", resourceCulture);
            }
        }
        
        public static string _4051 {
            get {
                return ResourceManager.GetString("4051", resourceCulture);
            }
        }
        
        public static string _4052 {
            get {
                return ResourceManager.GetString("4052", resourceCulture);
            }
        }
        
        public static string _4053 {
            get {
                return ResourceManager.GetString("4053", resourceCulture);
            }
        }
        
        public static string _4054 {
            get {
                return ResourceManager.GetString("4054", resourceCulture);
            }
        }
        
        public static string _4055 {
            get {
                return ResourceManager.GetString("4055", resourceCulture);
            }
        }
        
        public static string _4056 {
            get {
                return ResourceManager.GetString("4056", resourceCulture);
            }
        }
        
        public static string _4057 {
            get {
                return ResourceManager.GetString("4057", resourceCulture);
            }
        }
        
        public static string _4058 {
            get {
                return ResourceManager.GetString("4058", resourceCulture);
            }
        }
        
        public static string _4059 {
            get {
                return ResourceManager.GetString("4059", resourceCulture);
            }
        }
        
        public static string _4060 {
            get {
                return ResourceManager.GetString("4060", resourceCulture);
            }
        }
        
        public static string _4061 {
            get {
                return ResourceManager.GetString("4061", resourceCulture);
            }
        }
        
        public static string _4062 {
            get {
                return ResourceManager.GetString("4062", resourceCulture);
            }
        }
        
        public static string _4063 {
            get {
                return ResourceManager.GetString("4063", resourceCulture);
            }
        }
        
        public static string _4064 {
            get {
                return ResourceManager.GetString("4064", resourceCulture);
            }
        }
        
        public static string _4065 {
            get {
                return ResourceManager.GetString("4065", resourceCulture);
            }
        }
        
        public static string _4066 {
            get {
                return ResourceManager.GetString("4066", resourceCulture);
            }
        }
        
        public static string _4067 {
            get {
                return ResourceManager.GetString("4067", resourceCulture);
            }
        }
        
        public static string _4068 {
            get {
                return ResourceManager.GetString("4068", resourceCulture);
            }
        }
        
        public static string _4069 {
            get {
                return ResourceManager.GetString("4069", resourceCulture);
            }
        }
        
        public static string _5000 {
            get {
                return ResourceManager.GetString("5000", resourceCulture);
            }
        }
        
        public static string _5001 {
            get {
                return ResourceManager.GetString("5001", resourceCulture);
            }
        }
        
        public static string _5002 {
            get {
                return ResourceManager.GetString("5002", resourceCulture);
            }
        }
        
        public static string _5003 {
            get {
                return ResourceManager.GetString("5003", resourceCulture);
            }
        }
        
        public static string _5004 {
            get {
                return ResourceManager.GetString("5004", resourceCulture);
            }
        }
        
        public static string _5005 {
            get {
                return ResourceManager.GetString("5005", resourceCulture);
            }
        }
        
        public static string _5006 {
            get {
                return ResourceManager.GetString("5006", resourceCulture);
            }
        }
        
        public static string _5007 {
            get {
                return ResourceManager.GetString("5007", resourceCulture);
            }
        }
        
        public static string _5008 {
            get {
                return ResourceManager.GetString("5008", resourceCulture);
            }
        }
        
        public static string _5009 {
            get {
                return ResourceManager.GetString("5009", resourceCulture);
            }
        }

        public static string _5010 {
            get {
                return ResourceManager.GetString("5010", resourceCulture);
            }
        }
        
        public static string _5011 {
            get {
                return ResourceManager.GetString("5011", resourceCulture);
            }
        }
        
        public static string _5012 {
            get {
                return ResourceManager.GetString("5012", resourceCulture);
            }
        }
        
        public static string _5013 {
            get {
                return ResourceManager.GetString("5013", resourceCulture);
            }
        }
        
        public static string _5014 {
            get {
                return ResourceManager.GetString("5014", resourceCulture);
            }
        }
        
        public static string _5015 {
            get {
                return ResourceManager.GetString("5015", resourceCulture);
            }
        }
        
        public static string _5016 {
            get {
                return ResourceManager.GetString("5016", resourceCulture);
            }
        }
        
        public static string _5017 {
            get {
                return ResourceManager.GetString("5017", resourceCulture);
            }
        }
        
        public static string _6000 {
            get {
                return ResourceManager.GetString("6000", resourceCulture);
            }
        }
        
        public static string _6001 {
            get {
                return ResourceManager.GetString("6001", resourceCulture);
            }
        }
        
        public static string _6002 {
            get {
                return ResourceManager.GetString("6002", resourceCulture);
            }
        }
        
        public static string _6003 {
            get {
                return ResourceManager.GetString("6003", resourceCulture);
            }
        }
        
        public static string _6004 {
            get {
                return ResourceManager.GetString("6004", resourceCulture);
            }
        }
        
        public static string _6005 {
            get {
                return ResourceManager.GetString("6005", resourceCulture);
            }
        }
        
        public static string _6007 {
            get {
                return ResourceManager.GetString("6007", resourceCulture);
            }
        }
        
        public static string _6008 {
            get {
                return ResourceManager.GetString("6008", resourceCulture);
            }
        }
        
        public static string _6009 {
            get {
                return ResourceManager.GetString("6009", resourceCulture);
            }
        }
        
        public static string _6010 {
            get {
                return ResourceManager.GetString("6010", resourceCulture);
            }
        }
        
        public static string _6011 {
            get {
                return ResourceManager.GetString("6011", resourceCulture);
            }
        }
        
        public static string _6012 {
            get {
                return ResourceManager.GetString("6012", resourceCulture);
            }
        }
        
        public static string _6013 {
            get {
                return ResourceManager.GetString("6013", resourceCulture);
            }
        }
        
        public static string _6014 {
            get {
                return ResourceManager.GetString("6014", resourceCulture);
            }
        }
        
        public static string _6015 {
            get {
                return ResourceManager.GetString("6015", resourceCulture);
            }
        }
        
        public static string _6016 {
            get {
                return ResourceManager.GetString("6016", resourceCulture);
            }
        }
        
        public static string _6017 {
            get {
                return ResourceManager.GetString("6017", resourceCulture);
            }
        }
        
        public static string _6018 {
            get {
                return ResourceManager.GetString("6018", resourceCulture);
            }
        }
        
        public static string _6019 {
            get {
                return ResourceManager.GetString("6019", resourceCulture);
            }
        }
        
        public static string _6020 {
            get {
                return ResourceManager.GetString("6020", resourceCulture);
            }
        }
        
        public static string _6021 {
            get {
                return ResourceManager.GetString("6021", resourceCulture);
            }
        }
        
        public static string _6022 {
            get {
                return ResourceManager.GetString("6022", resourceCulture);
            }
        }
        
        public static string _6023 {
            get {
                return ResourceManager.GetString("6023", resourceCulture);
            }
        }
        
        public static string _6024 {
            get {
                return ResourceManager.GetString("6024", resourceCulture);
            }
        }
        
        public static string _6025 {
            get {
                return ResourceManager.GetString("6025", resourceCulture);
            }
        }
        
        public static string _6026 {
            get {
                return ResourceManager.GetString("6026", resourceCulture);
            }
        }
        
        public static string _6027 {
            get {
                return ResourceManager.GetString("6027", resourceCulture);
            }
        }
        
        public static string _6028 {
            get {
                return ResourceManager.GetString("6028", resourceCulture);
            }
        }
        
        public static string _6029 {
            get {
                return ResourceManager.GetString("6029", resourceCulture);
            }
        }
        
        public static string _6030 {
            get {
                return ResourceManager.GetString("6030", resourceCulture);
            }
        }
        
        public static string _6031 {
            get {
                return ResourceManager.GetString("6031", resourceCulture);
            }
        }
        
        public static string _6032 {
            get {
                return ResourceManager.GetString("6032", resourceCulture);
            }
        }
        
        public static string _6033 {
            get {
                return ResourceManager.GetString("6033", resourceCulture);
            }
        }
        
        public static string _6034 {
            get {
                return ResourceManager.GetString("6034", resourceCulture);
            }
        }
        
        public static string _6035 {
            get {
                return ResourceManager.GetString("6035", resourceCulture);
            }
        }
        
        public static string _6036 {
            get {
                return ResourceManager.GetString("6036", resourceCulture);
            }
        }
        
        public static string _6037 {
            get {
                return ResourceManager.GetString("6037", resourceCulture);
            }
        }
        
        public static string _6038 {
            get {
                return ResourceManager.GetString("6038", resourceCulture);
            }
        }
        
        public static string _6039 {
            get {
                return ResourceManager.GetString("6039", resourceCulture);
            }
        }
        
        public static string _6040 {
            get {
                return ResourceManager.GetString("6040", resourceCulture);
            }
        }
        
        public static string _6041 {
            get {
                return ResourceManager.GetString("6041", resourceCulture);
            }
        }
        
        public static string _6042 {
            get {
                return ResourceManager.GetString("6042", resourceCulture);
            }
        }
        
        public static string _6043 {
            get {
                return ResourceManager.GetString("6043", resourceCulture);
            }
        }
        
        public static string _6044 {
            get {
                return ResourceManager.GetString("6044", resourceCulture);
            }
        }
        
        public static string _6045 {
            get {
                return ResourceManager.GetString("6045", resourceCulture);
            }
        }
        
        public static string _6046 {
            get {
                return ResourceManager.GetString("6046", resourceCulture);
            }
        }
        
        public static string _6047 {
            get {
                return ResourceManager.GetString("6047", resourceCulture);
            }
        }
        
        public static string _6048 {
            get {
                return ResourceManager.GetString("6048", resourceCulture);
            }
        }
        
        public static string _6049 {
            get {
                return ResourceManager.GetString("6049", resourceCulture);
            }
        }
        
        public static string _6050 {
            get {
                return ResourceManager.GetString("6050", resourceCulture);
            }
        }
        
        public static string _6051 {
            get {
                return ResourceManager.GetString("6051", resourceCulture);
            }
        }
        
        public static string _6052 {
            get {
                return ResourceManager.GetString("6052", resourceCulture);
            }
        }
        
        public static string _6053 {
            get {
                return ResourceManager.GetString("6053", resourceCulture);
            }
        }
        
        public static string _6054 {
            get {
                return ResourceManager.GetString("6054", resourceCulture);
            }
        }
        
        public static string _6055 {
            get {
                return ResourceManager.GetString("6055", resourceCulture);
            }
        }
        
        public static string _6056 {
            get {
                return ResourceManager.GetString("6056", resourceCulture);
            }
        }
        
        public static string _7000 {
            get {
                return ResourceManager.GetString("7000", resourceCulture);
            }
        }
        
        public static string _7001 {
            get {
                return ResourceManager.GetString("7001", resourceCulture);
            }
        }
        
        public static string _7002 {
            get {
                return ResourceManager.GetString("7002", resourceCulture);
            }
        }
        
        public static string _7003 {
            get {
                return ResourceManager.GetString("7003", resourceCulture);
            }
        }
        
        public static string _7004 {
            get {
                return ResourceManager.GetString("7004", resourceCulture);
            }
        }
        
        public static string _7005 {
            get {
                return ResourceManager.GetString("7005", resourceCulture);
            }
        }
        
        public static string _7006 {
            get {
                return ResourceManager.GetString("7006", resourceCulture);
            }
        }
        
        public static string _7007 {
            get {
                return ResourceManager.GetString("7007", resourceCulture);
            }
        }
        
        public static string _7008 {
            get {
                return ResourceManager.GetString("7008", resourceCulture);
            }
        }
        
        public static string _7009 {
            get {
                return ResourceManager.GetString("7009", resourceCulture);
            }
        }
        
        public static string _7010 {
            get {
                return ResourceManager.GetString("7010", resourceCulture);
            }
        }
        
        public static string _7011 {
            get {
                return ResourceManager.GetString("7011", resourceCulture);
            }
        }
        
        public static string _7012 {
            get {
                return ResourceManager.GetString("7012", resourceCulture);
            }
        }
        
        public static string _7013 {
            get {
                return ResourceManager.GetString("7013", resourceCulture);
            }
        }
        
        public static string _7014 {
            get {
                return ResourceManager.GetString("7014", resourceCulture);
            }
        }
        
        public static string _7015 {
            get {
                return ResourceManager.GetString("7015", resourceCulture);
            }
        }
        
        public static string _7016 {
            get {
                return ResourceManager.GetString("7016", resourceCulture);
            }
        }
        
        public static string _7017 {
            get {
                return ResourceManager.GetString("7017", resourceCulture);
            }
        }
        
        public static string _7018 {
            get {
                return ResourceManager.GetString("7018", resourceCulture);
            }
        }
        
        public static string _7019 {
            get {
                return ResourceManager.GetString("7019", resourceCulture);
            }
        }
        
        public static string _7020 {
            get {
                return ResourceManager.GetString("7020", resourceCulture);
            }
        }
        
        public static string _7021 {
            get {
                return ResourceManager.GetString("7021", resourceCulture);
            }
        }
        
        public static string _7022 {
            get {
                return ResourceManager.GetString("7022", resourceCulture);
            }
        }
        
        public static string _7023 {
            get {
                return ResourceManager.GetString("7023", resourceCulture);
            }
        }
        
        public static string _7024 {
            get {
                return ResourceManager.GetString("7024", resourceCulture);
            }
        }
        
        public static string _7025 {
            get {
                return ResourceManager.GetString("7025", resourceCulture);
            }
        }
        
        public static string _7026 {
            get {
                return ResourceManager.GetString("7026", resourceCulture);
            }
        }
        
        public static string _7027 {
            get {
                return ResourceManager.GetString("7027", resourceCulture);
            }
        }
        
        public static string _7028 {
            get {
                return ResourceManager.GetString("7028", resourceCulture);
            }
        }
        
        public static string _7029 {
            get {
                return ResourceManager.GetString("7029", resourceCulture);
            }
        }
        
        public static string _7030 {
            get {
                return ResourceManager.GetString("7030", resourceCulture);
            }
        }
        
        public static string _7031 {
            get {
                return ResourceManager.GetString("7031", resourceCulture);
            }
        }
        
        public static string _7032 {
            get {
                return ResourceManager.GetString("7032", resourceCulture);
            }
        }
        
        public static string _7033 {
            get {
                return ResourceManager.GetString("7033", resourceCulture);
            }
        }
        
        public static string _7034 {
            get {
                return ResourceManager.GetString("7034", resourceCulture);
            }
        }
        
        public static string _7035 {
            get {
                return ResourceManager.GetString("7035", resourceCulture);
            }
        }
        
        public static string _7036 {
            get {
                return ResourceManager.GetString("7036", resourceCulture);
            }
        }
        
        public static string _7037 {
            get {
                return ResourceManager.GetString("7037", resourceCulture);
            }
        }
        
        public static string _7038 {
            get {
                return ResourceManager.GetString("7038", resourceCulture);
            }
        }
        
        public static string _7039 {
            get {
                return ResourceManager.GetString("7039", resourceCulture);
            }
        }
        
        public static string _7040 {
            get {
                return ResourceManager.GetString("7040", resourceCulture);
            }
        }
        
        public static string _7041 {
            get {
                return ResourceManager.GetString("7041", resourceCulture);
            }
        }
        
        public static string _7042 {
            get {
                return ResourceManager.GetString("7042", resourceCulture);
            }
        }
        
        public static string _7043 {
            get {
                return ResourceManager.GetString("7043", resourceCulture);
            }
        }
        
        public static string _7044 {
            get {
                return ResourceManager.GetString("7044", resourceCulture);
            }
        }
        
        public static string _7045 {
            get {
                return ResourceManager.GetString("7045", resourceCulture);
            }
        }
        
        public static string _7046 {
            get {
                return ResourceManager.GetString("7046", resourceCulture);
            }
        }
        
        public static string _7047 {
            get {
                return ResourceManager.GetString("7047", resourceCulture);
            }
        }
        
        public static string _7048 {
            get {
                return ResourceManager.GetString("7048", resourceCulture);
            }
        }
        
        public static string _7049 {
            get {
                return ResourceManager.GetString("7049", resourceCulture);
            }
        }
        
        public static string _7050 {
            get {
                return ResourceManager.GetString("7050", resourceCulture);
            }
        }
        
        public static string _7051 {
            get {
                return ResourceManager.GetString("7051", resourceCulture);
            }
        }
        
        public static string _7052 {
            get {
                return ResourceManager.GetString("7052", resourceCulture);
            }
        }
        
        public static string _7053 {
            get {
                return ResourceManager.GetString("7053", resourceCulture);
            }
        }
        
        public static string _7054 {
            get {
                return ResourceManager.GetString("7054", resourceCulture);
            }
        }
        
        public static string _7055 {
            get {
                return ResourceManager.GetString("7055", resourceCulture);
            }
        }
        
        public static string _7056 {
            get {
                return ResourceManager.GetString("7056", resourceCulture);
            }
        }
        
        public static string _7057 {
            get {
                return ResourceManager.GetString("7057", resourceCulture);
            }
        }
        
        public static string _7058 {
            get {
                return ResourceManager.GetString("7058", resourceCulture);
            }
        }
        
        public static string _7059 {
            get {
                return ResourceManager.GetString("7059", resourceCulture);
            }
        }
        
        public static string _7060 {
            get {
                return ResourceManager.GetString("7060", resourceCulture);
            }
        }
        
        public static string _7061 {
            get {
                return ResourceManager.GetString("7061", resourceCulture);
            }
        }
        
        public static string _7062 {
            get {
                return ResourceManager.GetString("7062", resourceCulture);
            }
        }
        
        public static string _7063 {
            get {
                return ResourceManager.GetString("7063", resourceCulture);
            }
        }
        
        public static string _7064 {
            get {
                return ResourceManager.GetString("7064", resourceCulture);
            }
        }
        
        public static string _7065 {
            get {
                return ResourceManager.GetString("7065", resourceCulture);
            }
        }
        
        public static string _7066 {
            get {
                return ResourceManager.GetString("7066", resourceCulture);
            }
        }
        
        public static string _7067 {
            get {
                return ResourceManager.GetString("7067", resourceCulture);
            }
        }
        
        public static string _7068 {
            get {
                return ResourceManager.GetString("7068", resourceCulture);
            }
        }
        
        public static string _7069 {
            get {
                return ResourceManager.GetString("7069", resourceCulture);
            }
        }
        
        public static string _7070 {
            get {
                return ResourceManager.GetString("7070", resourceCulture);
            }
        }
        
        public static string _7071 {
            get {
                return ResourceManager.GetString("7071", resourceCulture);
            }
        }
        
        public static string _7072 {
            get {
                return ResourceManager.GetString("7072", resourceCulture);
            }
        }
        
        public static string _7073 {
            get {
                return ResourceManager.GetString("7073", resourceCulture);
            }
        }
        
        public static string _7074 {
            get {
                return ResourceManager.GetString("7074", resourceCulture);
            }
        }
        
        public static string _7075 {
            get {
                return ResourceManager.GetString("7075", resourceCulture);
            }
        }
        
        public static string _7076 {
            get {
                return ResourceManager.GetString("7076", resourceCulture);
            }
        }
        
        public static string _7077 {
            get {
                return ResourceManager.GetString("7077", resourceCulture);
            }
        }
        
        public static string _7078 {
            get {
                return ResourceManager.GetString("7078", resourceCulture);
            }
        }
        
        public static string _7079 {
            get {
                return ResourceManager.GetString("7079", resourceCulture);
            }
        }
        
        public static string _7080 {
            get {
                return ResourceManager.GetString("7080", resourceCulture);
            }
        }
        
        public static string _7081 {
            get {
                return ResourceManager.GetString("7081", resourceCulture);
            }
        }
        
        public static string _7082 {
            get {
                return ResourceManager.GetString("7082", resourceCulture);
            }
        }
        
        public static string _7083 {
            get {
                return ResourceManager.GetString("7083", resourceCulture);
            }
        }
        
        public static string _7085 {
            get {
                return ResourceManager.GetString("7085", resourceCulture);
            }
        }
        
        public static string _8000 {
            get {
                return ResourceManager.GetString("8000", resourceCulture);
            }
        }
        
        public static string _8001 {
            get {
                return ResourceManager.GetString("8001", resourceCulture);
            }
        }
        
        public static string _8002 {
            get {
                return ResourceManager.GetString("8002", resourceCulture);
            }
        }
        
        public static string _8003 {
            get {
                return ResourceManager.GetString("8003", resourceCulture);
            }
        }
        
        public static string _8004 {
            get {
                return ResourceManager.GetString("8004", resourceCulture);
            }
        }
        
        public static string _8005 {
            get {
                return ResourceManager.GetString("8005", resourceCulture);
            }
        }
        
        public static string _8006 {
            get {
                return ResourceManager.GetString("8006", resourceCulture);
            }
        }
        
        public static string _8007 {
            get {
                return ResourceManager.GetString("8007", resourceCulture);
            }
        }
        
        public static string _8008 {
            get {
                return ResourceManager.GetString("8008", resourceCulture);
            }
        }
        
        public static string _8009 {
            get {
                return ResourceManager.GetString("8009", resourceCulture);
            }
        }
        
        public static string _8010 {
            get {
                return ResourceManager.GetString("8010", resourceCulture);
            }
        }
        
        public static string _8011 {
            get {
                return ResourceManager.GetString("8011", resourceCulture);
            }
        }
        
        public static string _8012 {
            get {
                return ResourceManager.GetString("8012", resourceCulture);
            }
        }
        
        public static string _8013 {
            get {
                return ResourceManager.GetString("8013", resourceCulture);
            }
        }
        
        public static string _8014 {
            get {
                return ResourceManager.GetString("8014", resourceCulture);
            }
        }
        
        public static string _8015 {
            get {
                return ResourceManager.GetString("8015", resourceCulture);
            }
        }
        
        public static string _8016 {
            get {
                return ResourceManager.GetString("8016", resourceCulture);
            }
        }
        
        public static string _8017 {
            get {
                return ResourceManager.GetString("8017", resourceCulture);
            }
        }
        
        public static string _8018 {
            get {
                return ResourceManager.GetString("8018", resourceCulture);
            }
        }
        
        public static string _8019 {
            get {
                return ResourceManager.GetString("8019", resourceCulture);
            }
        }
        
        public static string _8020 {
            get {
                return ResourceManager.GetString("8020", resourceCulture);
            }
        }
        
        public static string _8021 {
            get {
                return ResourceManager.GetString("8021", resourceCulture);
            }
        }
        
        public static string _8022 {
            get {
                return ResourceManager.GetString("8022", resourceCulture);
            }
        }
        
        public static string _8023 {
            get {
                return ResourceManager.GetString("8023", resourceCulture);
            }
        }
        
        public static string _8024 {
            get {
                return ResourceManager.GetString("8024", resourceCulture);
            }
        }
        
        public static string _8025 {
            get {
                return ResourceManager.GetString("8025", resourceCulture);
            }
        }
        
        public static string _8026 {
            get {
                return ResourceManager.GetString("8026", resourceCulture);
            }
        }
        
        public static string _8027 {
            get {
                return ResourceManager.GetString("8027", resourceCulture);
            }
        }
        
        public static string _8028 {
            get {
                return ResourceManager.GetString("8028", resourceCulture);
            }
        }
        
        public static string _8029 {
            get {
                return ResourceManager.GetString("8029", resourceCulture);
            }
        }
        
        public static string _8030 {
            get {
                return ResourceManager.GetString("8030", resourceCulture);
            }
        }
        
        public static string _8031 {
            get {
                return ResourceManager.GetString("8031", resourceCulture);
            }
        }
        
        public static string _8032 {
            get {
                return ResourceManager.GetString("8032", resourceCulture);
            }
        }
        
        public static string _8033 {
            get {
                return ResourceManager.GetString("8033", resourceCulture);
            }
        }
        
        public static string _8034 {
            get {
                return ResourceManager.GetString("8034", resourceCulture);
            }
        }
        
        public static string _8035 {
            get {
                return ResourceManager.GetString("8035", resourceCulture);
            }
        }
        
        public static string _8036 {
            get {
                return ResourceManager.GetString("8036", resourceCulture);
            }
        }
        
        public static string _8037 {
            get {
                return ResourceManager.GetString("8037", resourceCulture);
            }
        }
        
        public static string _8038 {
            get {
                return ResourceManager.GetString("8038", resourceCulture);
            }
        }
        
        public static string _8039 {
            get {
                return ResourceManager.GetString("8039", resourceCulture);
            }
        }
        
        public static string _8040 {
            get {
                return ResourceManager.GetString("8040", resourceCulture);
            }
        }
        
        public static string _8041 {
            get {
                return ResourceManager.GetString("8041", resourceCulture);
            }
        }
        
        public static string _8042 {
            get {
                return ResourceManager.GetString("8042", resourceCulture);
            }
        }
        
        public static string _8043 {
            get {
                return ResourceManager.GetString("8043", resourceCulture);
            }
        }
        
        public static string _8044 {
            get {
                return ResourceManager.GetString("8044", resourceCulture);
            }
        }
        
        public static string _8045 {
            get {
                return ResourceManager.GetString("8045", resourceCulture);
            }
        }
        
        public static string _8046 {
            get {
                return ResourceManager.GetString("8046", resourceCulture);
            }
        }
        
        public static string _8047 {
            get {
                return ResourceManager.GetString("8047", resourceCulture);
            }
        }
        
        public static string _8048 {
            get {
                return ResourceManager.GetString("8048", resourceCulture);
            }
        }
        
        public static string _8049 {
            get {
                return ResourceManager.GetString("8049", resourceCulture);
            }
        }
        
        public static string _8050 {
            get {
                return ResourceManager.GetString("8050", resourceCulture);
            }
        }
        
        public static string _8051 {
            get {
                return ResourceManager.GetString("8051", resourceCulture);
            }
        }
        
        public static string _8052 {
            get {
                return ResourceManager.GetString("8052", resourceCulture);
            }
        }
        
        public static string _8053 {
            get {
                return ResourceManager.GetString("8053", resourceCulture);
            }
        }
        
        public static string _8054 {
            get {
                return ResourceManager.GetString("8054", resourceCulture);
            }
        }
        
        public static string _8055 {
            get {
                return ResourceManager.GetString("8055", resourceCulture);
            }
        }
        
        public static string _8056 {
            get {
                return ResourceManager.GetString("8056", resourceCulture);
            }
        }
        
        public static string _8057 {
            get {
                return ResourceManager.GetString("8057", resourceCulture);
            }
        }
        
        public static string _8058 {
            get {
                return ResourceManager.GetString("8058", resourceCulture);
            }
        }
        
        public static string _8059 {
            get {
                return ResourceManager.GetString("8059", resourceCulture);
            }
        }
        
        public static string _8060 {
            get {
                return ResourceManager.GetString("8060", resourceCulture);
            }
        }
        
        public static string _8061 {
            get {
                return ResourceManager.GetString("8061", resourceCulture);
            }
        }
        
        public static string _8062 {
            get {
                return ResourceManager.GetString("8062", resourceCulture);
            }
        }
        
        public static string _8063 {
            get {
                return ResourceManager.GetString("8063", resourceCulture);
            }
        }
        
        public static string _8064 {
            get {
                return ResourceManager.GetString("8064", resourceCulture);
            }
        }
    }
}
