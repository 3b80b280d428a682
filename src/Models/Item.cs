/*
 * Holds one stock item; Price is an integer that price searches compare, while Quantity is kept as
 * text.
 */
namespace Jalvitec.Models
{
    public class Item
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public int Price { get; set; }
        public string Quantity { get; set; }
        public string Company { get; set; }
        public string Type { get; set; }
    }
}
