/*
 * Serves recipe data to a web API. It writes and toggles recipes through one stored procedure,
 * Recipe_Opreations_Details, and reads recipe, category and store-linked records for listing
 * screens and a customer app. Every stored-procedure call sends the same seven named parameters:
 * an _action code picks the operation, and DBNull fills the parameters that operation does not
 * use. Read methods take a DataSet from the helper, map each row of its first table into a model
 * by column name, and wrap the result in a response whose Status is Success or Failed. The
 * customer-app readers build SQL text directly, pass input values through QuoteValue, and turn
 * stored image names into full URLs under the configured server address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using MySql.Data.MySqlClient;
using Allarel.Models;

namespace Allarel.BL.AppWebApi
{
    /// <summary>
    /// Holds no state that lasts across calls. Each public method rebuilds its parameter list and
    /// DataSet before using them.
    /// </summary>
    public class BL_Recipe_Details
    {

        #region "variable"
        /// <summary>
        /// Replaced with a fresh list at the start of every stored-procedure method, so parameters
        /// from one call never carry into the next.
        /// </summary>
        private List<MySqlParameter> _objListParam = new List<MySqlParameter>();
        /// <summary>
        /// Runs every query in this class, both the stored-procedure calls and the raw SQL text.
        /// </summary>
        private Allarel.Models.MySqlHelper _objMysqlhelper = new Models.MySqlHelper();
        /// <summary>
        /// Overwritten by each read method with the helper's result. Only the current call's tables
        /// are read from it.
        /// </summary>
        private DataSet _ds = new DataSet();

        /// <summary>
        /// Base address put in front of every image path sent to the app. If the ServerUrl setting
        /// is missing, AppSettings gives null, string concatenation treats that as empty, and the
        /// URLs come out relative.
        /// </summary>
        string _serverurl = System.Configuration.ConfigurationManager.AppSettings["ServerUrl"];

        /// <summary>
        /// Path segment placed between the server address and a recipe's stored image file name.
        /// </summary>
        string _pathRecipe = "/Images/RecipeImages/";
        #endregion

        #region "method"

        /// <summary>
        /// Wraps a value in single quotes after escaping it with the MySql client library's
        /// EscapeString, so it can be spliced into SQL text as a string literal. A null value
        /// becomes the empty literal ''. The global:: prefix is needed because Allarel.Models also
        /// has a class named MySqlHelper, and the using directive would otherwise make the short
        /// name ambiguous.
        /// </summary>
        private string QuoteValue(string _value)
        {
            return "'" + (_value == null ? string.Empty : global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(_value)) + "'";
        }

        /// <summary>
        /// Sends every field of the input with action code 1. The only result is a Status string
        /// based on the integer the helper returns.
        /// </summary>
        public Recipe_Response SaveRecipeDetails(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 1));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", _objInput.RecipesTitle));
            _objListParam.Add(new MySqlParameter("_Ingredients", _objInput.Ingredients));
            _objListParam.Add(new MySqlParameter("_Instrucation", _objInput.Instrucation));
            _objListParam.Add(new MySqlParameter("_Image_Name", _objInput.Image_Name));
            _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.categoryID));

            // Only a return value of 2 is treated as failure. Any other value, for example 0 or 1,
            // is reported as Success.
            int count = _objMysqlhelper.SP_Responce_return("Recipe_Opreations_Details", _objListParam.ToArray());

            if (count == 2)
            {
                _objReturn.Status = "Failed";
            }
            else
            {
                _objReturn.Status = "Success";
            }
            return _objReturn;
        }

        /// <summary>
        /// Same parameter shape as the save call but with action code 2. Every field is taken from
        /// the input, so a null field is sent as a null parameter value.
        /// </summary>
        public Recipe_Response Update_RecipeDetails(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 2));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", _objInput.RecipesTitle));
            _objListParam.Add(new MySqlParameter("_Ingredients", _objInput.Ingredients));
            _objListParam.Add(new MySqlParameter("_Instrucation", _objInput.Instrucation));
            _objListParam.Add(new MySqlParameter("_Image_Name",  _objInput.Image_Name));
            _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.categoryID));
            int count = _objMysqlhelper.SP_Responce_return("Recipe_Opreations_Details", _objListParam.ToArray());

            if (count == 2)
            {
                _objReturn.Status = "Failed";
            }
            else
            {
                _objReturn.Status = "Success";
            }
            return _objReturn;
        }

        /// <summary>
        /// Action code 6 uses only the recipe ID and the new image name. Title, ingredients,
        /// instructions and category are sent as DBNull.
        /// </summary>
        public Recipe_Response Update_Image_Recipe(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 6));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", _objInput.Image_Name));
            _objListParam.Add(new MySqlParameter("_CategoryID", DBNull.Value));
            int count = _objMysqlhelper.SP_Responce_return("Recipe_Opreations_Details", _objListParam.ToArray());

            if (count == 2)
            {
                _objReturn.Status = "Failed";
            }
            else
            {
                _objReturn.Status = "Success";
            }
            return _objReturn;
        }

        /// <summary>
        /// Action code 4 uses only RecipesID from the input. All other parameters go as DBNull, and
        /// the result is judged by the same rule: 2 means Failed.
        /// </summary>
        public Recipe_Response RecipeDetails_Active(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();   
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 4));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_CategoryID", DBNull.Value));
            int count = _objMysqlhelper.SP_Responce_return("Recipe_Opreations_Details", _objListParam.ToArray());

            if (count == 2)
            {
                _objReturn.Status = "Failed";
            }
            else
            {
                _objReturn.Status = "Success";
            }
            return _objReturn;
        }
       
        /// <summary>
        /// Mirror of the activate call with action code 5. Again only RecipesID is read from the
        /// input.
        /// </summary>
        public Recipe_Response RecipeDetails_DeActive(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 5));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_CategoryID", DBNull.Value));
            int count = _objMysqlhelper.SP_Responce_return("Recipe_Opreations_Details", _objListParam.ToArray());

            if (count == 2)
            {
                _objReturn.Status = "Failed";
            }
            else
            {
                _objReturn.Status = "Success";
            }
            return _objReturn;
        }

       
        /// <summary>
        /// Lists recipes for one category with action code 10. Only categoryID is taken from the
        /// input, and each row becomes a Recipe_Details_Model whose fields are all strings.
        /// </summary>
        public Recipe_Response Get_RecipeDetails_categorywise(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            Recipe_Details_Model ip = new Recipe_Details_Model();
            List<Recipe_Details_Model> _ListRecipe = new List<Recipe_Details_Model>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 10));
            _objListParam.Add(new MySqlParameter("_RecipeID", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.categoryID));
            _ds = new DataSet();
            // Reads Tables[0] at once, so the procedure must return at least one result set for
            // this action.
            _ds = _objMysqlhelper.SP_DataSet_return("Recipe_Opreations_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    ip = new Recipe_Details_Model();
                    ip.RecipesID = Convert.ToString(row["RecipesID"]);
                    ip.RecipesTitle = Convert.ToString(row["RecipesTitle"]);
                    ip.Ingredients = Convert.ToString(row["Ingredients"]);
                    ip.Instrucation = Convert.ToString(row["Instrucation"]);
                    ip.Image_Name = Convert.ToString(row["Image_Name"]);
                    ip.Create_Date = Convert.ToString(row["Create_Date"]);
                    ip.IsActive = Convert.ToString(row["IsActive"]);
                    ip.categoryName = Convert.ToString(row["Category_Name"]);
                    // The source column is spelled CategoyID, which is how the recipe table names
                    // it throughout this class.
                    ip.categoryID = Convert.ToString(row["CategoyID"]);
                    _ListRecipe.Add(ip);
                }
                // When rows exist, a second result set is expected. The total count comes from the
                // first row of that second table, and totalCount stays null if that table is
                // empty.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objReturn.totalCount = Convert.ToString(_ds.Tables[1].Rows[0]["totalcount"]);
                }
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = _ListRecipe;
            }
            else
            {
                // With no rows, the response still carries an empty list and a totalCount of "0",
                // so callers never get a null list or count on this path.
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn.totalCount = "0";
                _objReturn._objRecipeList = new List<Recipe_Details_Model>();
            }
            return _objReturn;
        }

        /// <summary>
        /// Same mapping as the category listing, but with action code 3 and every filter parameter
        /// set to DBNull, so no input is needed.
        /// </summary>
        public Recipe_Response Get_RecipeDetails()
        {
            Recipe_Response _objReturn = new Recipe_Response();
            Recipe_Details_Model ip = new Recipe_Details_Model();
            List<Recipe_Details_Model> _ListRecipe = new List<Recipe_Details_Model>();
            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 3));
            _objListParam.Add(new MySqlParameter("_RecipeID", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_CategoryID", DBNull.Value));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Recipe_Opreations_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    ip = new Recipe_Details_Model();
                    ip.RecipesID = Convert.ToString(row["RecipesID"]);
                    ip.RecipesTitle = Convert.ToString(row["RecipesTitle"]);
                    ip.Ingredients = Convert.ToString(row["Ingredients"]);
                    ip.Instrucation = Convert.ToString(row["Instrucation"]);
                    ip.Image_Name = Convert.ToString(row["Image_Name"]);
                    ip.Create_Date = Convert.ToString(row["Create_Date"]);
                    ip.IsActive = Convert.ToString(row["IsActive"]);
                    ip.categoryName = Convert.ToString(row["Category_Name"]);
                    ip.categoryID = Convert.ToString(row["CategoyID"]);
                    _ListRecipe.Add(ip);
                }
                // Reads the count from a second result set, exactly as the category listing does.
                if (_ds.Tables[1].Rows.Count > 0)
                {
                    _objReturn.totalCount = Convert.ToString(_ds.Tables[1].Rows[0]["totalcount"]);
                }
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = _ListRecipe;
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = new List<Recipe_Details_Model>();
                _objReturn.totalCount = "0";
            }
            return _objReturn;
        }

        /// <summary>
        /// Returns a bare model carrying only totalCount rather than a response object.
        /// </summary>
        public Recipe_Details_Model Get_TotalCount_RecipeDetails(Recipe_Details_Model _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            Recipe_Details_Model ip = new Recipe_Details_Model();
            List<Recipe_Details_Model> _ListRecipe = new List<Recipe_Details_Model>();
            _objListParam = new List<MySqlParameter>();
            // A null or empty categoryID selects action code 9 with a DBNull category. Any other
            // value selects action code 11 with that category.
            if (_objInput.categoryID == null || _objInput.categoryID == "")
            {
                _objListParam.Add(new MySqlParameter("_action", 9));
                _objListParam.Add(new MySqlParameter("_CategoryID", DBNull.Value));
            }
            else
            {
                _objListParam.Add(new MySqlParameter("_action", 11));
                _objListParam.Add(new MySqlParameter("_CategoryID", _objInput.categoryID));
            }
            // These parameters come after _CategoryID here, unlike in the other methods. They are
            // matched to the procedure by name, not by position.
            _objListParam.Add(new MySqlParameter("_RecipeID", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _ds = new DataSet();
            _ds = _objMysqlhelper.SP_DataSet_return("Recipe_Opreations_Details", _objListParam.ToArray());
            if (_ds.Tables[0].Rows.Count > 0)
            {
                // A new model is made for each row, so the returned model holds the totalcount of
                // the last row. With one count row that is the count. With no rows a blank model
                // comes back and totalCount is null.
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    ip = new Recipe_Details_Model();
                    ip.totalCount = Convert.ToString(row["totalcount"]);
                }             
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = new List<Recipe_Details_Model>();
            }
            return ip;
        }

        /// <summary>
        /// Loads active categories (status = 1) sorted by name with a fixed query, for a dropdown.
        /// Only the CategoryID and Category_Name columns are mapped.
        /// </summary>
        public ReturnCatMergeBrand GetCategorValueDropDown()
        {
            ReturnCatMergeBrand re = new ReturnCatMergeBrand();
            ReturnCatMergeBrandList rip = new ReturnCatMergeBrandList();
            List<ReturnCatMergeBrandList> _Listritn = new List<ReturnCatMergeBrandList>();
            string sqr = "Select * from tbl_Category_master where status = 1 order by Category_Name";
            _ds = _objMysqlhelper.DataSet_return(sqr);

            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    rip = new ReturnCatMergeBrandList();
                    rip.categoryid = Convert.ToString(row["CategoryID"]);
                    rip.categoryname = Convert.ToString(row["Category_Name"]);
                    _Listritn.Add(rip);
                }
               
                // Status is Success only when at least one category row came back. Both branches
                // set errorMessage to "OK".
                re.status = "Success";
                re.errorMessage = "OK";
                re.objReturnList = _Listritn;
            }
            else
            {
                re.status = "Failed";
                re.errorMessage = "OK";
                re.objReturnList = new List<ReturnCatMergeBrandList>();
            }
            return re;
        }

        /// <summary>
        /// Fetches one recipe by category and recipe ID for the customer app. It adds a split
        /// ingredient list and a full image URL to each row.
        /// </summary>
        public Recipe_Response Get_RecipeDetails_For_CustomerApp(Recipe_Details_Model_App _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            Recipe_Details_Model_App ip = new Recipe_Details_Model_App();
            List<Recipe_Details_Model_App> _ListRecipe = new List<Recipe_Details_Model_App>();

            // Both input values pass through QuoteValue, so they are compared as quoted string
            // literals. A null ID becomes '' and matches nothing unless a row holds an empty
            // string.
            string sqlquery = "Select  rcpm.*,tblcat.Category_Name from  recipe_master rcpm   inner join tbl_category_master as tblcat on rcpm.CategoyID = tblcat.CategoryID   where CategoyID= " + QuoteValue(_objInput.RecipeCatID) + " and recipesid = " + QuoteValue(_objInput.RecipesID);

            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(sqlquery);
            if (_ds.Tables[0].Rows.Count > 0)
            {

                // Declared outside the row loop and replaced after each row, so each recipe gets
                // its own list.
                Ingredients _objInd = new Ingredients();
                List<Ingredients> _objIndList = new List<Ingredients>();
                string strngd = string.Empty;

                ip = new Recipe_Details_Model_App();

                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    ip = new Recipe_Details_Model_App();
                    ip.RecipesID = Convert.ToString(row["RecipesID"]);
                    ip.RecipesTitle = Convert.ToString(row["RecipesTitle"]);
                    ip.Ingredients = Convert.ToString(row["Ingredients"]);
                    strngd = Convert.ToString(row["Ingredients"]);

                    // Splits on commas without trimming. "salt,sugar, flour" gives three entries,
                    // "salt", "sugar" and " flour", with the leading space kept. An empty
                    // ingredients string still gives one entry holding an empty string.
                    string[] rslt = strngd.Split(',');
                    foreach (string splt in rslt)
                    {
                        _objInd = new Ingredients();
                        _objInd.Ingredient = splt;
                        _objIndList.Add(_objInd);

                    }
                    strngd = string.Empty;

                    ip.Instrucation = Convert.ToString(row["Instrucation"]);
                    // With ServerUrl S and stored name a.jpg, the result is
                    // S/Images/RecipeImages/a.jpg.
                    ip.Image_Name = _serverurl + _pathRecipe + Convert.ToString(row["Image_Name"]);
                    ip.Create_Date = Convert.ToString(row["Create_Date"]);
                    ip.IsActive = Convert.ToString(row["IsActive"]);
                    
                    ip.RecipeCatID = Convert.ToString(row["CategoyID"]);
                    ip.RecipeCategoryName = Convert.ToString(row["Category_Name"]);

                    // Both keys are set to empty strings in each returned item rather than left
                    // null.
                    ip.AuthKey = string.Empty;
                    ip.AppKey = string.Empty;

                    // The list is attached to this recipe and then replaced with a new one.
                    // Without that replacement, the next row's ingredients would be appended to
                    // the list already held by the previous recipe.
                    ip._objIndList = _objIndList;
                    _ListRecipe.Add(ip);
                    _objIndList = new List<Ingredients>();
                }
                // On success only _objRecipeListApp is filled. It can hold more than one recipe if
                // several rows match.
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "ok";
                _objReturn._objRecipeListApp = _ListRecipe;
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = new List<Recipe_Details_Model>();
            }
            return _objReturn;
        }

        /// <summary>
        /// Returns every recipe in the given category that is linked to the given store through
        /// recipe_store_list_details, mapped the same way as the single-recipe app call.
        /// </summary>
        public Recipe_Response Get_RecipeRecord_For_CustomerApp(Recipe_Details_Model_App _objInput)
        {
            Recipe_Response _objReturn = new Recipe_Response();
            Recipe_Details_Model_App ip = new Recipe_Details_Model_App();
            List<Recipe_Details_Model_App> _ListRecipe = new List<Recipe_Details_Model_App>();

            // The subquery limits results to recipe IDs linked to the store. Both values are
            // quoted with QuoteValue. RecipesID from the input takes no part in this query.
            string sqlquery = "Select  rcpm.*,tblcat.Category_Name from  recipe_master rcpm   inner join tbl_category_master as tblcat on rcpm.CategoyID = tblcat.CategoryID   where CategoyID= " + QuoteValue(_objInput.RecipeCatID) + " and recipesid in (select  RecipeID from recipe_store_list_details where storeid = " + QuoteValue(_objInput.StoreID) + ") ";

            _objListParam = new List<MySqlParameter>();
            _objListParam.Add(new MySqlParameter("_action", 8));
            _objListParam.Add(new MySqlParameter("_RecipeID", _objInput.RecipesID));
            _objListParam.Add(new MySqlParameter("_RecipesTitle", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Ingredients", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Instrucation", DBNull.Value));
            _objListParam.Add(new MySqlParameter("_Image_Name", DBNull.Value));
            _ds = new DataSet();          
            _ds = _objMysqlhelper.DataSet_return(sqlquery);
            if (_ds.Tables[0].Rows.Count > 0)
            {

                Ingredients _objInd = new Ingredients();
                List<Ingredients> _objIndList = new List<Ingredients>();
                string strngd = string.Empty;

                ip = new Recipe_Details_Model_App();

                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    ip = new Recipe_Details_Model_App();
                    ip.RecipesID = Convert.ToString(row["RecipesID"]);
                    ip.RecipesTitle = Convert.ToString(row["RecipesTitle"]);
                    ip.Ingredients = Convert.ToString(row["Ingredients"]);
                    strngd = Convert.ToString(row["Ingredients"]);

                    // Same comma split as the single-recipe call. No trimming is done, and empty
                    // pieces are kept.
                    string[] rslt = strngd.Split(',');
                    foreach (string splt in rslt)
                    {
                        _objInd = new Ingredients();
                        _objInd.Ingredient = splt;
                        _objIndList.Add(_objInd);

                    }
                    strngd = string.Empty;

                    ip.Instrucation = Convert.ToString(row["Instrucation"]);
                    ip.Image_Name = _serverurl + _pathRecipe + Convert.ToString(row["Image_Name"]);
                    ip.Create_Date = Convert.ToString(row["Create_Date"]);
                    ip.IsActive = Convert.ToString(row["IsActive"]);

                    ip.RecipeCatID = Convert.ToString(row["CategoyID"]);
                    ip.RecipeCategoryName = Convert.ToString(row["Category_Name"]);

                    ip.AuthKey = string.Empty;
                    ip.AppKey = string.Empty;

                    // The per-recipe list is handed over and then replaced, so ingredients never
                    // carry across rows.
                    ip._objIndList = _objIndList;
                    _ListRecipe.Add(ip);
                    _objIndList = new List<Ingredients>();
                }
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "ok";
                _objReturn._objRecipeListApp = _ListRecipe;
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "Record Not Found";
                _objReturn._objRecipeList = new List<Recipe_Details_Model>();
            }
            return _objReturn;
        }

        /// <summary>
        /// Builds the store's recipe categories in two steps. It first finds the distinct category
        /// IDs of recipes linked to the store, then loads those categories' names and images.
        /// </summary>
        public RecipeCategoryListReturn GetRecipe_CategoryList(RecipeCategoryList _objInput)
        {
            RecipeCategoryListReturn _objReturn = new RecipeCategoryListReturn();
            List<RecipeCategoryList> _objRecipeCategoryList = new List<RecipeCategoryList>();
            RecipeCategoryList ip = new RecipeCategoryList();

            // Category images live under a different folder from recipe images, which use
            // _pathRecipe.
            string serverpath = "/Images/Category/";
            string caterecipe = string.Empty;

            // The join to recipe_store_list_details keeps only recipes linked to this store.
            // DISTINCT lists each category once, however many recipes it has.
            string qr = "select distinct(rcm.CategoyID) from recipe_master  as rcm  inner join recipe_store_list_details  rcmst on rcm.RecipesID = rcmst.RecipeID where  storeid = " + QuoteValue(_objInput.StoreID);
            _ds = new DataSet();
            _ds = _objMysqlhelper.DataSet_return(qr);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in _ds.Tables[0].Rows)
                {
                    // Collects the IDs into a comma-separated string. IDs 3 and 7 give "3,7,", and
                    // the trim below turns that into "3,7".
                    caterecipe = caterecipe + Convert.ToString(row["CategoyID"]) + ",";
                }
                // Trim removes commas from both ends. Only the trailing one is ever present here.
                caterecipe = caterecipe.Trim(new char[] { ',' });


                // The ID list from the first query goes into the IN clause unquoted. With "3,7"
                // the clause reads categoryid in (3,7).
                qr = "select categoryid,category_name,ImagePath  from tbl_category_master where categoryid in (" + caterecipe + ")";
                _ds = new DataSet();
                _ds = _objMysqlhelper.DataSet_return(qr);
                if (_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in _ds.Tables[0].Rows)
                    {
                        ip = new RecipeCategoryList();
                        ip.RecipeCatID = Convert.ToString(row["categoryid"]);
                        ip.RecipeCatName = Convert.ToString(row["category_name"]);
                        // With ServerUrl S and ImagePath c.png, the image URL is
                        // S/Images/Category/c.png.
                        ip.RecipeCatImage = _serverurl + serverpath + Convert.ToString(row["ImagePath"]);
                        // Each item echoes the requesting StoreID, and both keys are set to empty
                        // strings.
                        ip.StoreID = _objInput.StoreID;
                        ip.AuthKey = string.Empty;
                        ip.AppKey = string.Empty;
                        _objRecipeCategoryList.Add(ip);
                    }
                }
            }

            // Status is judged only by the final list. It is Failed when the store has no linked
            // recipes and also when none of the found IDs matched a category row.
            if (_objRecipeCategoryList.Count > 0)
            {
                _objReturn.Status = "Success";
                _objReturn.ErrorMessage = "OK";
                _objReturn._objRecipeCategoryList = _objRecipeCategoryList;
            }
            else
            {
                _objReturn.Status = "Failed";
                _objReturn.ErrorMessage = "OK";
                _objReturn._objRecipeCategoryList = new List<RecipeCategoryList>();
            }

            return _objReturn;
        }
       
        #endregion

    }

    /// <summary>
    /// Shape used by the admin-side methods for both input and output. Every field is a string,
    /// because values are read with Convert.ToString, which turns a database NULL into an empty
    /// string.
    /// </summary>
    public class Recipe_Details_Model
    {
        public string RecipesID { get; set; }
        public string RecipesTitle { get; set; }
        public string Ingredients { get; set; }
        public string Instrucation { get; set; }
        public string Image_Name { get; set; }
        public string IsActive { get; set; }
        public string Create_Date { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        /// <summary>
        /// Input filter for the category listing and the count query. On output it is filled from
        /// the CategoyID column.
        /// </summary>
        public string categoryID { get; set; }
        public string categoryName { get; set; }
        /// <summary>
        /// Filled only by the count query, which returns this model by itself.
        /// </summary>
        public string totalCount { get; set; }
        public string StoreID { get; set; }
    }

    /// <summary>
    /// One response shape shared by the writes and the reads. The write methods set only Status.
    /// The admin listings fill _objRecipeList and totalCount, and the customer-app readers fill
    /// _objRecipeListApp on success.
    /// </summary>
    public class Recipe_Response
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }

        public List<Recipe_Details_Model> _objRecipeList { get; set; }
        public List<Recipe_Details_Model_App> _objRecipeListApp { get; set; }
        public List<Store_Recipe> _objlist { get; set; }

        /// <summary>
        /// Kept as a string: the text of the procedure's totalcount column, or "0" when the
        /// listings find no rows.
        /// </summary>
        public string totalCount { get; set; }
    }

    /// <summary>
    /// One piece of a recipe's comma-separated ingredients text, kept exactly as split, including
    /// any spaces.
    /// </summary>
    public class Ingredients
    {
        public string Ingredient { get; set; }
    }

    /// <summary>
    /// App-facing recipe model. Ingredients holds the raw comma-separated text, and _objIndList
    /// holds the same text split into pieces.
    /// </summary>
    public class Recipe_Details_Model_App
    {
        public string RecipesID { get; set; }
        public string RecipesTitle { get; set; }
        public string Ingredients { get; set; }
        public string Instrucation { get; set; }
        /// <summary>
        /// On output this is a full URL built from ServerUrl and the recipe image folder, not just
        /// the stored file name.
        /// </summary>
        public string Image_Name { get; set; }
        public string IsActive { get; set; }
        public string Create_Date { get; set; }

        public string AppKey { get; set; }
        public string AuthKey { get; set; }
        /// <summary>
        /// Used as the category filter on input and filled from CategoyID on output.
        /// </summary>
        public string RecipeCatID { get; set; }

        /// <summary>
        /// Input only. The store reader uses it to find the recipes linked to a store.
        /// </summary>
        public string StoreID { get; set; }


        public string RecipeCategoryName { get; set; }

        /// <summary>
        /// A separate list for each recipe, built from that recipe's own row.
        /// </summary>
        public List<Ingredients> _objIndList { get; set; }
    }

    /// <summary>
    /// Used both as the request, where only StoreID is read, and as each item of the returned
    /// category list.
    /// </summary>
    public class RecipeCategoryList
    {
        public string RecipeCatID { get; set; }
        public string RecipeCatName { get; set; }
        /// <summary>
        /// A full URL built from ServerUrl, the category image folder and the stored ImagePath.
        /// </summary>
        public string RecipeCatImage { get; set; }
        public string StoreID { get; set; }
        public string AppKey { get; set; }
        public string AuthKey { get; set; }
    }
    /// <summary>
    /// Status is Success when at least one category was found. ErrorMessage is "OK" in both cases,
    /// and the list is never null.
    /// </summary>
    public class RecipeCategoryListReturn
    {
        public string Status { get; set; }
        public string ErrorMessage { get; set; }
        public List<RecipeCategoryList> _objRecipeCategoryList { get; set; }
    }
}
