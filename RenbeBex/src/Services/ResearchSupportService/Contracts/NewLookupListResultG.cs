/*
 * Closes the generic ApiResultG over a list of LookUp entries, which gives that result shape a
 * concrete, non-generic type name.
 */
using RenbeBex.Services.CommonContracts;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace RenbeBex.Services.ResearchSupportService.Contracts
{
    public class NewLookupListResultG : ApiResultG<List<LookUp>>
    {
    }
}
