/*
 * Declares an import contract that takes a data source path and a config file name, plus an
 * extension enum.
 */
namespace Belrorel.Library.MVC.CommonMethod
{
   public interface  IDataImport
    {
        void ExcuteImport(string DataSourcePath,string ConfigFileName);
    }
   public enum ExTension
   {
       /// <summary>
       /// ALL is 0, the enum's default value.
       /// </summary>
       ALL,
       raw,
       dcm,
       rej,
       emi,
       jpg,
       gsp,
       org
   }
   
}
