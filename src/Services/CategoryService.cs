using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Allarel.Models;
namespace Allarel.Services
{
    public class CategoryService
    {
        /// <summary>
        /// With no StoreID (null, empty or "0"), categories are read directly. Otherwise they come
        /// from Category.AppGetCategoryDetails. Exceptions are logged, and the possibly partial
        /// list is returned.
        /// </summary>
        public List<CategoryDetails> GetAllCategories(Category _objInput)
        {
            List<CategoryDetails> objCategoryDet = new List<CategoryDetails>();
            try
            {
                if (string.IsNullOrEmpty(_objInput.StoreID) || _objInput.StoreID == "0")
                {
                    MySqlHelper objhelper = new MySqlHelper();

                    string Query = "SELECT CM.CategoryId, Category_Name, CM.Title, CM.Small_description, CM.ImagePath, CM.TaxID,  CM.Display_Order FROM tbl_category_master CM ";
                    // The join keeps only categories that have products. GROUP BY removes the
                    // per-product duplicates.
                    Query += "INNER JOIN tbl_product_master PM ON CM.CategoryId = PM.CategoryId WHERE CM.Status = 1 ";
                    // Row order is random on each call. Display_Order from the table is the stable
                    // sort key.
                    Query += "GROUP BY CM.CategoryId, Category_Name, CM.Title, CM.Small_description, CM.ImagePath, CM.TaxID,  CM.Display_Order ORDER BY RAND();";
                    DataSet ds = objhelper.DataSet_return(Query);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string SeverPath = ConfigurationManager.AppSettings["ServerUrl"];
                        string imagePath = "/Images/Category/";
                        // Both prefixes are equal, so ImagePath and WebsiteImagePath end up
                        // identical.
                        string webImagePath = "/Images/Category/";

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            CategoryDetails objCategoryViewList = new CategoryDetails();
                            objCategoryViewList.CategoryID = Convert.ToString(dr["CategoryId"]);
                            objCategoryViewList.CategoryName = Convert.ToString(dr["Category_Name"]);
                            objCategoryViewList.TaxCode = Convert.ToString(dr["TaxID"]);
                            objCategoryViewList.Title = Convert.ToString(dr["Title"]);
                            // The column is selected as Small_description, and the lookup matches
                            // it case-insensitively.
                            objCategoryViewList.Descripation = Convert.ToString(dr["Small_Description"]);
                            objCategoryViewList.DisplayOrder = Convert.ToString(dr["Display_Order"]);
                            objCategoryViewList.ImagePath = SeverPath + imagePath + Convert.ToString(dr["ImagePath"]);
                            objCategoryViewList.WebsiteImagePath = SeverPath + webImagePath + Convert.ToString(dr["ImagePath"]);
                            objCategoryDet.Add(objCategoryViewList);
                        }
                    }
                }
                else
                {
                    Category objCat = new Category();
                    ReturnCategory objRetCategory = objCat.AppGetCategoryDetails(_objInput);
                    if (objRetCategory != null && objRetCategory._objCatMaster != null && objRetCategory._objCatMaster.Count > 0)
                    {
                        objCategoryDet = objRetCategory._objCatMaster;
                    }
                }

            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("BrandService ", "GetAllBrands", ex.Message, "0", "", "AppSide");
            }
            return objCategoryDet;
        }
    }
}
