namespace Telnolor.Library.Data
{
    public static class DatabaseFactory
    {
        /// <summary>
        /// The database on the connection string of that name in the application's config.
        /// </summary>
        public static Database CreateDatabase(string name)
        {
            return new Database(System.Configuration.ConfigurationManager.ConnectionStrings[name].ConnectionString);
        }
    }
}
