/*
 * Empty subclasses that give the two stored-procedure result row types shorter names.
 */
namespace Syrorel.Navexp.DataModel
{
    public class Bizfej : sp_navexport_bizfejResult
    {
    }

    public class Biztet : sp_navexport_biztetResult
    {
    }
}
