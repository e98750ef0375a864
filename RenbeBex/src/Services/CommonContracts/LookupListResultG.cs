/*
 * A named result type for lists of LookupValue.
 */
using System.Collections.Generic;

namespace RenbeBex.Services.CommonContracts
{
    public class LookupListResultG:ApiResultG<List<LookupValue>>
    {
        /// <summary>
        /// Copies ResultCode, ResultMessage and ResultObject from the given result; a null argument
        /// throws NullReferenceException.
        /// </summary>
        public static LookupListResultG ConvertList(ApiResultG<List<LookupValue>> lookupItems)
        {
            return new LookupListResultG { ResultCode = lookupItems.ResultCode, ResultMessage = lookupItems.ResultMessage, ResultObject = lookupItems.ResultObject };
        }
        
    }
}
