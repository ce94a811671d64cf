/*
 * Checks and maintains per-item purchase limits for a store. The app-side methods ask
 * Item_Purchase_Limitaion_App_Side how much of a UPC a customer has already bought: action 1
 * covers the once-a-day window and action 2 covers once-in-life. They return those quantities as
 * strings. The panel-side methods map a ValidateOption of "1", "2" or "3" onto action codes of
 * Item_Purchase_Limit_Panel_Side to save, delete or read the limit for a UPC. Every method
 * rebuilds the shared parameter list before its call and reports its outcome as a string status.
 */
namespace Allarel.BL.AppWebApi
{
    using Allarel.Models;
    using MySql.Data.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using MySqlHelper = Allarel.Models.MySqlHelper;

    /// <summary>
    /// Serves as both request and response: the caller sets the flag fields, and the method returns
    /// a new instance whose Resp* fields hold the purchased quantities.
    /// </summary>
    public class LimitationInput
    {

        public string StoreID { get; set; }
        public string CustomerID { get; set; }
        public string Upc_Code { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        public string status { get; set; }
        public string errorMessage { get; set; }
        public string IsOnceInday { get; set; }
        public string IsOnceinLife { get; set; }
        public string InOnceAtAddress { get; set; }
        public string RespIsOnceInday { get; set; }
        public string RespIsOnceinLife { get; set; }
        public string RespInOnceAtAddress { get; set; }

    }

    /// <summary>
    /// Carries one UPC's limit setting. ValidateOption selects which limit (1, 2 or 3) the panel
    /// methods act on, and PurQtyLimit holds the quantity sent or read back.
    /// </summary>
    public class PurchaseLimitevalidate
    {
        public string Upc_Code { get; set; }
        public string ValidateOption { get; set; }
        public string PurQtyLimit { get; set; }
        public string StoreID { get; set; }
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// One item in a bulk check: the Once* flags and UPC come from the caller and are echoed back,
    /// and the Resp* fields hold the quantities found.
    /// </summary>
    public class PurchaseValidateInBulckList
    {
        public string OnceInDay { get; set; }
        public string OnceInLife { get; set; }
        public string OnceAtAddress { get; set; }
        public string RespIsOnceInday { get; set; }
        public string RespIsOnceinLife { get; set; }
        public string RespInOnceAtAddress { get; set; }
        public string UpcNumber { get; set; }
    }

    public class PurchaseValidateInBulck
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public string StoreID { get; set; }
        public string CustomerID { get; set; }
        public List<PurchaseValidateInBulckList> _objItemList { get; set; }
    }

    public class BL_PurchaseLimitation
    {
        /// <summary>
        /// Overwritten at each stored-procedure call, so these fields only hold the latest query's
        /// parameters and results.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        private MySqlHelper _objMysqlhelper = new MySqlHelper();
        private DataSet _ds = new DataSet();

        /// <summary>
        /// Returns how much of one UPC the customer has bought under the daily and lifetime limits.
        /// Each Resp* field starts at "0" and is replaced only when its flag is set and the
        /// procedure returns rows.
        /// </summary>
        public LimitationInput CheckItemSaleLimitation(LimitationInput _objInput)
        {
            LimitationInput objRespose = new LimitationInput();
            objRespose.RespInOnceAtAddress = "0";
            objRespose.RespIsOnceinLife = "0";  
            objRespose.RespIsOnceInday = "0";

            // Any value other than "0" enables the check, including null or an empty string, since
            // both compare unequal to "0".
            if (_objInput.IsOnceInday != "0")
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 1));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("_customerID", _objInput.CustomerID));
                _objListParam.Add(new MySqlParameter("_upc_code", _objInput.Upc_Code));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Item_Purchase_Limitaion_App_Side", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    int t = 0;
                    string p = "0";
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        // Convert.ToString turns DBNull into "", so an empty totalQty keeps p at
                        // its previous value. Rows "3", "", "2" give 3 + 3 + 2 = 8, and a leading
                        // empty row counts as 0.
                        if (Convert.ToString(dr["totalQty"]) != string.Empty && Convert.ToString(dr["totalQty"]) != null)
                        {
                            p = Convert.ToString(dr["totalQty"]);
                        }

