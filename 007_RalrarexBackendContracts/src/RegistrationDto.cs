/*
 * Carries a user's registration details for IRegistrationClient.Register; the DataAnnotations
 * attributes state limits that take effect only when a validator checks them.
 */
using System.ComponentModel.DataAnnotations;

namespace Ralrarex.Backend.Contracts
{
    public class RegistrationDto
    {
        /// <summary>
        /// DataType only marks this as an e-mail address for display and formatting; it does not
        /// reject malformed addresses.
        /// </summary>
        [DataType(DataType.EmailAddress)]
        public string EMail { get; set; }

        /// <summary>
        /// Most text fields allow at most 50 characters; PostalCode alone allows 20.
        /// </summary>
        [StringLength(50)]
        public string FirstName { get; set; }

        [StringLength(50)]
        public string LastName { get; set; }

        [StringLength(50)]
        public string Position { get; set; }

        [StringLength(50)]
        public string Company { get; set; }

        [StringLength(50)]
        public string StreetAddress { get; set; }

        [StringLength(20)]
        public string PostalCode { get; set; }

        [StringLength(50)]
        public string City { get; set; }

        [StringLength(50)]
        public string Location { get; set; }

        [StringLength(50)]
        public string Country { get; set; }

        [StringLength(50)]
        public string Phone { get; set; }

        /// <summary>
        /// The only field with no annotation.
        /// </summary>
        public bool UsePersonalAccount { get; set; }
    }
}
