/*
 * Holds one vendor name per row, keyed by a numeric Id.
 */
namespace Jalvitec.Models
{
    public class Company
    {
        public int Id { get; set; }
        public string CompanyName { get; set; }
    }
}
