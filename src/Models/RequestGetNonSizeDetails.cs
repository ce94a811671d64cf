/*
 * Reuses Response<GetNonSizeDetails> unchanged under its own name, adding no members.
 */
namespace Allarel.Models
{
    public class RequestGetNonSizeDetails : Response<GetNonSizeDetails>
    {
    }
}
