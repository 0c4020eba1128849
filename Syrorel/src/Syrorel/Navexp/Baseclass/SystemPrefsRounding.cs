/*
 * Holds five independent settable integer values; it has no logic, defaults or validation, so
 * every property starts at zero.
 */
using System.Security.Cryptography.X509Certificates;

namespace Syrorel.Navexp.Baseclass
{
    public class SystemPrefsRounding
    {
        public int Kerekites0 { get; set; }
        public int Kerekites1 { get; set; }
        public int Kerekites2 { get; set; }
        public int Kerekites3 { get; set; }
        public int KerekitesAFA { get; set; }
    }
}
