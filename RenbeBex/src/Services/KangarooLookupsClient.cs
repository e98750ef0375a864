using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CommonLookups;

namespace RenbeBex.Services.Kangaroo.Client
{
    /// <summary>
    /// The contests' lookups (https://api.portal.example/Kangaroo). Partial: the lookups only the
    /// contests use are in their part.
    /// </summary>
    public partial class LookupsClient : ClientBase
    {
        /// <summary>The educational levels with their Arabic and English names.</summary>
        public Task<ApiResultG<List<LookUp>>> GetEducationalLevelsWithEnglishAsync()
            => GetAsync<List<LookUp>>("/api/Lookups/GetEducationalLevelsWithEnglish", CancellationToken.None);
    }
}
