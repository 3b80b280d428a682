/*
 * Holds one visitor message: the sender's email and its text.
 */
namespace Jalvitec.Models
{
    public class Message
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Text { get; set; }
    }
}
