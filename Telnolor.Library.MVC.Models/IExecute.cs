using Telnolor.Library.Data;

namespace Telnolor.Library.MVC.Models
{
    /// <summary>
    /// A model that Mod.config names; ConfigController runs it on the application's database.
    /// </summary>
    public interface IExecute
    {
        void Execute(Database db);
    }
}
