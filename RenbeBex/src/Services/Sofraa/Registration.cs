using RenbeBex.Services.CommonLookups;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Newtonsoft.Json;

namespace RenbeBex.Services.Sofraa
{
}
