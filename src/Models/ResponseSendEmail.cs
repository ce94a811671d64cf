/*
 * Reuses Response<SendEmail> unchanged under its own name, adding no members.
 */
namespace Allarel.Models
{
    public class ResponseSendEmail : Response<SendEmail>
    {
    }
}
