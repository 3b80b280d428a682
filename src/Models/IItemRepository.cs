/*
 * Declares a single operation that stores one item; ItemRepository implements it.
 */
namespace Jalvitec.Models
{
    public interface IItemRepository
    {
        void save(Item item);
    }
}
