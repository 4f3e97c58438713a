/*
 * A PureMVC proxy, registered under a fixed name, that serves reporting statistics by handing each
 * query object to the shared DrocDataAccessProvider instance and returning its list unchanged.
 * Three queries share the work-info query type, while the X-ray booking query has its own.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataAccessProvider;

namespace Belrorel.Library.MVC.Model
{
    public class ReportsProxy:Proxy
    {
        /// <summary>
        /// Passed to the base constructor as this proxy's name, so the model can retrieve it by
        /// this key.
        /// </summary>
        public static readonly string NAME = "ReportsProxy";
        public ReportsProxy():base(NAME)
        { }

        public List<BELROREL_STATISTIC_WORKINFO> GetStatisticWorkInfo(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            // Nothing is filtered or cached here, so results and exceptions come straight from the
            // provider.
            return DrocDataAccessProvider.Instance.GetStatisticWorkInfo(queryConditions);
        }

        public List<BELROREL_STATISTIC_REJECTREASON> GetStatisticRejectReason(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            return DrocDataAccessProvider.Instance.GetStatisticRejectReason(queryConditions);
        }

        public List<BELROREL_STATISTIC_BODYPART> GetStatisticBodyPart(BELROREL_STATISTIC_WORKINFO_QUERY queryConditions)
        {
            return DrocDataAccessProvider.Instance.GetStatisticBodyPart(queryConditions);
        }

        public List<BELROREL_STATISTIC_XRAYBOOKINFO> GetStatisticXRayBookInfo(BELROREL_STATISTIC_XRAYBOOKINFO_QUERY queryConditions)
        {
            return DrocDataAccessProvider.Instance.GetStatisticXRayBookInfo(queryConditions);
        }
    }
}
