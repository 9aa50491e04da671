/*
 * Holds fixed settings for one family of bank sites. A config group comes first, with the client
 * config file name, vendor label, default software version, text encoding and file type. One block
 * per bank follows, each with four constants: a display name, a short name, a host path and a
 * numeric ID. All four end in the number from the block's region heading. Forty-four blocks share
 * one host value, so for those banks only the two names and the ID differ, while five blocks have
 * hosts of their own.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.CyberIbis
{
    public static class CyberIbisConstants
    {
        #region Config

        /// <summary>
        /// Only a file name, with no folder part, so the directory it is found in depends on the
        /// code that opens it.
        /// </summary>
        public const string CONFIG_FILE_NAME = "IsClnt.Config.txt";
        public const string VENDOR_APPLICATION = "VALNEREL";
        /// <summary>
        /// Four dot-separated numeric parts, 2, 1, 50 and 0, which is the layout System.Version
        /// parses.
        /// </summary>
        public const string SW_VERSION_DEFAULT_VALUE = "2.1.50.0";

        /// <summary>
        /// ISO-8859-1 stores each character in one byte and covers the ü, ä and é found in the bank
        /// names below; characters outside it, such as the euro sign, cannot be encoded.
        /// </summary>
        public const string ENCODING = "ISO-8859-1";
        /// <summary>
        /// Same text as FILE_TYPE_DTA in both SellazaConstants classes; nothing links the three, so
        /// a change has to be made in each.
        /// </summary>
        public const string FILE_TYPE_DTA = "AUTO.PTK.SELLAZA";
        #endregion


        #region Bank Berner Kantonalbank (790)

        /// <summary>
        /// Every bank block holds exactly these four constants, all suffixed with the number from
        /// its region heading, here 790; a new bank needs all four with one suffix.
        /// </summary>
        public const string BANK_NAME_790 = "Berner Kantonalbank";
        /// <summary>
        /// This and BANK_SHORT_NAME_789 are the only four-letter short names in the class; every
        /// other has three letters.
        /// </summary>
        public const string BANK_SHORT_NAME_790 = "BEKB";

        /// <summary>
        /// One of five blocks with a host of its own, the other 44 sharing a single host value;
        /// every URL here lacks a scheme and ends in a slash.
        /// </summary>
        public const string URL_790 = "banking.bekb.ch/cyberibis/";
        /// <summary>
        /// All 49 IDs in this class are distinct, running from 5 here up to 198, so a new bank
        /// needs a value not yet used.
        /// </summary>
        public const int CYBER_IBIS_ID_790 = 5;

        #endregion

        #region Bank Banque Cantonale du Jura (789)

        public const string BANK_NAME_789 = "Banque Cantonale du Jura";
        public const string BANK_SHORT_NAME_789 = "BCJU";

        /// <summary>
        /// Own host; the ID 7 is the second smallest value in the class.
        /// </summary>
        public const string URL_789 = "banking.bcju.ch/cyberibis/";
        public const int CYBER_IBIS_ID_789 = 7;

        #endregion

        #region Bank Clientis Bank Thur AG (6977)

        /// <summary>
        /// From this block on, blocks run in alphabetical order of short name, so a new block goes
        /// where its short name sorts.
        /// </summary>
        public const string BANK_NAME_6977 = "Clientis Bank Thur";
        public const string BANK_SHORT_NAME_6977 = "BAT";

        /// <summary>
        /// Shared host value, identical in 44 blocks, so for these banks only the two names and the
        /// ID tell them apart.
        /// </summary>
        public const string URL_6977 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6977 = 196;

        #endregion

        #region Bank Clientis Biene - Bank im Rheintal AG (6980)

        public const string BANK_NAME_6980 = "Clientis Biene - Bank im Rheintal";
        public const string BANK_SHORT_NAME_6980 = "BBR";

        public const string URL_6980 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// Same host as the 6977 block; only the names and the ID 157 differ from it.
        /// </summary>
        public const int CYBER_IBIS_ID_6980 = 157;

        #endregion

        #region Bank Clientis Bank Huttwil (6450)

        public const string BANK_NAME_6450 = "Clientis Bank Huttwil";
        public const string BANK_SHORT_NAME_6450 = "BIH";

        public const string URL_6450 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// Shared-host IDs in this class all lie between 112 and 198; this one is 154.
        /// </summary>
        public const int CYBER_IBIS_ID_6450 = 154;

        #endregion

        #region Bank Clientis Bank im Thal AG (6434)

        public const string BANK_NAME_6434 = "Clientis Bank im Thal";
        public const string BANK_SHORT_NAME_6434 = "BIT";

        public const string URL_6434 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// The block suffix 6434 and the ID 172 are separate numbers, and neither is derived from
        /// the other anywhere in this class.
        /// </summary>
        public const int CYBER_IBIS_ID_6434 = 172;

        #endregion

        #region Bank Bank in Zuzwil AG (6964)

        /// <summary>
        /// The display name lacks the prefix most shared-host names start with, although the bank
        /// uses the shared host.
        /// </summary>
        public const string BANK_NAME_6964 = "Bank in Zuzwil";
        public const string BANK_SHORT_NAME_6964 = "BIZ";

        public const string URL_6964 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6964 = 123;

        #endregion

        #region Bank Clientis Banque Jura Laufon (6250)

        public const string BANK_NAME_6250 = "Clientis Banque Jura Laufon";
        public const string BANK_SHORT_NAME_6250 = "BJL";

        public const string URL_6250 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// The ID 112 is the smallest among the shared-host banks.
        /// </summary>
        public const int CYBER_IBIS_ID_6250 = 112;

        #endregion

        #region Bank Clientis Bank Leerau (6588)

        public const string BANK_NAME_6588 = "Clientis Bank Leerau";
        /// <summary>
        /// No two short names in the class repeat, which keeps each one usable as a distinct key.
        /// </summary>
        public const string BANK_SHORT_NAME_6588 = "BLK";

        public const string URL_6588 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6588 = 133;

        #endregion

        #region Bank Clientis BS Bank Schaffhausen AG (6858)

        /// <summary>
        /// The name drops the AG that the region heading shows; the heading is only a comment, and
        /// only this string is a value.
        /// </summary>
        public const string BANK_NAME_6858 = "Clientis BS Bank Schaffhausen";
        public const string BANK_SHORT_NAME_6858 = "BSB";

        public const string URL_6858 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6858 = 127;

        #endregion

        #region Bank Clientis Bezirkssparkasse Uster (6888)

        public const string BANK_NAME_6888 = "Clientis Bezirkssparkasse Uster";
        public const string BANK_SHORT_NAME_6888 = "BSU";

        public const string URL_6888 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// IDs do not follow the alphabetical block order, so neighbouring blocks can hold far
        /// apart values: 162 here, 187 in the next block.
        /// </summary>
        public const int CYBER_IBIS_ID_6888 = 162;

        #endregion

        #region Bank Clientis Bank Sparhafen Zürich AG (6808)

        /// <summary>
        /// The ü in this name lies within ISO-8859-1, the encoding set in the config group.
        /// </summary>
        public const string BANK_NAME_6808 = "Clientis Bank Sparhafen Zürich";
        public const string BANK_SHORT_NAME_6808 = "BSZ";

        public const string URL_6808 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6808 = 187;

        #endregion

        #region Bank Clientis Bank Toggenburg AG (6955)

        public const string BANK_NAME_6955 = "Clientis Bank Toggenburg";
        /// <summary>
        /// The order is by short name, not by display name, so this block follows the B-prefixed
        /// short names.
        /// </summary>
        public const string BANK_SHORT_NAME_6955 = "CBT";

        public const string URL_6955 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6955 = 147;

        #endregion

        #region Bank Clientis Caisse d'Epargne du District de Cossonay (Caisse d'Epargne du District de Cossonay) (6182)

        /// <summary>
        /// This name begins differently from the shared-host names around it, so a search by name
        /// prefix would not group it with them.
        /// </summary>
        public const string BANK_NAME_6182 = "Caisse d'Epargne du District de Cossonay";
        public const string BANK_SHORT_NAME_6182 = "CCO";

        public const string URL_6182 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6182 = 179;

        #endregion

        #region Bank Clientis Caisse d'Epargne du District de Courtelary (Caisse d'Epargne du District de Courtelary) (6240)

        /// <summary>
        /// The apostrophe needs no escaping inside a C# double-quoted string.
        /// </summary>
        public const string BANK_NAME_6240 = "Clientis Caisse d'Epargne du District de Courtelary";
        public const string BANK_SHORT_NAME_6240 = "CEC";

        public const string URL_6240 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6240 = 139;

        #endregion

        #region Bank Clientis Caisse d'Epargne de la Ville de Fribourg (Caisse d'Epargne de la Ville de Fribourg) (6163)

        public const string BANK_NAME_6163 = "Clientis Caisse d'Epargne de la Ville de Fribourg";
        public const string BANK_SHORT_NAME_6163 = "CEF";

        public const string URL_6163 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6163 = 119;

        #endregion

        #region Bank Clientis Caisse d'Epargne de Prez, Corserey et Noréaz (Caisse d'Epargne de Prez, Corserey et Noréaz) (6156)

        /// <summary>
        /// The name holds both an é and a comma; both stay plain characters inside one string
        /// literal.
        /// </summary>
        public const string BANK_NAME_6156 = "Clientis Caisse d'Epargne de Prez, Corserey et Noréaz";
        public const string BANK_SHORT_NAME_6156 = "CEP";

        public const string URL_6156 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6156 = 153;

        #endregion

        #region Bank Clientis Caisse d'Epargne de Siviriez (Caisse d'Epargne de Siviriez) (6168)

        public const string BANK_NAME_6168 = "Caisse d'Epargne de Siviriez";
        /// <summary>
        /// This short name sorts directly after BANK_SHORT_NAME_6156, which places this block here.
        /// </summary>
        public const string BANK_SHORT_NAME_6168 = "CES";

        public const string URL_6168 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6168 = 150;

        #endregion

        #region Bank Clientis Bank Küttingen-Erlinsbach (6575)

        /// <summary>
        /// A hyphenated name with ü; both are ordinary single-byte characters in ISO-8859-1.
        /// </summary>
        public const string BANK_NAME_6575 = "Clientis Bank Küttingen-Erlinsbach";
        public const string BANK_SHORT_NAME_6575 = "CKE";

        public const string URL_6575 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6575 = 171;

        #endregion

        #region Bank Clientis Crédit Mutuel de la Vallée S.A. (6180)

        /// <summary>
        /// The name keeps its legal form with periods, whereas most names here drop such a suffix.
        /// </summary>
        public const string BANK_NAME_6180 = "Clientis Crédit Mutuel de la Vallée S.A.";
        public const string BANK_SHORT_NAME_6180 = "CMV";

        public const string URL_6180 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6180 = 181;

        #endregion

        #region Bank DC Bank AG (8397)

        public const string BANK_NAME_8397 = "DC Bank";
        public const string BANK_SHORT_NAME_8397 = "DCB";

        /// <summary>
        /// Own host, not the shared value; the five own-host IDs are 5, 7, 41, 58 and 74, all below
        /// any shared-host ID.
        /// </summary>
        public const string URL_8397 = "banking.dcbank.ch/cyberibis/";
        public const int CYBER_IBIS_ID_8397 = 74;

        #endregion

        #region Bank Clientis Ersparnisanstalt Oberuzwil (6935)

        /// <summary>
        /// This short name sorts after BANK_SHORT_NAME_8397, so this block follows that own-host
        /// block.
        /// </summary>
        public const string BANK_NAME_6935 = "Clientis Ersparnisanstalt Oberuzwil";
        public const string BANK_SHORT_NAME_6935 = "EAO";

        public const string URL_6935 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6935 = 193;

        #endregion

        #region Bank Clientis EB Entlebucher Bank AG (6670)

        public const string BANK_NAME_6670 = "Clientis EB Entlebucher Bank";
        public const string BANK_SHORT_NAME_6670 = "EBS";

        public const string URL_6670 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// The ID 194 directly follows 193 of the previous block, though elsewhere IDs do not track
        /// block order.
        /// </summary>
        public const int CYBER_IBIS_ID_6670 = 194;

        #endregion

        #region Bank Ersparniskasse Affoltern im Emmental AG (6387)

        /// <summary>
        /// The name shortens part of the place to letters with periods and spaces, and those stay
        /// in the text as written.
        /// </summary>
        public const string BANK_NAME_6387 = "Ersparniskasse Affoltern i. E.";
        public const string BANK_SHORT_NAME_6387 = "EKA";

        public const string URL_6387 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6387 = 125;

        #endregion

        #region Bank Clientis Ersparniskasse Schaffhausen AG (6835)

        public const string BANK_NAME_6835 = "Clientis Ersparniskasse Schaffhausen";
        public const string BANK_SHORT_NAME_6835 = "EKS";

        public const string URL_6835 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// The ID 143 sits between 142 and 144, which belong to the 6814 and 6875 blocks.
        /// </summary>
        public const int CYBER_IBIS_ID_6835 = 143;

        #endregion

        #region Bank GRB Glarner Regionalbank AG (6807)

        public const string BANK_NAME_6807 = "GRB Glarner Regionalbank";
        /// <summary>
        /// The short name equals the first word of the display name.
        /// </summary>
        public const string BANK_SHORT_NAME_6807 = "GRB";

        public const string URL_6807 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6807 = 169;

        #endregion

        #region Bank Leihkasse Stammheim AG (6875)

        public const string BANK_NAME_6875 = "Leihkasse Stammheim";
        public const string BANK_SHORT_NAME_6875 = "LKS";

        public const string URL_6875 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6875 = 144;

        #endregion

        #region Bank Lienhardt & Partner Privatbank Zürich AG (6830)

        /// <summary>
        /// The ampersand is plain text in a C# string but must be escaped as &amp;amp; wherever the
        /// name is written into XML or HTML.
        /// </summary>
        public const string BANK_NAME_6830 = "Lienhardt & Partner Privatbank Zürich AG";
        public const string BANK_SHORT_NAME_6830 = "LPZ";

        public const string URL_6830 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6830 = 164;

        #endregion

        #region Bank Obersimmentalische Volksbank AG (6327)

        public const string BANK_NAME_6327 = "Obersimmentalische Volksbank";
        public const string BANK_SHORT_NAME_6327 = "OVZ";

        public const string URL_6327 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// 198 is the largest ID in the class.
        /// </summary>
        public const int CYBER_IBIS_ID_6327 = 198;

        #endregion

        #region Bank Clientis Regiobank Männedorf AG (6828)

        /// <summary>
        /// The ä in this name is one byte in ISO-8859-1.
        /// </summary>
        public const string BANK_NAME_6828 = "Clientis Regiobank Männedorf";
        public const string BANK_SHORT_NAME_6828 = "RBM";

        public const string URL_6828 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6828 = 191;

        #endregion

        #region Bank SB Saanen Bank AG (6342)

        public const string BANK_NAME_6342 = "SB Saanen Bank";
        public const string BANK_SHORT_NAME_6342 = "SBS";

        public const string URL_6342 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6342 = 195;

        #endregion

        #region Bank Sparkasse Engelberg AG (6666)

        public const string BANK_NAME_6666 = "Sparkasse Engelberg";
        public const string BANK_SHORT_NAME_6666 = "SKE";

        public const string URL_6666 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6666 = 173;

        #endregion

        #region Bank Clientis Sparkasse Horgen AG (6824)

        /// <summary>
        /// Keeps the AG suffix, like the 6830 block, so a comparison against this name must include
        /// it.
        /// </summary>
        public const string BANK_NAME_6824 = "Clientis Sparkasse Horgen AG";
        public const string BANK_SHORT_NAME_6824 = "SKH";

        public const string URL_6824 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6824 = 189;

        #endregion

        #region Bank Clientis Sparkasse Küsnacht ZH AG (6886)

        public const string BANK_NAME_6886 = "Clientis Sparkasse Küsnacht ZH";
        public const string BANK_SHORT_NAME_6886 = "SKK";

        public const string URL_6886 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6886 = 190;

        #endregion

        #region Bank Clientis Sparkasse Oftringen AG (6428)

        public const string BANK_NAME_6428 = "Clientis Sparkasse Oftringen";
        public const string BANK_SHORT_NAME_6428 = "SKO";

        public const string URL_6428 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// IDs 188, 189, 190 and 191 belong to the 6428, 6824, 6886 and 6828 blocks, so consecutive
        /// IDs do not mean consecutive blocks.
        /// </summary>
        public const int CYBER_IBIS_ID_6428 = 188;

        #endregion

        #region Bank Sparkasse Schwyz AG (6633)

        public const string BANK_NAME_6633 = "Sparkasse Schwyz";
        public const string BANK_SHORT_NAME_6633 = "SKS";

        public const string URL_6633 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6633 = 166;

        #endregion 

        #region Bank Spar- und Leihkasse Gürbental SLG (8396)

        public const string BANK_NAME_8396 = "Spar- und Leihkasse Gürbental SLG";
        public const string BANK_SHORT_NAME_8396 = "SLG";

        /// <summary>
        /// Own host; the ID 41 is the third smallest in the class.
        /// </summary>
        public const string URL_8396 = "banking.slguerbetal.ch/cyberibis/";
        public const int CYBER_IBIS_ID_8396 = 41;

        #endregion

        #region Bank Spar + Leihkasse Münsingen (6363)

        /// <summary>
        /// The plus sign is literal text; the 6380 block uses the same wording with a plus.
        /// </summary>
        public const string BANK_NAME_6363 = "Spar + Leihkasse Münsingen";
        public const string BANK_SHORT_NAME_6363 = "SLM";

        public const string URL_6363 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6363 = 126;

        #endregion

        #region Bank Spar- und Leihkasse Riggisberg AG (6374)

        public const string BANK_NAME_6374 = "Spar- und Leihkasse Riggisberg";
        public const string BANK_SHORT_NAME_6374 = "SLR";

        public const string URL_6374 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6374 = 197;

        #endregion

        #region Bank Clientis Sparcassa 1816 (6814)

        /// <summary>
        /// The digits in this name are part of the text only; neither the suffix 6814 nor the ID
        /// 142 is built from them.
        /// </summary>
        public const string BANK_NAME_6814 = "Clientis Sparcassa 1816";
        public const string BANK_SHORT_NAME_6814 = "SPC";

        public const string URL_6814 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6814 = 142;

        #endregion

        #region Bank Clientis Sparkasse Sense AG (6186)

        public const string BANK_NAME_6186 = "Clientis Sparkasse Sense";
        public const string BANK_SHORT_NAME_6186 = "SSB";

        public const string URL_6186 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// The ID 120 is next to 119 of the 6163 block, another pair of consecutive IDs in blocks
        /// far apart.
        /// </summary>
        public const int CYBER_IBIS_ID_6186 = 120;

        #endregion

        #region Bank Spar + Leihkasse Steffisburg (6380)

        public const string BANK_NAME_6380 = "Spar + Leihkasse Steffisburg";
        public const string BANK_SHORT_NAME_6380 = "STE";

        public const string URL_6380 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6380 = 168;

        #endregion

        #region Bank Clientis Sparkasse Zürcher Oberland AG (6850)

        public const string BANK_NAME_6850 = "Clientis Sparkasse Zürcher Oberland";
        public const string BANK_SHORT_NAME_6850 = "SZO";

        public const string URL_6850 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6850 = 161;

        #endregion

        #region Bank Clientis Spar- und Leihkasse Thayngen AG (6866)

        public const string BANK_NAME_6866 = "Clientis Spar- und Leihkasse Thayngen";
        public const string BANK_SHORT_NAME_6866 = "THA";

        public const string URL_6866 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6866 = 152;

        #endregion

        #region Bank Clientis Triba Partner Bank AG (6690)

        public const string BANK_NAME_6690 = "Clientis Triba Partner Bank";
        public const string BANK_SHORT_NAME_6690 = "TPB";

        public const string URL_6690 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6690 = 165;

        #endregion

        #region Bank Vadian Bank (6950)

        public const string BANK_NAME_6950 = "Vadian Bank";
        public const string BANK_SHORT_NAME_6950 = "VAD";

        /// <summary>
        /// Last of the five own-host blocks; it sits among the V short names by alphabetical order.
        /// </summary>
        public const string URL_6950 = "banking.vadianbank.ch/cyberibis/";
        public const int CYBER_IBIS_ID_6950 = 58;

        #endregion

        #region Bank Voralberger Landes- und Hypothekenbank AG (8821)

        public const string BANK_NAME_8821 = "Voralberger Landes- und Hypothekenbank";
        public const string BANK_SHORT_NAME_8821 = "VLH";

        /// <summary>
        /// Uses the shared host although its suffix starts with 8, like the own-host 8396 and 8397
        /// blocks; the 8328 block does the same, so the suffix does not decide the host.
        /// </summary>
        public const string URL_8821 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_8821 = 129;

        #endregion

        #region Bank Caisse d'Epargne de Vuisternens (Caisse d'epargne de Vuisternens - dt. - Romont) (8328)

        /// <summary>
        /// The name carries its dashes and abbreviation as plain text; the region heading spells it
        /// a little differently, but only this string is a value.
        /// </summary>
        public const string BANK_NAME_8328 = "Caisse d'Epargne de Vuisternens - dt - Romont";
        public const string BANK_SHORT_NAME_8328 = "VUI";

        public const string URL_8328 = "bank1.netbanking.ch/cyberibis/";
        public const int CYBER_IBIS_ID_8328 = 140;

        #endregion

        #region Bank ZLB Zürcher Landbank AG (6877)

        /// <summary>
        /// Last block; its short name ends the alphabetical run, so a short name sorting later goes
        /// below it.
        /// </summary>
        public const string BANK_NAME_6877 = "ZLB Zürcher Landbank";
        public const string BANK_SHORT_NAME_6877 = "ZLB";

        public const string URL_6877 = "bank1.netbanking.ch/cyberibis/";
        /// <summary>
        /// Like every block, this one ends with its ID; adding a bank means adding all four
        /// constants with a new, unused ID.
        /// </summary>
        public const int CYBER_IBIS_ID_6877 = 146;

        #endregion
    }
}
