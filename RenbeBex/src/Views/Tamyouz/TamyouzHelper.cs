/*
 * Looks up the current period's ID once and keeps it in a static property that every caller
 * shares, so later calls skip the lookup request.
 */
using RenbeBex.Helpers;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeBex.Views.Tamyouz
{
    public class TamyouzHelper
    {
        public static int? CurrentPeriodId { get; set; }

        public static async Task<(bool success, int periodId)> GetCurrentPeriodId(int? currentPeriodId = null)
        {
            if(CurrentPeriodId != null)
            {
                return (true, CurrentPeriodId.Value);
            }

            var result = await new LookupsClient().GetPeriodsAsync();

            // A failed check returns (false, 0) and leaves the cache unset.
            if (!await result.CheckApiResponse("OPP00|RES00|RES-1|RES02") || result.ResultObject == null)
                return (false, 0);
            
            // If no period is flagged current, the cache stays null, so the next call asks the
            // service again.
            CurrentPeriodId = result.ResultObject?.FirstOrDefault(x=>x.IsCurrent)?.ID;

            return (CurrentPeriodId != null, CurrentPeriodId.GetValueOrDefault());

        }
    }
}
