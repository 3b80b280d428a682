/*
 * Holds a photo row tied to a model by ModelName, with FileName and the fields F1 to F3.
 */
namespace Jalvitec.Models
{
    public class Photo
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string F1 { get; set; }
        public string F2 { get; set; }
        public string F3 { get; set; }
        public string ModelName { get; set; }
    }
}
