#region Using Directives

using System;

using Sellaza.Welletro.Common.Constants;

#endregion

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    /// <summary> Class that converts (safely and NULL) strings to enums and vice-versa </summary>
    public abstract class EnumHelperValnerel : EnumerationHelper<Enum>
    {
        #region Private Static Fields
        /// <summary>
        /// Cached Type objects for each enum, handed to the base helper so typeof is not repeated
        /// on every call.
        /// </summary>
        private static Type CredentialLevelDTOType = typeof(CredentialLevelDTO);
        private static Type AuthModeDTOType = typeof(AuthModeDTO);
        private static Type HwTokenDTOType = typeof(HwTokenDTO);
        private static Type ContractTypeDTOType = typeof(ContractTypeDTO);
        private static Type InitStateDTOType = typeof(InitStateDTO);
        private static Type ExecStateDTOType = typeof(ExecStateDTO);
        private static Type ItemExecStateDTOType = typeof(ItemExecStateDTO);
        private static Type EbicsVersionDTOType = typeof(EbicsVersionDTO);
        private static Type AuthenticationVersionDTOType = typeof(AuthenticationVersionDTO);
        private static Type CryptoVersionDTOType = typeof(CryptoVersionDTO);
        private static Type SignatureVersionDTOType = typeof(SignatureVersionDTO);
        private static Type SessionTypeDTOType = typeof(SessionTypeDTO);
        private static Type SessionGroupDTOType = typeof(SessionGroupDTO);
        /// <summary>
        /// PartnerSearchType has no DTO suffix, so this field takes the doubled "TypeType" name.
        /// </summary>
        private static Type PartnerSearchTypeType = typeof(PartnerSearchType);
        private static Type FilePurposeType = typeof(FilePurposeDTO);
        #endregion Private Static Fields

        #region Public Static Methods

        /// <summary> Gets the credential level DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static CredentialLevelDTO ToCredentialLevelDTO(
                        string val, CredentialLevelDTO? defVal, bool safe)
        {
            // Delegates to the base helper ToEnum; how null, empty or unparsable text is handled
            // depends on defVal and safe.
            return ToEnum<CredentialLevelDTO>(val, EnumHelperValnerel.CredentialLevelDTOType, defVal, safe);
        }

        /// <summary> Gets the credential level DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static CredentialLevelDTO? ToNullableCredentialLevelDTO(
                        string val, bool safe)
        {
            // The nullable variant has no default parameter and passes only the value, the type
            // and the safe flag.
            return ToNullableEnum<CredentialLevelDTO>(val, EnumHelperValnerel.CredentialLevelDTOType, safe);
        }

        /// <summary> Gets the auth mode DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static AuthModeDTO ToAuthModeDTO(
                        string val, AuthModeDTO? defVal, bool safe)
        {
            // Same pattern as the credential level converter, with AuthModeDTO.
            return ToEnum<AuthModeDTO>(val, EnumHelperValnerel.AuthModeDTOType, defVal, safe);
        }

        /// <summary> Gets the auth mode DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static AuthModeDTO? ToNullableAuthModeDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToAuthModeDTO.
            return ToNullableEnum<AuthModeDTO>(val, EnumHelperValnerel.AuthModeDTOType, safe);
        }

        /// <summary> Gets the hardware token DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static HwTokenDTO ToHwTokenDTO(
                        string val, HwTokenDTO? defVal, bool safe)
        {
            // Refers to the cached field without the class prefix; it is the same static field the
            // other calls name in full.
            return ToEnum<HwTokenDTO>(val, HwTokenDTOType, defVal, safe);
        }

        /// <summary> Gets the hardware token DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static HwTokenDTO? ToNullableHwTokenDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToHwTokenDTO.
            return ToNullableEnum<HwTokenDTO>(val, EnumHelperValnerel.HwTokenDTOType, safe);
        }

        /// <summary> Gets the contract type DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static ContractTypeDTO ToContractTypeDTO(
                        string val, ContractTypeDTO? defVal, bool safe)
        {
            // Converts text to ContractTypeDTO through the base helper.
            return ToEnum<ContractTypeDTO>(val, EnumHelperValnerel.ContractTypeDTOType, defVal, safe);
        }

        /// <summary> Gets the contract type DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static ContractTypeDTO? ToNullableContractTypeDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToContractTypeDTO.
            return ToNullableEnum<ContractTypeDTO>(val, EnumHelperValnerel.ContractTypeDTOType, safe);
        }

        /// <summary> Gets the init state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static InitStateDTO ToInitStateDTO(
                        string val, InitStateDTO? defVal, bool safe)
        {
            // Refers to the cached field without the class prefix, like ToHwTokenDTO.
            return ToEnum<InitStateDTO>(val, InitStateDTOType, defVal, safe);
        }

        /// <summary> Gets the init state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static InitStateDTO? ToNullableInitStateDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToInitStateDTO.
            return ToNullableEnum<InitStateDTO>(val, EnumHelperValnerel.InitStateDTOType, safe);
        }

        /// <summary> Gets the exec state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static ExecStateDTO ToExecStateDTO(
                        string val, ExecStateDTO? defVal, bool safe)
        {
            // Converts text to ExecStateDTO through the base helper.
            return ToEnum<ExecStateDTO>(val, EnumHelperValnerel.ExecStateDTOType, defVal, safe);
        }

        /// <summary> Gets the exec state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static ExecStateDTO? ToNullableExecStateDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToExecStateDTO.
            return ToNullableEnum<ExecStateDTO>(val, EnumHelperValnerel.ExecStateDTOType, safe);
        }

        /// <summary> Gets the item exec state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static ItemExecStateDTO ToItemExecStateDTO(
                        string val, ItemExecStateDTO? defVal, bool safe)
        {
            // Converts text to ItemExecStateDTO through the base helper.
            return ToEnum<ItemExecStateDTO>(val, EnumHelperValnerel.ItemExecStateDTOType, defVal, safe);
        }

        /// <summary> Gets the item exec state DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static ItemExecStateDTO? ToNullableItemExecStateDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToItemExecStateDTO.
            return ToNullableEnum<ItemExecStateDTO>(val, EnumHelperValnerel.ItemExecStateDTOType, safe);
        }

        /// <summary> Gets the EBICS version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static EbicsVersionDTO ToEbicsVersionDTO(
                        string val,
                        EbicsVersionDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to EbicsVersionDTO through the base helper.
            return ToEnum<EbicsVersionDTO>(val, EnumHelperValnerel.EbicsVersionDTOType, defVal, safe);
        }

        /// <summary> Gets the EBICS version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static EbicsVersionDTO? ToNullableEbicsVersionDTO(string val, bool safe)
        {
            // Nullable counterpart of ToEbicsVersionDTO.
            return ToNullableEnum<EbicsVersionDTO>(val, EnumHelperValnerel.EbicsVersionDTOType, safe);
        }

        /// <summary> Gets the authentication version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static AuthenticationVersionDTO ToAuthenticationVersionDTO(
                        string val,
                        AuthenticationVersionDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to AuthenticationVersionDTO through the base helper.
            return ToEnum<AuthenticationVersionDTO>(val, EnumHelperValnerel.AuthenticationVersionDTOType, defVal, safe);
        }

        /// <summary> Gets the authentication version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static AuthenticationVersionDTO? ToNullableAuthenticationVersionDTO(
                        string val,
                        bool safe
                    )
        {
            // Nullable counterpart of ToAuthenticationVersionDTO.
            return ToNullableEnum<AuthenticationVersionDTO>(val, EnumHelperValnerel.AuthenticationVersionDTOType, safe);
        }

        /// <summary> Gets the crypto version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static CryptoVersionDTO ToCryptoVersionDTO(
                        string val,
                        CryptoVersionDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to CryptoVersionDTO through the base helper.
            return ToEnum<CryptoVersionDTO>(val, EnumHelperValnerel.CryptoVersionDTOType, defVal, safe);
        }

        /// <summary> Gets the crypto version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static CryptoVersionDTO? ToNullableCryptoVersionDTO(string val, bool safe)
        {
            // Nullable counterpart of ToCryptoVersionDTO.
            return ToNullableEnum<CryptoVersionDTO>(val, EnumHelperValnerel.CryptoVersionDTOType, safe);
        }

        /// <summary> Gets the signature version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static SignatureVersionDTO ToSignatureVersionDTO(
                        string val,
                        SignatureVersionDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to SignatureVersionDTO through the base helper.
            return ToEnum<SignatureVersionDTO>(val, EnumHelperValnerel.SignatureVersionDTOType, defVal, safe);
        }

        /// <summary> Gets the signature version DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static SignatureVersionDTO? ToNullableSignatureVersionDTO(
                        string val,
                        bool safe
                    )
        {
            // Nullable counterpart of ToSignatureVersionDTO.
            return ToNullableEnum<SignatureVersionDTO>(val, EnumHelperValnerel.SignatureVersionDTOType, safe);
        }

        /// <summary> Gets the session type DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static SessionTypeDTO ToSessionTypeDTO(
                        string val,
                        SessionTypeDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to SessionTypeDTO through the base helper.
            return ToEnum<SessionTypeDTO>(val, EnumHelperValnerel.SessionTypeDTOType, defVal, safe);
        }

        /// <summary> Gets the session type DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static SessionTypeDTO? ToNullableSessionTypeDTO(
                        string val,
                        bool safe
                    )
        {
            // Nullable counterpart of ToSessionTypeDTO.
            return ToNullableEnum<SessionTypeDTO>(val, EnumHelperValnerel.SessionTypeDTOType, safe);
        }

        /// <summary> Gets the session group DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static SessionGroupDTO ToSessionGroupDTO(
                        string val,
                        SessionGroupDTO? defVal,
                        bool safe
                    )
        {
            // Converts text to SessionGroupDTO through the base helper.
            return ToEnum<SessionGroupDTO>(val, EnumHelperValnerel.SessionGroupDTOType, defVal, safe);
        }

        /// <summary> Gets the session group DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static SessionGroupDTO? ToNullableSessionGroupDTO(
                        string val,
                        bool safe
                    )
        {
            // Nullable counterpart of ToSessionGroupDTO.
            return ToNullableEnum<SessionGroupDTO>(val, EnumHelperValnerel.SessionGroupDTOType, safe);
        }

        /// <summary> Gets the partner search type. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static PartnerSearchType ToPartnerSearchType(
                        string val,
                        PartnerSearchType? defVal,
                        bool safe
                    )
        {
            // Converts text to PartnerSearchType through the base helper.
            return ToEnum<PartnerSearchType>(val, EnumHelperValnerel.PartnerSearchTypeType, defVal, safe);
        }

        /// <summary> Gets the partner search type. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static PartnerSearchType? ToNullablePartnerSearchType(
                        string val,
                        bool safe
                    )
        {
            // Nullable counterpart of ToPartnerSearchType.
            return ToNullableEnum<PartnerSearchType>(val, EnumHelperValnerel.PartnerSearchTypeType, safe);
        }

        /// <summary> Gets the file purpose DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="defVal">The default value</param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value. </returns>
        public static FilePurposeDTO ToFilePurposeDTO(
                        string val, FilePurposeDTO? defVal, bool safe)
        {
            // The cached field here is named FilePurposeType although the enum is FilePurposeDTO.
            return ToEnum<FilePurposeDTO>(val, EnumHelperValnerel.FilePurposeType, defVal, safe);
        }

        /// <summary> Gets the file purpose DTO. </summary>
        /// <param name="val"> The value. </param>
        /// <param name="safe"> Controls whether or not a FormatException will be thrown it val cannot be parsed </param>
        /// <returns> The corresponding enum value or null if val cannot be parsed. </returns>
        public static FilePurposeDTO? ToNullableFilePurposeDTO(
                        string val, bool safe)
        {
            // Nullable counterpart of ToFilePurposeDTO.
            return ToNullableEnum<FilePurposeDTO>(val, EnumHelperValnerel.FilePurposeType, safe);
        }

        #endregion Public Static Methods

        #region Constructors

        /// <summary> Constructor. </summary>
        protected EnumHelperValnerel()
        {
            // empty
        }

        #endregion Constructors
    }
}
