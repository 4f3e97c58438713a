/*
 * A two-valued version enum; Standard is 0, the default value.
 */
namespace Belrorel.Library.MVC
{
   public  enum VersionType
    {
        Standard = 0,
        DEL = 1
    }
}
