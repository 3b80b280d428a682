/*
 * Holds one cart row: an item's name, model, price, company and type as text, with a person
 * string.
 */
namespace Jalvitec.Models
{
    public class Cart
    {
        public int Id { get; set; }
        public string ItemName { get; set; }
        public string ItemModel { get; set; }
        public string ItemPrice { get; set; }
        public string Person { get; set; }
        public string ItemCompany { get; set; }
        public string ItemType { get; set; }
    }
}
