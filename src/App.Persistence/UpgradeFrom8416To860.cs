using System;
using Dalvato.Go.Business;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace App.Persistence
{
    class UpgradeFrom8416To860 : UpgradeStep
    {
        public override bool Execute(PersistenceContext context)
        {
            var success = true;

            success &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(97356), null);
            // The compound &= does not short-circuit, so this script runs even if the first
            // failed, and either failure makes the result false.
            success &= DataHelper.ExecuteNonQueryWithTimeout(StringTable.Get(97546), null);

            return success;
        }

        public override System.Version FromVersion
        {
            get { return new System.Version(8, 4, 16, 0); }
        }

        public override System.Version ToVersion
        {
            get { return new System.Version(8, 6, 0, 0); }
        }
    }
}
