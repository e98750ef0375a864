/*
 * Like LookupListResultG but for LookUp items: ConvertList copies code, message and list from a
 * generic result into this named type, and a null argument throws.
 */
using RenbeBex.Services.CommonLookups;
using System.Collections.Generic;

namespace RenbeBex.Services.CommonContracts
{
    public class LookupWithEnglishListResultG:ApiResultG<List<LookUp>>
    {
        public static LookupWithEnglishListResultG ConvertList(ApiResultG<List<LookUp>> lookupItems)
        {
            return new LookupWithEnglishListResultG { ResultCode = lookupItems.ResultCode, ResultMessage = lookupItems.ResultMessage, ResultObject = lookupItems.ResultObject };
        }
        
    }
}
