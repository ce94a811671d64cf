/*
 * Links recipes to stores and lists a store's recipes, all through one stored procedure,
 * SP_Recipe_Store_List_Details, whose _action parameter picks the operation: 1 to add, 3 to
 * delete, 2 to list. Each method rebuilds the shared parameter list, calls the MySQL helper and
 * turns the outcome into a response with Status and ErrorMessage text. The list method also maps
 * each returned row to a model and prefixes image names with the configured server URL and the
 * image folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Data;
using MySql.Data.MySqlClient;
using Allarel.Models;

namespace Allarel.BL.AppWebApi
{
    public class BL_App_Store_Recipe
    {
        /// <summary>
        /// Shared by all three methods; each replaces it with a new list before adding parameters,
        /// so values from an earlier call never reach the procedure.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        private Allarel.Models.MySqlHelper _objMysqlhelper = new Allarel.Models.MySqlHelper();
        
        private DataSet _ds = new DataSet();
        /// <summary>
        /// Read from appSettings when the object is created; if the ServerUrl key is absent this is
        /// null, and string concatenation treats null as empty, so image URLs would then start with
        /// the folder path.
        /// </summary>
        private string _serverurl = ConfigurationManager.AppSettings["ServerUrl"];

        private string ImgPath = "/Images/RecipeImages/";

        public Recipe_Response AddstoreRecipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _response = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            
            int Result = _objMysqlhelper.SP_Responce_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());
           
           
            // Only a return of 2 counts as failure; any other value, including 0 or 1, is reported
            // as success.
            if (Result == 2)
            {
                _response.Status = "Failed";
                _response.ErrorMessage = "Something Went Wrong, Please Try Again";
            }
            else
            {
                _response.Status = "Success";
                _response.ErrorMessage = "Record Added Successfully !!";


            }
            return _response;
        }
        public Recipe_Response DeleteStoreRecipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _response = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 3));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));

            int Result = _objMysqlhelper.SP_Responce_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());


            // Same rule as when adding: 2 is failure, every other return is success.
            if (Result == 2)
            {
                _response.Status = "Failed";
                _response.ErrorMessage = "Something Went Wrong, Please Try Again";
            }
            else
            {
                _response.Status = "Success";
                _response.ErrorMessage = "Record Deleted Successfully !!";


            }
            return _response;
        }
        public Store_Recipe_Response StoreGet_RecipeList(Recipe_Details_Model _objInput)
        {
            Store_Recipe_Response _response = new Store_Recipe_Response();
            Store_Recipe_Details_Model _Obj = new Store_Recipe_Details_Model();
            List<Store_Recipe_Details_Model> _List_Obj = new List<Store_Recipe_Details_Model>();
            _objListParam = new List<MySqlParameter>();

            _objListParam.Add(new MySqlParameter("_action", 2));
            // This overload takes a MySqlDbType rather than a value, so _RecipeID is sent typed as
            // Decimal with no value set; only _StoreID carries caller input here.
            _objListParam.Add(new MySqlParameter("_RecipeID", MySqlDbType.Decimal));
            _objListParam.Add(new MySqlParameter("_StoreID", _objInput.StoreID));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("SP_Recipe_Store_List_Details", _objListParam.ToArray());
            // Only the first result table is read; zero rows yields the Failed response with an
            // empty list rather than null.
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in _ds.Tables[0].Rows)
                {
                    // A fresh model per row is needed; reusing one object would add the same
                    // instance repeatedly, leaving every entry equal to the last row.
                    _Obj= new Store_Recipe_Details_Model();
                    // Convert.ToString turns a DBNull column into an empty string; column names
                    // are matched exactly as written, CategoyID included, and a name the result
                    // set lacks makes the indexer throw.
                    _Obj.RecipesID = Convert.ToString(dr["RecipesID"]);
                    _Obj.RecipesTitle = Convert.ToString(dr["RecipesTitle"]);
                    _Obj.Ingredients = Convert.ToString(dr["Ingredients"]);
                    _Obj.Instrucation = Convert.ToString(dr["Instrucation"]);
                    // For Image_Name a.jpg this is the ServerUrl setting followed by
                    // /Images/RecipeImages/a.jpg; nothing is trimmed, so a setting ending in a
                    // slash produces a double slash.
                    _Obj.Image_Name = _serverurl + ImgPath + Convert.ToString(dr["Image_Name"]);
                    _Obj.Create_Date = Convert.ToString(dr["Create_Date"]);
                    _Obj.IsActive = Convert.ToString(dr["IsActive"]);
                    _Obj.categoryName = Convert.ToString(dr["Category_Name"]);
                    _Obj.categoryID= Convert.ToString(dr["CategoyID"]);
                    _Obj.isremove = Convert.ToString(dr["IsRemove"]);

                    _List_Obj.Add(_Obj);
                }

                _response.Status = "Success";
                _response.ErrorMessage = "Record Found Successfully !!";
                _response._objRecipeList = _List_Obj;
              
            }
            else
            {
                _response.Status = "Failed";
                _response.ErrorMessage = "Record Not Found";
                _response._objRecipeList = new List<Store_Recipe_Details_Model>();
            }
            return _response;
        }
    }
}
