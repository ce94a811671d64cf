/*
 * Plain data shapes for point-of-sale exchanges: lookups by POS ID and order number, item price
 * and stock updates, inventory upload rows and receipt-printed flags, with reply classes carrying
 * status and error text. The classes hold no logic or shared state.
 */
using System.Collections.Generic;

namespace Allarel.BL.PosServiceDetails
{
    /// <summary>
    /// Generic reply wrapper, where T is the row type carried in the list.
    /// </summary>
    public class POSLocalResponse<T>
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// A public field rather than a property, and null until a caller assigns a list.
        /// </summary>
        public List<T> _objReturn;
    }
    public class PosLocalInput
    {
        public string POSID { get; set; }
        public string OrderNumber { get; set; }
    }
    public class POSLOCAL_CategoryList
    {
        public string CategoryID { get; set; }
    }

    public class POSLOCAL_Update_Data_Input_Details
    {
        public string Upc_Code { get; set; }
        /// <summary>
        /// Price and quantity are strings, so any parsing falls to the code using them.
        /// </summary>
        public string Sale_Price { get; set; }
        public string Stock_Qty { get; set; }
    }
    public class POSLOCAL_Update_Data_Input
    {
        public string POSID { get; set; }
        /// <summary>
        /// This single POS ID applies to every item row in the list.
        /// </summary>
        public List<POSLOCAL_Update_Data_Input_Details> _objItemList { get; set; }
    }

    public class UploaInvDataIputistPosLocal
    {
        public string category { get; set; }
        public string itemCode { get; set; }
        public string salePrice { get; set; }
        public string stockQty { get; set; }
        public string itemName { get; set; }
        public string itemsize { get; set; }
        public string isVirtual { get; set; }
        public string brandname { get; set; }
        public string POSID { get; set; }
    }
    public class UploaInvDataIputistPosLocalReturn
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
    }

    public class RequestIsReceiptPrinted
    {
        public string OrderNo { get; set; }
        /// <summary>
        /// The flag is held as a string, so its accepted values are set by callers.
        /// </summary>
        public string Is_Receipt_Printed_In_Pos { get; set; }
        public string POSID { get; set; }
    }

    public class ResponseRequestIsReceiptPrinted
    {
        public string status { get; set; }
        public string errorMessage { get; set; }
        public List<RequestIsReceiptPrinted> _objReturn { get; set; }
    }
}
