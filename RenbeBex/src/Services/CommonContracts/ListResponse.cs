/*
 * A generic result whose payload is a list of T; it adds no members.
 */
using System.Collections.Generic;

namespace RenbeBex.Services.CommonContracts
{
    public class ListResponse<T>: ApiResultG<List<T>>
    {
    }
}