                        // A totalQty that is not an integer makes Convert.ToInt32 throw, which
                        // aborts the whole check.
                        t = t + Convert.ToInt32(p);


                    }


                    objRespose.RespIsOnceInday = Convert.ToString(t);
                }
            }


            // Same summation with action 2, the once-in-life count.
            if (_objInput.IsOnceinLife != "0")
            {
                _objListParam = new List<MySqlParameter>();
                _objListParam.Add(new MySqlParameter("_action", 2));
                _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                _objListParam.Add(new MySqlParameter("_customerID", _objInput.CustomerID));
                _objListParam.Add(new MySqlParameter("_upc_code", _objInput.Upc_Code));

                _ds = new DataSet();
                _ds = _objMysqlhelper.SP_DataSet_return("Item_Purchase_Limitaion_App_Side", _objListParam.ToArray());

                if (_ds.Tables[0].Rows.Count > 0)
                {
                    int t = 0;
                    string p = "0";
                    foreach (DataRow dr in _ds.Tables[0].Rows)
                    {
                        if (Convert.ToString(dr["totalQty"]) != string.Empty && Convert.ToString(dr["totalQty"]) != null)
                        {
                            p = Convert.ToString(dr["totalQty"]);
                        }

                        t = t + Convert.ToInt32(p);


                    }


                    objRespose.RespIsOnceinLife = Convert.ToString(t);
                }
            }

            // Status is "Success" whenever the method returns; database or conversion errors
            // surface as exceptions instead.
            objRespose.status = "Success";
            objRespose.errorMessage = "OK";
            return objRespose;
        }

        /// <summary>
        /// Bulk version of the check. For each listed item it echoes the flags and UPC, then runs
        /// up to two queries using the request's shared StoreID and CustomerID. A null _objItemList
        /// makes the foreach throw; an empty list returns Success with an empty item list.
        /// </summary>
        public PurchaseValidateInBulck CheckItemSaleTimeInBulck(PurchaseValidateInBulck _objInput)
        {
            List<PurchaseValidateInBulckList> storelist = new List<PurchaseValidateInBulckList>();
            PurchaseValidateInBulckList objresult = new PurchaseValidateInBulckList();
            PurchaseValidateInBulck respose = new PurchaseValidateInBulck();

            foreach (PurchaseValidateInBulckList dr in _objInput._objItemList)
            {
                // A new result object for each item keeps the list entries independent; without
                // it, every entry would reference one object.
                objresult = new PurchaseValidateInBulckList();
                objresult.RespIsOnceinLife = "0";
                objresult.RespInOnceAtAddress = "0";
                objresult.RespIsOnceInday = "0";

                objresult.OnceInDay = dr.OnceInDay;
                objresult.OnceInLife = dr.OnceInLife;
                objresult.OnceAtAddress = dr.OnceAtAddress;
                objresult.UpcNumber = dr.UpcNumber; ;

                if (dr.OnceInDay != "0")
                {
                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 1));
                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("_customerID", _objInput.CustomerID));
                    _objListParam.Add(new MySqlParameter("_upc_code", dr.UpcNumber));

                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("Item_Purchase_Limitaion_App_Side", _objListParam.ToArray());

                    
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        // Unlike the single-item check, only the first row's totalQty is taken, as
                        // raw text without summing or parsing; a DBNull becomes "".
                        objresult.RespIsOnceInday = Convert.ToString(_ds.Tables[0].Rows[0]["totalQty"]);
                    }
                }

                if (dr.OnceInLife != "0")
                {

                    _objListParam = new List<MySqlParameter>();
                    _objListParam.Add(new MySqlParameter("_action", 2));
                    _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
                    _objListParam.Add(new MySqlParameter("_customerID", _objInput.CustomerID));
                    _objListParam.Add(new MySqlParameter("_upc_code", dr.UpcNumber));

                    _ds = new DataSet();
                    _ds = _objMysqlhelper.SP_DataSet_return("Item_Purchase_Limitaion_App_Side", _objListParam.ToArray());

                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        objresult.RespIsOnceinLife = Convert.ToString(_ds.Tables[0].Rows[0]["totalQty"]);
                    }
                }

                // Items are added in input order, so results line up with the request list by
                // position.
                storelist.Add(objresult);
            }


            respose.Status = "Success";
            respose.ErrorMessage = "Ok";
            respose.StoreID = _objInput.StoreID;
            respose.CustomerID = _objInput.CustomerID;
            respose._objItemList = storelist;
            return respose;
        }


        /// <summary>
        /// Saves the quantity limit for one UPC. ValidateOption "1", "2" or "3" becomes the same
        /// action code; any other value leaves _action empty and the procedure receives "".
        /// </summary>
        public PurchaseLimitevalidate SavePurchaseLimit(PurchaseLimitevalidate _objInput)
        {
            PurchaseLimitevalidate respose = new PurchaseLimitevalidate();
            string _action = string.Empty;
            if (_objInput.ValidateOption == "1")
            {
                _action = "1";
            }

            if (_objInput.ValidateOption == "2")
            {
                _action = "2";
            }

            if (_objInput.ValidateOption == "3")
            {
                _action = "3";
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_upc_code", _objInput.Upc_Code));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_qty", _objInput.PurQtyLimit));

            // A result of 2 from SP_Responce_return is treated as failure and every other value as
            // success; ErrorMessage is left unset either way.
            int _count = _objMysqlhelper.SP_Responce_return("Item_Purchase_Limit_Panel_Side", _objListParam.ToArray());
            if (_count == 2)
            {
                respose.Status = "Failed";
            }
            else
            {
                respose.Status = "Success";
            }

            return respose;
        }


        /// <summary>
        /// Deletes a limit. ValidateOption "1", "2" and "3" map to actions 4, 5 and 6 (for example
        /// "2" sends 5), and other values send an empty action. Result handling matches
        /// SavePurchaseLimit.
        /// </summary>
        public PurchaseLimitevalidate DeletePurchaseLimtQty(PurchaseLimitevalidate _objInput)
        {
            PurchaseLimitevalidate respose = new PurchaseLimitevalidate();
            string _action = string.Empty;
            if (_objInput.ValidateOption == "1")
            {
                _action = "4";
            }

            if (_objInput.ValidateOption == "2")
            {
                _action = "5";
            }

            if (_objInput.ValidateOption == "3")
            {
                _action = "6";
            }

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", _action));
            _objListParam.Add(new MySqlParameter("_upc_code", _objInput.Upc_Code));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_qty", _objInput.PurQtyLimit));

            int _count = _objMysqlhelper.SP_Responce_return("Item_Purchase_Limit_Panel_Side", _objListParam.ToArray());
            if (_count == 2)
            {
                respose.Status = "Failed";
            }
            else
            {
                respose.Status = "Success";
            }

            return respose;
        }


        /// <summary>
        /// Reads the stored limits with action 7 and returns the one selected by ValidateOption,
        /// from the first row only: "1" reads is_once_inday, "2" reads Is_once_inlife and "3" reads
        /// Is_once_on_Address.
        /// </summary>
        public PurchaseLimitevalidate GetPurchaseLimitValidate(PurchaseLimitevalidate _objInput)
        {
            PurchaseLimitevalidate respose = new PurchaseLimitevalidate();
            string _action = string.Empty;

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 7));
            _objListParam.Add(new MySqlParameter("_upc_code", _objInput.Upc_Code));
            _objListParam.Add(new MySqlParameter("_storeID", _objInput.StoreID));
            _objListParam.Add(new MySqlParameter("_qty", _objInput.PurQtyLimit));

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Item_Purchase_Limit_Panel_Side", _objListParam.ToArray());

            if (_ds.Tables[0].Rows.Count > 0)
            {
                if (_objInput.ValidateOption == "1")
                {
                    respose.PurQtyLimit = Convert.ToString(_ds.Tables[0].Rows[0]["is_once_inday"]);
                }

                if (_objInput.ValidateOption == "2")
                {
                    respose.PurQtyLimit = Convert.ToString(_ds.Tables[0].Rows[0]["Is_once_inlife"]);
                }

                if (_objInput.ValidateOption == "3")
                {
                    respose.PurQtyLimit = Convert.ToString(_ds.Tables[0].Rows[0]["Is_once_on_Address"]);
                } 
            }
            else
            {
                // No stored row yields "0". When a row exists but ValidateOption is none of the
                // three, PurQtyLimit stays null.
                respose.PurQtyLimit = "0";
            }
           
            respose.Status = "Success";
            return respose;
        }
    }
}
