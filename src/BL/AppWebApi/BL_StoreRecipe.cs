/*
 * Lists, adds and removes a store's recipes through the single procedure
 * SP_Recipe_Store_List_Details, with _action choosing the operation: 2 lists, 1 adds and 3
 * deletes. Every method reads the store id from the session key StoreID and falls back to "0".
 * Each call therefore needs a live HttpContext with session state. Add and delete report Failed
 * only when the procedure returns 2. The other classes are the list row and response shapes.
 */
using Allarel.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Allarel.Models;
using Nexmo.Api;
using Nexmo.Api.Request;
using System.Data;



namespace Allarel.BL.AppWebApi
{
    public class BL_StoreRecipe
    {

        /// <summary>
        /// These fields are reassigned on each call, so they reflect only the latest call made on
        /// this instance.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();
        DataSet _ds = new DataSet();
        /// <summary>
        /// UC_StoreRecipeListing == This method is used for get All Recipe Details
        /// </summary>
        public Store_Recipe_Response StoreGet_RecipeDetails()
        {
            Store_Recipe_Response _objResponse = new Store_Recipe_Response();
            Store_Recipe_Details_Model _objOutputParam = new Store_Recipe_Details_Model();
            List<Store_Recipe_Details_Model> _objList = new List<Store_Recipe_Details_Model>();
            // Without a session StoreID, the procedure is queried for store "0".
            string st = "0";
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                st = Convert.ToString(HttpContext.Current.Session["StoreID"]);
            }
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 2));
            // The MySqlDbType overload only declares _RecipeID as Int32 and sets no value, because
            // listing needs no recipe id.
            _objListParam.Add(new MySqlParameter("_RecipeID", MySqlDbType.Int32));
            _objListParam.Add(new MySqlParameter("_StoreID", st));

            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());
            // Rows give Success with the mapped list; no rows gives Failed with an empty list.
            // Either way, _objRecipeList is not null on return.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow _dr in _ds.Tables[0].Rows)
                {
                    _objOutputParam = new Store_Recipe_Details_Model();
                    _objOutputParam.RecipesID = Convert.ToString(_dr["RecipesID"]);
                    _objOutputParam.RecipesTitle = Convert.ToString(_dr["RecipesTitle"]);
                    _objOutputParam.Ingredients = Convert.ToString(_dr["Ingredients"]);
                    _objOutputParam.Instrucation = Convert.ToString(_dr["Instrucation"]);
                    _objOutputParam.Image_Name = Convert.ToString(_dr["Image_Name"]);
                    _objOutputParam.Create_Date = Convert.ToString(_dr["Create_Date"]);
                    _objOutputParam.IsActive = Convert.ToString(_dr["IsActive"]);
                    _objOutputParam.categoryName = Convert.ToString(_dr["Category_Name"]);
                    // The source column is named CategoyID, and renaming either side breaks this
                    // mapping.
                    _objOutputParam.categoryID = Convert.ToString(_dr["CategoyID"]);
                    _objOutputParam.isremove = Convert.ToString(_dr["IsRemove"]);
                    _objList.Add(_objOutputParam);
                }
                _objResponse.Status = "Success";
                _objResponse.ErrorMessage = "Record Not Found";
                _objResponse._objRecipeList = _objList;
            }
            else
            {
                _objResponse.Status = "Failed";
                _objResponse.ErrorMessage = "Record Not Found";
                _objResponse._objRecipeList = new List<Store_Recipe_Details_Model>();
            }

            return _objResponse;
        }
        /// <summary>
        /// Sends RecipesID with the session store id as action 1. A result of 2 means Failed, and
        /// any other value, including 0, means Success.
        /// </summary>
        public Recipe_Response Add_store_Recipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objResponse = new Recipe_Response();

            string st = "0";
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                st = Convert.ToString(HttpContext.Current.Session["StoreID"]);
            }


            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_StoreID", st));
            int id = _objMysqlhelper.SP_Responce_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());
            if (id == 2)
            {
                _objResponse.Status = "Failed";
            }
            else
            {
                _objResponse.Status = "Success";
            }
            return _objResponse;
        }

        /// <summary>
        /// Same call shape as Add_store_Recipe but with action 3, and the result is read the same
        /// way.
        /// </summary>
        public Recipe_Response Delete_Recipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objResponse = new Recipe_Response();

            string st = "0";
            if (HttpContext.Current.Session["StoreID"] != null)
            {
                st = Convert.ToString(HttpContext.Current.Session["StoreID"]);
            }


            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 3));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_StoreID", st));
            int id = _objMysqlhelper.SP_Responce_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());
            if (id == 2)
            {
                _objResponse.Status = "Failed";
            }
            else
            {
                _objResponse.Status = "Success";
            }
            return _objResponse;
        }
    }

    /// <summary>
    /// One recipe row with every value held as text. StoreGet_RecipeDetails does not fill
    /// customerID.
    /// </summary>
    public class Store_Recipe_Details_Model
    {
        public string RecipesID { get; set; }
        public string RecipesTitle { get; set; }
        public string Ingredients { get; set; }
        public string Instrucation { get; set; }
        public string Image_Name { get; set; }
        public string IsActive { get; set; }
        public string Create_Date { get; set; }
        public string customerID { get; set; }
        public string categoryID { get; set; }
        public string categoryName { get; set; }
        public string isremove { get; set; }
    }

    /// <summary>
    /// _objlist is not set by the methods of BL_StoreRecipe.
    /// </summary>
    public class Store_Recipe_Response
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public List<Store_Recipe_Details_Model> _objRecipeList { get; set; }
        public List<Store_Recipe> _objlist { get; set; }
    }

    public class Store_Recipe
    {
        public string RecipeID { get; set; }
        public string storeid { get; set; }
    }
}
