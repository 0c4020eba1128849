/*
 * Opens the NavExpDataClassesDataContext base with the connection string returned by
 * ConvertFromOldConnectionString.
 */
using Briberen;
using Syrorel.Navexp.DataModel;

namespace Syrorel.Navexp.Dataprovider
{
    public class MyDataContext : NavExpDataClassesDataContext
    {
        public MyDataContext() : base(FoxproCompatiblity.ConvertFromOldConnectionString().ConnectionString) { }
    }
}
