/*
 * Stores an item by adding it to a fresh database context and saving at once.
 */
namespace Jalvitec.Models
{
    public class ItemRepository : IItemRepository
    {
        public void save(Item item)
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ed.Items.Add(item);
            ed.SaveChanges();
        }
    }
}
