/*
 * Declares the BL_Gift_Card_Details class, which has no members.
 */
namespace Allarel.BL.AppWebApi
{
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using System.Web;

    public class BL_Gift_Card_Details
    {
    }
}
