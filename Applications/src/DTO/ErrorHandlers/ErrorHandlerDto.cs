/*
 * Models an error reply in two layers. ErrorHandlerDTO holds a status, code and message and points
 * to an ErrorDetailDTO, whose data list holds ErrorResponseDTO items; each of those has nested
 * contact, club and address lists.
 */
using System.Collections.Generic;

namespace Applications.DTO.ErrorHandlers
{
    public class ErrorHandlerDTO
    {
        public string Status { get; set; }
        /// <summary>
        /// ErrorCode here is a string, while ErrorDetailDTO.errorCode is an int, so comparing the
        /// two needs a conversion.
        /// </summary>
        public string ErrorCode { get; set; }
        public string message { get; set; }
        public ErrorDetailDTO ErrorDetails { get; set; }
    }
    public class ErrorDetailDTO
    {
        public string status { get; set; }
        public int errorCode { get; set; }
        public List<ErrorResponseDTO> data { get; set; }
        public string message { get; set; }
    }
    public class ErrorResponseDTO
    {
        public string club_title { get; set; }
        public string club_identifier { get; set; }
        public string number_contacts { get; set; }
        public string correspondance_language { get; set; }
        public string systemlanguage { get; set; }
        public string occupation { get; set; }
        public string booked_package { get; set; }
        public List<ContactDTO> contact { get; set; }
        public List<ClubDTO> club { get; set; }
        public List<ClubAddressDTO> club_address { get; set; }
        /// <summary>
        /// As an int, index defaults to 0 on a fresh instance, which cannot be told apart from a
        /// real first position.
        /// </summary>
        public int index { get; set; }
    }
    public class ContactDTO
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string email { get; set; }
        public string salutation { get; set; }
        public string gender { get; set; }
    }
    public class ClubDTO
    {
        public string cm_club_id { get; set; }
        public string club_title { get; set; }
        public string correspondance_language { get; set; }
        public string occupation { get; set; }
    }
    public class ClubAddressDTO
    {
        public string corr_postalcode { get; set; }
        public string corr_city { get; set; }
        public string corr_region { get; set; }
    }
}
