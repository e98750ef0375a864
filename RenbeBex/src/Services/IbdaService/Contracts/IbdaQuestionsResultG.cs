/*
 * Names the API result type whose payload is a list of questions.
 */
using System.Collections.Generic;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Services.IbdaService.Contracts
{
    public class IbdaQuestionsResultG : ApiResultG<List<IbdaQuestion>>
    {

    }
}
